using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Data;
using System.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace Belsavo
{
    public partial class CampoControlo : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Which side of the control holds the code dropdown; AjustaControlos reads it on every
        /// resize.
        /// </summary>
        public enum Localizacao
        {
            esquerda,
            direita
        }

        public enum TipoCampo
        {
            numerico,
            texto
        }

        #region Variaveis

        /// <summary>
        /// When true, RefreshDados appends DESC to the order by clause, so the list runs from the
        /// highest code down.
        /// </summary>
        private bool _xDesc;
        private bool _xPrimeiro;
        private CampoControlo _xEmparelhado;
        private bool _xsistema;

        private string _xTabela;
        private string _xCodigo;
        private string _xDescricao;
        private string _xFiltro;
        private int _xSpliterWidth;
        private bool _xReadOnly;
        private string _xCaptionDaBrutal;
        private Belsavo.CampoControlo.TipoCampo _xTipoCampo;
       
        /// <summary>
        /// Code of the last row loaded and the row count, written by RefreshDados and setDataSource
        /// after the blank row has been added.
        /// </summary>
        private string _xmax;
        private int _xLinhas;

        private string _xcoluna3;
        #endregion

        #region Constuturas
        // Constutor por defeito
        public CampoControlo()
        {
            _xTabela = "";
            _xCodigo = "";
            _xDescricao = "";
            _xsistema = false;
            _xFiltro = "";
            // Starting width of the code dropdown. AjustaControlos clamps it to the control width,
            // so a narrow control shrinks it for good.
            _xSpliterWidth = 300;
            _xReadOnly = false;
            _xTipoCampo = Belsavo.CampoControlo.TipoCampo.texto;
            _xPrimeiro = false;
            _xDesc = false;

            InitializeComponent();
        }

        // indica qual ligação a qual o campocontrolo estará associado.

        IxnorenSQL _ligacao;
        public void setLigacao(IxnorenSQL ligacao_)
        {
            _ligacao = ligacao_;
        }
        public IxnorenSQL getLigacao()
        {
            return _ligacao;
        }

            #endregion

        #region Propriedades
        // caption da da brutal (o efeito de passar o rato por cima do campo)
        public string _CaptionDaBrutal
        {
            set { _xCaptionDaBrutal = value; }
            get { return _xCaptionDaBrutal; }
        }

        // campo key da tabela
        public string _Codigo
        {
            set { _xCodigo = value; }
            get { return _xCodigo; }
        }

        // campo que irá ser apresentado na ListBox (pesquisa)
        public string _Descricao
        {
            set { _xDescricao = value; }
            get { return _xDescricao; }
        }

        // tabela onde permite executar as querys de validação e outras
        public string _Tabela
        {
            set { _xTabela = value; }
            get { return _xTabela; }
        }

        // filtro aplicado na query que carrega os dados do controlo
        public string _Filtro
        {
            set { _xFiltro = value; }
            get { return _xFiltro; }
        }

        // indica se a tabela está na base de sistemas
        public bool _Sistema
        {
            set { _xsistema = value; }
            get { return _xsistema; }
        }

        // distancia do controlo que contem o codigo.
        // aperta ou aumenta o espaço do combro que contem o codigo
        public int _SpliterWidth
        {
            // Setting the width also lays out the two child controls again at once.
            set { _xSpliterWidth = value; AjustaControlos(); }
            get { return _xSpliterWidth; }
        }

        // tamanho máximo de escrita no controlo principal
        public int _MaxLength
        {
            set { combo.Properties.MaxLength = value; }
            get { return combo.Properties.MaxLength; }
        }

        // ordenação da lista apresentada
        // É até a coluna CODIGO
        public DevExpress.Data.ColumnSortOrder _Ordenacao
        {
            // Sorting follows the first column only, which the designer sets to Codigo.
            get { return combo.Properties.Columns[0].SortOrder; }
            set { combo.Properties.Columns[0].SortOrder = value; }
        }

        public DefaultBoolean _AllowNull
        {
            get { return combo.Properties.AllowNullInput; }
            set { combo.Properties.AllowNullInput = value; }
        }

        // controlo base
        public DevExpress.XtraEditors.LookUpEdit Controlo1
        {
            get { return combo; }
        }

        // colunas a serem apresentadas na textbox pequena
        // é atribuido a coluna codigo e descrição, mas podemos apresentar outras..
        public DevExpress.XtraEditors.Controls.LookUpColumnInfoCollection _ColunasConfig
        {
            get { return combo.Properties.Columns; }
            set
            {
                combo.Properties.Columns.Clear();
                for (int i = 0; i < value.Count; i++)
                {
                    combo.Properties.Columns.Add(value[i]);
                }
            }
        }

        // estilo de escrita na textbox (tipo o estilo 3d do winforms)pequeno
        public DevExpress.XtraEditors.Controls.TextEditStyles _TextEditStyle
        {
            get { return combo.Properties.TextEditStyle; }
            set { combo.Properties.TextEditStyle = value; }
        }

        // tipo de pesquisa nas colunas (ordenação)
        public DevExpress.XtraEditors.Controls.HeaderClickMode _TipoPesquisaHeader
        {
            get { return combo.Properties.HeaderClickMode; }
            set { combo.Properties.HeaderClickMode = value; }
        }

        // texto que indica que a edição do valor do controlo está vazia
        public string _NullText
        {
            get { return combo.Properties.NullText; }
            set { combo.Properties.NullText = value; }
        }

        // Bloqueia edição
        public bool _OnlyRead
        {
            get { return combo.Properties.ReadOnly; }
            set { combo.Properties.ReadOnly = value; }
        }

        

        public override string Text
        {
            get
            {
                return combo.Text;
            }
            // Looks up the description straight after the text is set, so the label always matches
            // the new code.
            set { combo.Text = value; GetDesc(); }
        }

        // indica a localização do codigo. À esquerda ou à direita do controlo
        Belsavo.CampoControlo.Localizacao _local;
        public Belsavo.CampoControlo.Localizacao _Local
        {
            get { return _local; }
            set { _local = value; AjustaControlos(); }
        }

        // onde a pesquisa é efectuada..
        public DevExpress.XtraEditors.Controls.SearchMode _TipoPesquisa
        {
            set { combo.Properties.SearchMode = value; AjustaControlos(); }
            get { return combo.Properties.SearchMode; }
        }
        public bool Enabled
        {
            set { combo.Enabled = value; }
            get { return combo.Enabled; }
        }
        #endregion





        #region Funções e Procedimentos
        private void AjustaControlos()
        {
            // Stops the dropdown from growing wider than the control. The stored width is kept,
            // so a later resize to a wider control gets it back.
            int largura_ = (_xSpliterWidth > Width) ? Width : _xSpliterWidth;
            if (_local == Localizacao.esquerda)
            {
                combo.Left = 3;
                combo.Width = largura_;
                label.Left = combo.Left + combo.Width + 5;
                // As on the right layout, 10 pixels are kept for the two gaps. With Width 342,
                // combo at 3 and 108 wide, the label starts at 116, is 224 wide and ends at 340.
                label.Width = Width - combo.Width - 10;
            }
            else
            {
                combo.Width = largura_;
                label.Left = 3;
                // On the right layout, 10 pixels are kept for the two gaps. With Width 342 and
                // combo 108, the label spans 3 to 227 and the combo begins at 232.
                label.Width = Width - combo.Width - 10;
                combo.Left = label.Left + label.Width + 5;
            }
        }

        private void CampoControlo_Resize(object sender, EventArgs e)
        {
            AjustaControlos();
        }

        public void RefreshDados(bool lancaRefreshEmparelhado_=true)
        {
            if (_xTabela != "" && _xCodigo != "" && _xDescricao != "")
            {
                string query = "select rtrim(@cod) as Codigo, rtrim(@desc) as Descricao @maiscolunas from @tab where @filtro order by Codigo";
                // DESC goes after "order by Codigo", so it only changes the sort direction.
                if (_xDesc) query = query + " DESC";
                query = query.Replace("@cod", _xCodigo);
                query = query.Replace("@desc", _xDescricao);
                query = query.Replace("@tab", _xTabela);

                // The first two columns are always Codigo and Descricao. Any extra columns from
                // column 2 on are added by FieldName. With extra columns "A" and "B", the text
                // ",A,B," is cut to ",A,B".
                if (combo.Properties.Columns.Count > 2)
                {
                    string maisColunas = ",";
                    for (int a = 2; a < combo.Properties.Columns.Count; a++)
                    {
                        maisColunas = maisColunas + combo.Properties.Columns[a].FieldName + ",";
                    }
                    query = query.Replace("@maiscolunas", maisColunas.Substring(0, maisColunas.Length-1));
                }
                else
                {
                    query = query.Replace("@maiscolunas", "");
                }
                
                

                // An empty filter is replaced with an always-true condition so the where clause
                // stays valid. The replacement is stored in the field, so from then on the filter
                // is never empty.
                if (_xFiltro == "") _xFiltro = " 1 = 1 ";
                query = query.Replace("@filtro", _xFiltro);


                DataTable newTable;
                // A connection set through setLigacao takes priority. Without one, _Sistema
                // chooses between the application's system connection and its main connection.
                if (_ligacao==null)
                {

                    if (_xsistema)
                    {
                        newTable = Aplicacao._me._SQL._ligacaoSistema.Execute(query);
                    }
                    else
                    {
                        newTable = Aplicacao._me._SQL._ligacao1.Execute(query);
                    }
                }
                else
                {
                    newTable = _ligacao.Execute(query);
                }

                

                // para o limpar-se
                DataRow x = newTable.NewRow();
                // Adds a blank first row so the user can pick an empty value. Only the first two
                // columns get a value, and this row is counted in _xLinhas.
                x[0] = "";
                x[1] = "";
                newTable.Rows.InsertAt(x, 0);


                _xLinhas = 0;
                // Because of the inserted blank row the count is always at least 1. When the query
                // returns no rows, _xmax holds the blank code.
                if (newTable.Rows.Count > 0)
                {
                    _xLinhas = newTable.Rows.Count;
                    _xmax = newTable.Rows[_xLinhas - 1]["codigo"] + "";
                }
                combo.Properties.DataSource = newTable;
            }
        }

        private void combo_Properties_Enter(object sender, EventArgs e)
        {
            
        }

    


        private void GetDesc()
        {
            
                System.Data.DataTable newTable = (System.Data.DataTable)combo.Properties.DataSource;
                if (newTable == null)
                {
                    // The first lookup before any data is bound triggers a load. If RefreshDados
                    // returns without binding because fields are missing, DataSource is still
                    // null.
                    RefreshDados();
                    newTable = (System.Data.DataTable)combo.Properties.DataSource;
                }

                // With table, code or description not configured, nothing is bound and there is
                // no description to show.
                if (newTable != null && newTable.Rows.Count > 0)
                {
                    // Single quotes are doubled and the LIKE wildcards and brackets are bracketed,
                    // so the typed code cannot break the filter expression. LIKE then matches the
                    // trimmed text exactly.
                    DataRow[] result = newTable.Select(string.Format("{0} LIKE '{1}'", "Codigo", System.Text.RegularExpressions.Regex.Replace(combo.Text.Trim().Replace("'", "''"), @"[\[\]\*%]", "[$0]")));
                    if (result.Length > 0)
                    {
                        label.Text = result[0].ItemArray[1].ToString();
                        // Puts the cursor at the end of the text so typing keeps adding characters
                        // after a match.
                        combo.SelectionStart = combo.Text.Length;
                    }
                    else
                    {
                        label.Text = "";
                    }
                }
                else
                {
                    label.Text = "";
                }
           
        }
        private void combo_TextChanged(object sender, EventArgs e)
        {
            GetDesc();

            // Passes the inner editor's text change on to anyone listening on this control. The
            // description is refreshed first, so handlers already see the new label.
            this.OnTextChanged(null);
        }

        private void combo_Properties_KeyUp(object sender, KeyEventArgs e)
        {
          
          
                this.OnTextChanged(null);
                GetDesc();
           
           

        }

        private void combo_EditValueChanged(object sender, EventArgs e)
        {

            this.OnTextChanged(null);
            GetDesc();      

        }

        private void combo_Leave(object sender, EventArgs e)
        {
            if (this._AllowNull == DevExpress.Utils.DefaultBoolean.True)
                this.combo.Text = this.combo.Text;
        }

        private void combo_KeyUp(object sender, KeyEventArgs e)
        {
            this.OnKeyUp(e);
        }

        private void combo_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }


        /// <summary>
        /// Changes the table passed in by inserting a blank first row, just as RefreshDados does.
        /// The table needs at least two columns and a column named codigo.
        /// </summary>
        public void setDataSource(System.Data.DataTable valor_)
        {
            // para o limpar-se
            DataRow x = valor_.NewRow();
            x[0] = "";
            x[1] = "";
            valor_.Rows.InsertAt(x, 0);

            _xLinhas = 0;
            if (valor_.Rows.Count > 0)
            {
                _xLinhas = valor_.Rows.Count;
                _xmax = valor_.Rows[_xLinhas - 1]["codigo"] + "";
            }

            combo.Properties.DataSource = valor_;
            combo.Refresh();
        }
        #endregion
    }
}

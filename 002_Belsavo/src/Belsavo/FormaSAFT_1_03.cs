/*
 * Declares the controls and data holders of a DevExpress form that presents SAF-T PT 1.03 data,
 * and releases them when the form is disposed. A ribbon holds bar buttons arranged in page groups,
 * and a tab control holds the pages where grids, property grids, layout editors and labels show
 * the data. Most grids read their rows through the BindingSource fields, so pointing a source at
 * new data refreshes every control bound to it. One public static field holds a SAFT_PT object
 * that every instance of the form sees, and the Dispose override frees the components container
 * before the base form cleans up.
 */
using System.Windows.Forms;

namespace Belsavo
{
    public partial class FormaSAFT_1_03 : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Declared without an access modifier, so it is private, the same as the explicitly
        /// private fields below; it is an OpenFileDialog used to pick a file to open.
        /// </summary>
        OpenFileDialog DialogoAbrirSAFT;
        /// <summary>
        /// Each BindingSource sits between a data object and the controls bound to it and tracks a
        /// current position; changing its DataSource or moving its position updates every bound
        /// control at once.
        /// </summary>
        private System.Windows.Forms.BindingSource fornecedorBindingSource;
        private System.Windows.Forms.BindingSource tiposDeTaxasBindingSource;
        private System.Windows.Forms.BindingSource clienteBindingSource;
        private System.Windows.Forms.BindingSource pOCBindingSource;
        private System.Windows.Forms.BindingSource produtoBindingSource;
        private System.Windows.Forms.BindingSource generalLedgerEntriesBindingSource;
        private System.Windows.Forms.BindingSource diáriosBindingSource;
        private System.Windows.Forms.BindingSource transacçõesBindingSource;
        private System.Windows.Forms.BindingSource linhasBindingSource;
        private System.Windows.Forms.BindingSource facturasBindingSource;
        /// <summary>
        /// A second BindingSource beside linhasBindingSource; as a separate instance it keeps its
        /// own list and current row, so two grids bound to the two sources can show different lines
        /// without moving each other.
        /// </summary>
        private System.Windows.Forms.BindingSource linhasBindingSource1;
        private System.Windows.Forms.BindingSource notasDeCreditoBindingSource;
        /// <summary>
        /// These are WinForms DataGridView columns, a different type from the DevExpress GridColumn
        /// fields below, so they only take effect inside a standard DataGridView and not in any
        /// GridControl of this form.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn19;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn20;
        private System.Windows.Forms.SaveFileDialog DialogoGravarSAFT;
        private System.Windows.Forms.ToolStripMenuItem mERDAToolStripMenuItem;
        /// <summary>
        /// Five more BindingSource fields; like those above, each only shows data once its
        /// DataSource is set and a control is bound to it.
        /// </summary>
        private System.Windows.Forms.BindingSource DocTotalsbindingSource;
        private System.Windows.Forms.BindingSource CurrencybindingSource;
        private System.Windows.Forms.BindingSource SettlementbindingSource;
        private System.Windows.Forms.BindingSource TaxbindingSource;
        private System.Windows.Forms.BindingSource OrderReferencesFacbindingSource;
        /// <summary>
        /// The RibbonControl hosts ribbonPage1; each BarButtonItem only appears once it is linked
        /// into one of the RibbonPageGroup fields, which in turn belong to a page.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;

        /// <summary>
        /// Public, unlike the other controls, so code outside the form can reach it; a
        /// DefaultLookAndFeel component sets the default skin for DevExpress controls that do not
        /// set their own.
        /// </summary>
        public DevExpress.LookAndFeel.DefaultLookAndFeel LF;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        /// <summary>
        /// The XtraTabControl holds the xtraTabPage fields; only the selected page is shown, and
        /// each page's controls are children of that page.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl tabuladores;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        /// <summary>
        /// Bound to the header group below; the two PropertyGridControl fields show an object's
        /// properties as editable rows rather than as columns of a list.
        /// </summary>
        private System.Windows.Forms.BindingSource BindingHeaderBase;
        private DevExpress.XtraEditors.GroupControl Header;
        private DevExpress.XtraVerticalGrid.PropertyGridControl header1;
        private DevExpress.XtraVerticalGrid.PropertyGridControl header2;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        /// <summary>
        /// A GridControl draws its data through a view; grelhaView is a GridView, and the
        /// GridColumn fields after it define which fields it shows and in what order.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grelha;
        private DevExpress.XtraGrid.Views.Grid.GridView grelhaView;
        private DevExpress.XtraGrid.Columns.GridColumn colCodigoDaConta;
        private DevExpress.XtraGrid.Columns.GridColumn colDescriçãoDaConta;
        private DevExpress.XtraGrid.Columns.GridColumn colSaldoDeDébitosInicial;
        private DevExpress.XtraGrid.Columns.GridColumn colSaldoDeCréditosInicial;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        /// <summary>
        /// This GridControl is followed by two GridView fields; a GridControl can own more than one
        /// view, with one as its main view and others used for detail levels, and each view's role
        /// depends on how the control is set up.
        /// </summary>
        private DevExpress.XtraGrid.GridControl GridClientes;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colNumeroDeCliente;
        private DevExpress.XtraGrid.Columns.GridColumn colNIFCliente;
        private DevExpress.XtraGrid.Columns.GridColumn colNomeCliente;
        private DevExpress.XtraGrid.Columns.GridColumn colContacto;
        private DevExpress.XtraGrid.Columns.GridColumn colMoradaSede;
        private DevExpress.XtraGrid.Columns.GridColumn colMoradaArmazém;
        private DevExpress.XtraGrid.Columns.GridColumn colTelefone;
        private DevExpress.XtraGrid.Columns.GridColumn colFAX;
        private DevExpress.XtraGrid.Columns.GridColumn colEMail;
        private DevExpress.XtraGrid.Columns.GridColumn colPaginaWeb;
        private DevExpress.XtraGrid.Columns.GridColumn colCodigoDaConta1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Two PropertyGridControl fields placed in tableLayoutPanel2; each shows the properties of
        /// whichever object it is given, so changing the selected row in the grid above only
        /// changes them if their selected object is updated.
        /// </summary>
        private DevExpress.XtraVerticalGrid.PropertyGridControl PGridClienteSede;
        private DevExpress.XtraVerticalGrid.PropertyGridControl PGridClienteArmazem;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        /// <summary>
        /// The same shape as the block above: a GridControl, a main view with its columns, a second
        /// view, and two property grids in their own table layout.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        /// <summary>
        /// A GridView that appears after the columns of gridView3; a GridColumn only shows in the
        /// view whose Columns collection it was added to.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private DevExpress.XtraVerticalGrid.PropertyGridControl PGridFornSede;
        private DevExpress.XtraVerticalGrid.PropertyGridControl PGridFornArmazem;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
        private DevExpress.XtraGrid.Columns.GridColumn colTipoDeProduto;
        private DevExpress.XtraGrid.Columns.GridColumn colCodigoDoProduto;
        private DevExpress.XtraGrid.Columns.GridColumn colGrupoDeProdutos;
        private DevExpress.XtraGrid.Columns.GridColumn colDescrição;
        private DevExpress.XtraGrid.Columns.GridColumn colCodigoDoNumeroDeProduto;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage6;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraGrid.GridControl gridControl3;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView7;
        private DevExpress.XtraGrid.Columns.GridColumn colDescrição1;
        private DevExpress.XtraGrid.Columns.GridColumn colRegiao;
        private DevExpress.XtraGrid.Columns.GridColumn colDataLimite;
        private DevExpress.XtraGrid.Columns.GridColumn colQuantidade;
        private DevExpress.XtraGrid.Columns.GridColumn colCodigoTaxa;
        private DevExpress.XtraGrid.Columns.GridColumn colPercentagem;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView8;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        /// <summary>
        /// The columns declared after gridView9 belong to whichever of gridView9, gridView10 or
        /// gridView11 they were added to; the order of declaration does not tie a column to a view.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl4;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView11;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView9;
        private DevExpress.XtraGrid.Columns.GridColumn colNumeroVenda;
        private DevExpress.XtraGrid.Columns.GridColumn colDataDocumento;
        private DevExpress.XtraGrid.Columns.GridColumn colTipo;
        private DevExpress.XtraGrid.Columns.GridColumn colDataSistema;
        private DevExpress.XtraGrid.Columns.GridColumn colCliente;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView10;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private DevExpress.XtraGrid.Columns.GridColumn colInvoice;
        private DevExpress.XtraGrid.Columns.GridColumn colNumeroLinha;
        private DevExpress.XtraGrid.Columns.GridColumn colProduto;
        private DevExpress.XtraGrid.Columns.GridColumn colQuantidade1;
        private DevExpress.XtraGrid.Columns.GridColumn colUnidadeDeMedida;
        private DevExpress.XtraGrid.Columns.GridColumn colPreçoUnitario;
        private DevExpress.XtraGrid.Columns.GridColumn colDataEnvioMercadoria;
        private DevExpress.XtraGrid.Columns.GridColumn colDescrição2;
        private DevExpress.XtraGrid.Columns.GridColumn colDébito;
        private DevExpress.XtraGrid.Columns.GridColumn colCrédito;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxa;
        private DevExpress.XtraGrid.Columns.GridColumn colDesconto;
        private DevExpress.XtraEditors.GroupControl groupControl7;
        /// <summary>
        /// A LayoutControl places its editors through LayoutControlItem entries in a
        /// LayoutControlGroup; a TextEdit with no matching item has no place in the layout, so
        /// adding an editor needs an item as well.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// The TextEdit fields here show single values in the layout; like any editor they hold
        /// text, so a number shown in them has to be turned into a string with a chosen format.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit TxtValorLiquido;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.TextEdit txtValorTotal;
        private DevExpress.XtraEditors.TextEdit TxtValorIva;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.TextEdit textEdit5;
        private DevExpress.XtraEditors.TextEdit textEdit4;
        private DevExpress.XtraEditors.TextEdit textEdit3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private DevExpress.XtraEditors.GroupControl groupControl8;
        /// <summary>
        /// gridControl5 declares two views, gridView12 and gridView13, and each column lists next
        /// to one of them is shown only where it was added.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl5;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView12;
        private DevExpress.XtraGrid.Columns.GridColumn colContaDoMovimento;
        private DevExpress.XtraGrid.Columns.GridColumn colCrédito1;
        private DevExpress.XtraGrid.Columns.GridColumn colData1;
        private DevExpress.XtraGrid.Columns.GridColumn colDébito1;
        private DevExpress.XtraGrid.Columns.GridColumn colDescrição5;
        private DevExpress.XtraGrid.Columns.GridColumn colDocumento;
        private DevExpress.XtraGrid.Columns.GridColumn colNumeroDaLinha;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView13;
        private DevExpress.XtraGrid.Columns.GridColumn colNumeroDoMovimento;
        private DevExpress.XtraGrid.Columns.GridColumn colPeriodo1;
        private DevExpress.XtraGrid.Columns.GridColumn colData;
        private DevExpress.XtraGrid.Columns.GridColumn colUtilizador;
        private DevExpress.XtraGrid.Columns.GridColumn colDescrição4;
        private DevExpress.XtraGrid.Columns.GridColumn colCliente1;
        private DevExpress.XtraGrid.Columns.GridColumn colFornecedor;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private DevExpress.XtraEditors.GroupControl groupControl10;
        /// <summary>
        /// A second LayoutControl built like layoutControl1, with three TextEdit fields placed
        /// through three LayoutControlItem entries in layoutControlGroup2.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraEditors.TextEdit textEdit8;
        private DevExpress.XtraEditors.TextEdit textEdit7;
        private DevExpress.XtraEditors.TextEdit textEdit6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraEditors.GroupControl groupControl9;
        /// <summary>
        /// gridControl6 declares three GridView fields, gridView15, gridView16 and gridView17, and
        /// the numbered gridColumn fields after them belong to whichever view holds them.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl6;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView16;
        private DevExpress.XtraGrid.Columns.GridColumn colNumero;
        private DevExpress.XtraGrid.Columns.GridColumn colDescrição3;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView15;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn30;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn31;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn32;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn33;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn34;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn35;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn36;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn37;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn38;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn39;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn40;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn41;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView17;
        /// <summary>
        /// ImageList components store images by index or key; controls that use one get their image
        /// by that index, so reordering the list changes which image each control shows.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        /// <summary>
        /// More bar buttons and a fourth page group for the ribbon; a button is only reachable once
        /// it is linked into a group.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        /// <summary>
        /// These GridColumn fields come after the grid blocks, so which view shows each of them
        /// depends on where it was added.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colNumeroConta;
        private DevExpress.XtraGrid.Columns.GridColumn colunaNomeCli;
        private DevExpress.XtraGrid.Columns.GridColumn colTotais;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        /// <summary>
        /// The last tab page, holding plain WinForms labels and picture boxes instead of DevExpress
        /// grids.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage xtraTabPage9;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// The labels starting with txt show values as text; unlike a TextEdit, a Label is
        /// read-only, so the user cannot change what it shows.
        /// </summary>
        private System.Windows.Forms.Label txtcredDocumentosVenda;
        private System.Windows.Forms.Label txtdebDocumentosVenda;
        private System.Windows.Forms.Label txtqtdDocumentosVenda;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label txtqtdContas;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label txtqtdArtigos;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// A GridColumn named without the col prefix used by most other columns; it still only
        /// shows in the view that holds it.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn Estado;
        /// <summary>
        /// Static, so one value is shared by every instance of the form and by any code that names
        /// FormaSAFT_1_03.Saft; it is null until something assigns it and stays set after a form
        /// closes.
        /// </summary>
        public static SAFT_PT.v1_03.SAFT_PT Saft;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only when the call comes from Dispose() rather than a finalizer,
            // and only then may other managed objects be touched; the null check covers a form
            // that never created its components container.
            if (disposing && (components != null))
            {
                // Disposing the container disposes every component that was added to it, such as
                // the binding sources and image lists, so each one does not have to be disposed on
                // its own.
                components.Dispose();
            }
            // Runs whether disposing is true or false, so the base XtraForm always releases its
            // own window handle and resources; leaving it out would keep those alive.
            base.Dispose(disposing);
        }
    }
}

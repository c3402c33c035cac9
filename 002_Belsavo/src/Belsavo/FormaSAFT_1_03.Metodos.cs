/*
 * Opens a SAF-T file, keeps it only if it is a version 1.03 object, and shows its contents in
 * grids and property grids. The open button passes the chosen path to AbrirSAFT, which validates,
 * shows the collected messages, loads the file, sets Saft and calls MostrarSaft. The save button
 * calls GravarSAFT only once Saft is set. MostrarSaft binds the header, master data, documents and
 * ledger entries. The CurrentChanged handlers then refill the detail views as the user moves
 * through clients, suppliers, invoices or journals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Belsavo
{
    public partial class FormaSAFT_1_03
    {
        public FormaSAFT_1_03()
        {
            InitializeComponent();
        }

        private void FormaSAFT_1_03_Load(object sender, EventArgs e)
        {
            MetodoGerais.setMyStyle(this, LF);
        }

        #region Abrir e gravar

        private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (DialogoAbrirSAFT.ShowDialog(this) == DialogResult.OK)
            {
                AbrirSAFT(DialogoAbrirSAFT.FileName);
            }
        }

        private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Saft stays null until a file has loaded, and GravarSAFT uses it without a check, so
            // this guard keeps saving off until then.
            if (Saft != null && DialogoGravarSAFT.ShowDialog(this) == DialogResult.OK)
            {
                GravarSAFT(DialogoGravarSAFT.FileName);
            }
        }

        /// <summary>
        /// Valida e carrega o ficheiro; as mensagens da validação são mostradas ao utilizador.
        /// Só um ficheiro da versão 1.03 passa a ser o Saft mostrado.
        /// </summary>
        public void AbrirSAFT(string caminho_)
        {
            try
            {
                Belsavo.SAFT saft_ = Belsavo.SAFT.GetSAFT(caminho_);
                // The 'as' cast yields null for any other version GetSAFT returns, so those files
                // stop here with a warning and are never validated or loaded.
                SAFT_PT.v1_03.SAFT_PT saft103_ = saft_ as SAFT_PT.v1_03.SAFT_PT;
                if (saft103_ == null)
                {
                    MessageBox.Show(this, "Esta janela mostra ficheiros SAF-T (PT) da versão 1.03.", "SAF-T", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                List<string> mensagens_ = new List<string>();
                // The handler is attached before Validar so that every message raised during
                // validation is collected; they are shown together in one box, with the icon
                // chosen by the result.
                saft_.MensagemDeValidacao += delegate (string mensagem_) { mensagens_.Add(mensagem_); };
                bool valido_ = saft_.Validar();
                MessageBox.Show(this, string.Join("\r\n", mensagens_), "Validação", MessageBoxButtons.OK, valido_ ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
                // A failed validation does not stop loading; only CarregarDoFicheiro returning
                // true replaces the displayed Saft.
                if (saft_.CarregarDoFicheiro())
                {
                    Saft = saft103_;
                    MostrarSaft();
                }
            }
            catch (Exception ex)
            {
                // Errors from any step, MostrarSaft included, end up in this message box instead
                // of leaving the click handler.
                MessageBox.Show(this, ex.Message, "Erro!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void GravarSAFT(string caminho_)
        {
            try
            {
                Saft.GuardarFicheiroSAFT(caminho_);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Erro!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Mostrar o Saft

        private void MostrarSaft()
        {
            BindingHeaderBase.DataSource = Saft.Cabeçalho;
            header1.SelectedObject = Saft.Cabeçalho;
            header2.SelectedObject = Saft.Cabeçalho == null ? null : Saft.Cabeçalho.MoradaEmpresa;

            SAFT_PT.v1_03.MasterFiles ficheiros_ = Saft.Ficheiros;
            pOCBindingSource.DataSource = Lista(ficheiros_ == null ? null : ficheiros_.PlanoDeContas);
            clienteBindingSource.DataSource = Lista(ficheiros_ == null ? null : ficheiros_.Clientes);
            fornecedorBindingSource.DataSource = Lista(ficheiros_ == null ? null : ficheiros_.Fornecedores);
            produtoBindingSource.DataSource = Lista(ficheiros_ == null ? null : ficheiros_.Produtos);
            // Each tax table's TipoDeTaxa entries are flattened into one list, and tables whose
            // TipoDeTaxa is null are skipped so SelectMany does not fail on them; two tables with
            // 2 and 3 entries plus one null table give 5 rows.
            tiposDeTaxasBindingSource.DataSource = ficheiros_ == null
                ? new List<SAFT_PT.v1_03.TiposDeTaxas>()
                : ficheiros_.Taxas.Where(t => t.TipoDeTaxa != null).SelectMany(t => t.TipoDeTaxa).ToList();

            facturasBindingSource.DataSource = Saft.Documentos.Facturas;
            generalLedgerEntriesBindingSource.DataSource = Saft.Entradas;
            diáriosBindingSource.DataSource = Lista(Saft.Entradas == null ? null : Saft.Entradas.Diários);

            // Resumo
            txtqtdContas.Text = pOCBindingSource.Count.ToString();
            // The counts are read from the binding sources after the assignments above, so a
            // missing list counts as zero through Lista.
            txtqtdArtigos.Text = produtoBindingSource.Count.ToString();
            txtqtdDocumentosVenda.Text = facturasBindingSource.Count.ToString();
            List<SAFT_PT.v1_03.SalesInvoices> vendas_ = Saft.Documentos.Vendas;
            // The sums run over every sales entry and use the current culture with two decimals;
            // 1234.5 shows as "1,234.50" under en-US.
            txtdebDocumentosVenda.Text = vendas_.Sum(v => v.DébitoTotal).ToString("N2");
            txtcredDocumentosVenda.Text = vendas_.Sum(v => v.CréditoTotal).ToString("N2");
        }

        /// <summary>
        /// Returns the given list itself, or a new empty one when it is null, so a binding source
        /// is never handed null.
        /// </summary>
        private static List<T> Lista<T>(List<T> lista_)
        {
            return lista_ ?? new List<T>();
        }

        private void clienteBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            SAFT_PT.v1_03.Cliente cliente_ = clienteBindingSource.Current as SAFT_PT.v1_03.Cliente;
            // With no current client, for example when the list is empty, both address grids are
            // cleared.
            PGridClienteSede.SelectedObject = cliente_ == null ? null : cliente_.MoradaSede;
            PGridClienteArmazem.SelectedObject = cliente_ == null ? null : cliente_.MoradaArmazém;
        }

        private void facturasBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            SAFT_PT.v1_03.InvoiceFAC factura_ = facturasBindingSource.Current as SAFT_PT.v1_03.InvoiceFAC;
            // When there is no invoice or it has no totals, the type itself is bound, so the
            // binding source keeps the DocumentTotalsFAC shape with no items.
            DocTotalsbindingSource.DataSource = factura_ == null || factura_.Totais == null ? (object)typeof(SAFT_PT.v1_03.DocumentTotalsFAC) : factura_.Totais;
        }

        private void diáriosBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            SAFT_PT.v1_03.Journal diario_ = diáriosBindingSource.Current as SAFT_PT.v1_03.Journal;
            // The transactions follow the selected journal, and the list is empty when there is
            // none or it has no transactions.
            transacçõesBindingSource.DataSource = Lista(diario_ == null ? null : diario_.Transacções);
        }

        private void fornecedorBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            SAFT_PT.v1_03.Fornecedor fornecedor_ = fornecedorBindingSource.Current as SAFT_PT.v1_03.Fornecedor;
            PGridFornSede.SelectedObject = fornecedor_ == null ? null : fornecedor_.MoradaSede;
            PGridFornArmazem.SelectedObject = fornecedor_ == null ? null : fornecedor_.MoradaArmazém;
        }

        #endregion
    }
}

/*
 * Checks that the G3 import wizard offers only the sections present in a SAF-T 1.03 file and will
 * not finish until a sigla is chosen. The test strips products and sales documents from the sample
 * file and loads it into the static FormaSAFT_1_03.Saft, which the wizard reads. It then drives
 * the modal wizard from its Shown handler.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Belsavo.Testes
{
    public class G3WizardTests
    {
        [Fact]
        public void OfereceOsDadosDoFicheiroEExigeSiglaEDados()
        {
            PastaDoPrograma.Preparar();
            // Accounting only: no products and no sales documents.
            string caminho = Path.Combine(Path.GetTempPath(), "so_contabilidade.xml");
            string texto = File.ReadAllText(SaftTests.Dados("saft_1_03.xml"));
            foreach (string elemento in new[] { "Product", "SourceDocuments" })
            {
                // Cuts from the indented opening tag to four characters past the start of the
                // first closing tag: for Product that is the 10-character "</Product>" plus one
                // more character. Both elements must be in the file, since a missing one gives -1.
                int inicio = texto.IndexOf("  <" + elemento + ">"), fim = texto.IndexOf("</" + elemento + ">") + elemento.Length + 4;
                texto = texto.Remove(inicio, fim - inicio);
            }
            File.WriteAllText(caminho, texto);
            SAFT_PT.v1_03.SAFT_PT saft = (SAFT_PT.v1_03.SAFT_PT)SAFT.GetSAFT(caminho);
            Assert.True(saft.CarregarDoFicheiro());
            FormaSAFT_1_03.Saft = saft;

            List<string> dialogos = null;
            DialogResult resultado = DialogResult.None;
            Ui.Correr(() =>
            {
                // No SQL Server here: the sigla list cannot be read and the wizard says so.
                G3Wizard assistente = new G3Wizard(new SqlConnection("Data Source=localhost,1;Connect Timeout=1"));
                dialogos = Ui.FecharDialogos(assistente);
                assistente.Shown += (s, e) =>
                {
                    Assert.True(Ui.Campo<CheckBox>(assistente, "checkBoxCli").Checked);
                    Assert.True(Ui.Campo<CheckBox>(assistente, "checkBoxForn").Checked);
                    Assert.False(Ui.Campo<CheckBox>(assistente, "checkBoxProd").Checked || Ui.Campo<CheckBox>(assistente, "checkBoxProd").Enabled);
                    Assert.False(Ui.Campo<CheckBox>(assistente, "checkBoxDocs").Checked || Ui.Campo<CheckBox>(assistente, "checkBoxDocs").Enabled);

                    Button seguinte = Ui.Campo<Button>(assistente, "BotaoSeguinte");
                    seguinte.PerformClick();
                    // With no sigla the click raises an error and a warning, and the wizard stays
                    // open.
                    Assert.Equal(new[] { "Erro!", "Aviso!" }, dialogos);
                    Assert.True(assistente.Visible);

                    ComboBox siglas = Ui.Campo<ComboBox>(assistente, "siglas");
                    // The sigla is added by hand because the list could not be filled from the
                    // server.
                    siglas.Items.Add("EMP1");
                    siglas.SelectedIndex = 0;
                    seguinte.PerformClick();
                };
                resultado = assistente.ShowDialog();
                // These properties are read after ShowDialog returns, once the second click has
                // closed the wizard with OK.
                Assert.Equal("EMP1", assistente.Sigla);
                Assert.False(assistente.ImportaProdutos || assistente.ImportaDocumentos);
            });
            Assert.Equal(DialogResult.OK, resultado);
        }
    }
}

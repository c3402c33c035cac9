/*
 * Opens the sample SAF-T 1.03 file in FormaSAFT_1_03 and checks the row count of every grid and
 * the summary labels. It then opens a file that is not SAF-T, expects an error, and checks that
 * the same data are still shown. Finally it saves, clears the static Saft and reopens the saved
 * file to get the same display. All steps run in the Shown handler inside Application.Run, so the
 * window is live while AbrirSAFT and GravarSAFT are called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Xunit;

namespace Belsavo.Testes
{
    public class JanelaSaftTests
    {
        // The grid is shown on its tab first, as the user does.
        private static int Linhas(FormaSAFT_1_03 janela, string grelha)
        {
            // The grid must sit inside a TabPage of a TabControl; the loop climbs the parents
            // until it reaches that page.
            GridControl controlo = Ui.Campo<GridControl>(janela, grelha);
            Control pagina = controlo;
            while (!(pagina is TabPage)) pagina = pagina.Parent;
            ((TabControl)pagina.Parent).SelectedTab = (TabPage)pagina;
            // DoEvents lets the newly selected tab lay out its grid before RowCount is read.
            Application.DoEvents();
            return controlo.MainView.RowCount;
        }

        private static void VerificarMostrado(FormaSAFT_1_03 janela)
        {
            Assert.True(Linhas(janela, "grelha") == 2, "grelha");
            Assert.True(Linhas(janela, "GridClientes") == 1, "GridClientes");
            Assert.True(Linhas(janela, "gridControl1") == 1, "gridControl1");
            Assert.True(Linhas(janela, "gridControl2") == 1, "gridControl2");
            Assert.True(Linhas(janela, "gridControl3") == 1, "gridControl3");
            Assert.True(Linhas(janela, "gridControl4") == 1, "gridControl4");
            // The first node of the level tree holds the detail rows of the single document, here
            // 1.
            Assert.Equal(1, Ui.Campo<GridControl>(janela, "gridControl4").LevelTree.Nodes[0].LevelTemplate.RowCount);
            Assert.Equal("N", Ui.Campo<DataGridView>(Ui.Campo<GridControl>(janela, "gridControl4"), "principal").Rows[0].Cells["EstadoDocumento"].FormattedValue);
            Assert.True(Linhas(janela, "gridControl6") == 1, "gridControl6");
            Assert.True(Linhas(janela, "gridControl5") == 1, "gridControl5");
            // There are two detail rows under the one record of gridControl5.
            Assert.Equal(2, Ui.Campo<GridControl>(janela, "gridControl5").LevelTree.Nodes[0].LevelTemplate.RowCount);
            Assert.Equal("Porto", ((SAFT_PT.v1_03.Morada)Ui.Campo<PropertyGrid>(janela, "PGridClienteSede").SelectedObject).Cidade);
            Assert.Equal("123", Ui.Campo<DevExpress.XtraEditors.TextEdit>(janela, "txtValorTotal").Text);
            Assert.Equal("2", Ui.Campo<Label>(janela, "txtqtdContas").Text);
            Assert.Equal("1", Ui.Campo<Label>(janela, "txtqtdArtigos").Text);
            Assert.Equal("1", Ui.Campo<Label>(janela, "txtqtdDocumentosVenda").Text);
            // N2 uses the current culture, so 100 becomes "100.00" or "100,00", matching what the
            // label shows.
            Assert.Equal(100.ToString("N2"), Ui.Campo<Label>(janela, "txtcredDocumentosVenda").Text);
        }

        [Fact]
        public void AbreMostraGravaEReabreUmSaft()
        {
            PastaDoPrograma.Preparar();
            List<string> dialogos = null;
            Ui.Correr(() =>
            {
                FormaSAFT_1_03 janela = new FormaSAFT_1_03();
                dialogos = Ui.FecharDialogos(janela);
                janela.Shown += (s, e) =>
                {
                    try
                    {
                        janela.AbrirSAFT(SaftTests.Dados("saft_1_03.xml"));
                        // A valid file raises just one dialog, titled "Validação".
                        Assert.Equal(new[] { "Validação" }, dialogos);
                        VerificarMostrado(janela);

                        string naoSaft = Path.Combine(Path.GetTempPath(), "nao_saft_janela.xml");
                        File.WriteAllText(naoSaft, "<Documento/>");
                        janela.AbrirSAFT(naoSaft);
                        // Only the last dialog is checked; the grids are then checked again to
                        // show the earlier data stayed on screen.
                        Assert.Equal("Erro!", dialogos[dialogos.Count - 1]);
                        VerificarMostrado(janela);

                        string gravado = Path.Combine(Path.GetTempPath(), "gravado_janela.xml");
                        janela.GravarSAFT(gravado);
                        // Clearing the static means Saft can only be non-null afterwards if
                        // AbrirSAFT loads the saved file.
                        FormaSAFT_1_03.Saft = null;
                        janela.AbrirSAFT(gravado);
                        Assert.NotNull(FormaSAFT_1_03.Saft);
                        VerificarMostrado(janela);
                    }
                    finally
                    {
                        // Closing in finally ends Application.Run even when an assertion throws.
                        janela.Close();
                    }
                };
                Application.Run(janela);
            });
        }
    }
}

/*
 * Runs the real Program.Main on the UI thread through Ui.Correr. An Application.Idle handler waits
 * for a visible FormaSAFT_1_03 and closes it, which lets Main return. The test then checks that
 * start-up left the application named SaftManager in the definitions.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Belsavo.Testes
{
    public class ArranqueTests
    {
        [Fact]
        public void MainMostraAJanelaPrincipal()
        {
            bool mostrada = false;
            Ui.Correr(() =>
            {
                EventHandler aoFicarLivre = null;
                aoFicarLivre = (s, e) =>
                {
                    foreach (Form janela in Application.OpenForms)
                    {
                        if (janela is FormaSAFT_1_03 && janela.Visible)
                        {
                            mostrada = true;
                            // Unsubscribes before closing, so the handler does not run again on
                            // later idle events while the window shuts down.
                            Application.Idle -= aoFicarLivre;
                            janela.Close();
                            return;
                        }
                    }
                };
                Application.Idle += aoFicarLivre;
                // Main is private and static, so it is found by reflection with NonPublic | Static
                // and given an empty argument array.
                typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
            });
            Assert.True(mostrada);
            Assert.Equal("SaftManager", Aplicacao.definicoes()._Gerais._aplicacao._NomeAplicacao);
        }
    }
}

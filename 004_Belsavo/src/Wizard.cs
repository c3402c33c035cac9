/*
 * Builds the form, caches the content splitter panel and creates an empty parameter dictionary.
 * The two button handlers only pass their clicks to subscribers of DepoisClick and AnteriorClick.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Belsavo
{
    public partial class Wizard : Form
    {
        public Wizard()
        {
            InitializeComponent();

            // This must come after InitializeComponent, because DivisaoSecundaria is null until it
            // runs.
            painel = DivisaoSecundaria.Panel1;

            parametros = new Dictionary<string, object>();
        }

        private void Wizard_Load(object sender, EventArgs e)
        {

        }

        private void BotaoSeguinte_Click(object sender, EventArgs e)
        {
            // When nobody has subscribed, the event is null, so the click does nothing.
            if (DepoisClick != null)
            {
                DepoisClick(sender, e);
            }
        }

        private void BotaoAnterior_Click(object sender, EventArgs e)
        {
            if (AnteriorClick != null)
            {
                AnteriorClick(sender, e);
            }
        }
    }
}

/*
 * Holds the shared parameter dictionary and the two events that the Seguinte and Anterior button
 * click handlers raise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Belsavo
{
    public partial class Wizard : Form
    {
        private Dictionary<string, object> parametros;
        /// <summary>
        /// BotaoAnterior's DialogResult is Cancel, so on a modal dialog the form also closes after
        /// these handlers run.
        /// </summary>
        public event antes AnteriorClick;
        public delegate void antes(object sender, EventArgs e);
        public event depois DepoisClick;
        public delegate void depois(object sender, EventArgs e); 

        /// <summary>
        /// The setter replaces the whole dictionary and accepts null.
        /// </summary>
        public Dictionary<string, object> Parametros
        {
            get { return parametros; }
            set { parametros = value; }
        }

        /// <summary>
        /// Set in the constructor to the upper half of DivisaoSecundaria, which holds
        /// painelPrincipal.
        /// </summary>
        private SplitterPanel painel;
    }
}

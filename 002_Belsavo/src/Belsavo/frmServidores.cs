/*
 * Server picker. The caller fills the public listaServidores and shows the form. OK or a
 * double-click on the list closes it with DialogResult.OK, and getServidorEscolhido then gives the
 * chosen row.
 */
using System;
using System.Windows.Forms;

namespace Belsavo
{
    /// <summary>
    /// Lista de servidores configurados, para escolher um
    /// </summary>
    public partial class frmServidores : Form
    {
        public frmServidores()
        {
            InitializeComponent();
        }

        //posição do servidor escolhido na lista (a primeira se nenhuma foi escolhida)
        public int getServidorEscolhido()
        {
            // With no selection this returns row 0, even when the list is empty.
            return listaServidores.SelectedIndex < 0 ? 0 : listaServidores.SelectedIndex;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.listaServidores = new System.Windows.Forms.ListBox();
            this.btOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listaServidores
            // 
            this.listaServidores.Dock = System.Windows.Forms.DockStyle.Top;
            this.listaServidores.Location = new System.Drawing.Point(0, 0);
            this.listaServidores.Name = "listaServidores";
            this.listaServidores.Size = new System.Drawing.Size(284, 212);
            this.listaServidores.TabIndex = 0;
            this.listaServidores.DoubleClick += new System.EventHandler(this.btOK_Click);
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(197, 222);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 1;
            this.btOK.Text = "&OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // frmServidores
            // 
            this.AcceptButton = this.btOK;
            this.ClientSize = new System.Drawing.Size(284, 255);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.listaServidores);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmServidores";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Escolha o servidor";
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.ListBox listaServidores;
        private System.Windows.Forms.Button btOK;
    }
}

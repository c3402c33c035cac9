/*
 * Dialog that saves a new server connection. Gravar builds a fresh XML document with IxnorenXML
 * and adds, in this order, a definicao node and then server, user and pass nodes. It writes the
 * document as belsavo.xml in the application path from the shared settings, then closes with
 * DialogResult.OK. Server and user are trimmed, but the password is stored exactly as typed,
 * spaces included. There is no cancel button: closing the window is the only way out without
 * saving, and it gives DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

namespace Belsavo
{
    /// <summary>
    /// Pede os dados de um novo servidor e grava-os em belsavo.xml, no formato do IniToXML,
    /// para que o próximo arranque os encontre
    /// </summary>
    public partial class frmNovoServidor : Form
    {
        public frmNovoServidor()
        {
            InitializeComponent();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            IxnorenXML ixnorenXML_ = new IxnorenXML();
            ixnorenXML_.CriarNovoXML("belsavo.xml");
            ixnorenXML_.subirNivel();
            ixnorenXML_.adicionarNO("definicao");
            ixnorenXML_.subirNivel();
            ixnorenXML_.adicionarNO("server", txtServidor.Text.Trim());
            ixnorenXML_.adicionarNO("user", txtUtilizador.Text.Trim());
            ixnorenXML_.adicionarNO("pass", txtPassword.Text);
            ixnorenXML_.gravarDocumento(Aplicacao.definicoes()._PATHS._PATHaplicacao + "\\belsavo.xml");
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblServidor = new System.Windows.Forms.Label();
            this.txtServidor = new System.Windows.Forms.TextBox();
            this.lblUtilizador = new System.Windows.Forms.Label();
            this.txtUtilizador = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblServidor
            // 
            this.lblServidor.Location = new System.Drawing.Point(12, 15);
            this.lblServidor.Name = "lblServidor";
            this.lblServidor.Size = new System.Drawing.Size(90, 20);
            this.lblServidor.Text = "Servidor:";
            // 
            // txtServidor
            // 
            this.txtServidor.Location = new System.Drawing.Point(108, 12);
            this.txtServidor.Name = "txtServidor";
            this.txtServidor.Size = new System.Drawing.Size(160, 20);
            this.txtServidor.TabIndex = 0;
            // 
            // lblUtilizador
            // 
            this.lblUtilizador.Location = new System.Drawing.Point(12, 44);
            this.lblUtilizador.Name = "lblUtilizador";
            this.lblUtilizador.Size = new System.Drawing.Size(90, 20);
            this.lblUtilizador.Text = "Utilizador:";
            // 
            // txtUtilizador
            // 
            this.txtUtilizador.Location = new System.Drawing.Point(108, 41);
            this.txtUtilizador.Name = "txtUtilizador";
            this.txtUtilizador.Size = new System.Drawing.Size(160, 20);
            this.txtUtilizador.TabIndex = 1;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(12, 73);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(90, 20);
            this.lblPassword.Text = "Palavra passe:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(108, 70);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(160, 20);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(193, 104);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 3;
            this.btOK.Text = "&Gravar";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // frmNovoServidor
            // 
            this.AcceptButton = this.btOK;
            this.ClientSize = new System.Drawing.Size(284, 139);
            this.Controls.Add(this.lblServidor);
            this.Controls.Add(this.txtServidor);
            this.Controls.Add(this.lblUtilizador);
            this.Controls.Add(this.txtUtilizador);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmNovoServidor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Novo servidor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblServidor;
        private System.Windows.Forms.TextBox txtServidor;
        private System.Windows.Forms.Label lblUtilizador;
        private System.Windows.Forms.TextBox txtUtilizador;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btOK;
    }
}

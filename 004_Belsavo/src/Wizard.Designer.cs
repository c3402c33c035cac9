using System;
using System.Windows.Forms;
using System.Drawing; 

namespace Belsavo
{
    partial class Wizard
    {
        private System.ComponentModel.IContainer components = null;
        private SplitContainer DivisaoPrincipal;
        private SplitContainer DivisaoSecundaria;
        /// <summary>
        /// Its DialogResult is Cancel, so in a modal wizard a click closes the form unless a
        /// handler resets DialogResult.
        /// </summary>
        private Button BotaoAnterior;
        private Button BotaoSeguinte;
        private PictureBox pictureBox1;

        protected override void Dispose(bool disposing)
        {
            // Child controls are disposed by base.Dispose, not here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
            this.DivisaoPrincipal = new System.Windows.Forms.SplitContainer();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.DivisaoSecundaria = new System.Windows.Forms.SplitContainer();
            this.painelPrincipal = new System.Windows.Forms.Panel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.BotaoAnterior = new System.Windows.Forms.Button();
            this.BotaoSeguinte = new System.Windows.Forms.Button();
            this.DivisaoPrincipal.Panel1.SuspendLayout();
            this.DivisaoPrincipal.Panel2.SuspendLayout();
            this.DivisaoPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.DivisaoSecundaria.Panel1.SuspendLayout();
            this.DivisaoSecundaria.Panel2.SuspendLayout();
            this.DivisaoSecundaria.SuspendLayout();
            this.SuspendLayout();
            // 
            // DivisaoPrincipal
            // 
            this.DivisaoPrincipal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DivisaoPrincipal.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.DivisaoPrincipal.IsSplitterFixed = true;
            this.DivisaoPrincipal.Location = new System.Drawing.Point(0, 0);
            this.DivisaoPrincipal.Name = "DivisaoPrincipal";
            this.DivisaoPrincipal.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // DivisaoPrincipal.Panel1
            // 
            this.DivisaoPrincipal.Panel1.BackColor = System.Drawing.Color.White;
            this.DivisaoPrincipal.Panel1.Controls.Add(this.pictureBox1);
            // 
            // DivisaoPrincipal.Panel2
            // 
            this.DivisaoPrincipal.Panel2.Controls.Add(this.DivisaoSecundaria);
            this.DivisaoPrincipal.Size = new System.Drawing.Size(600, 535);
            this.DivisaoPrincipal.SplitterDistance = 66;
            this.DivisaoPrincipal.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::Wizard.Properties.Resources.banner;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(600, 66);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // DivisaoSecundaria
            // 
            this.DivisaoSecundaria.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DivisaoSecundaria.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.DivisaoSecundaria.IsSplitterFixed = true;
            this.DivisaoSecundaria.Location = new System.Drawing.Point(0, 0);
            this.DivisaoSecundaria.Name = "DivisaoSecundaria";
            this.DivisaoSecundaria.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // DivisaoSecundaria.Panel1
            // 
            this.DivisaoSecundaria.Panel1.Controls.Add(this.painelPrincipal);
            // 
            // DivisaoSecundaria.Panel2
            // 
            this.DivisaoSecundaria.Panel2.BackColor = System.Drawing.Color.White;
            this.DivisaoSecundaria.Panel2.Controls.Add(this.progressBar1);
            this.DivisaoSecundaria.Panel2.Controls.Add(this.BotaoAnterior);
            this.DivisaoSecundaria.Panel2.Controls.Add(this.BotaoSeguinte);
            this.DivisaoSecundaria.Size = new System.Drawing.Size(600, 465);
            this.DivisaoSecundaria.SplitterDistance = 400;
            this.DivisaoSecundaria.TabIndex = 0;
            // 
            // painelPrincipal
            // 
            this.painelPrincipal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.painelPrincipal.Location = new System.Drawing.Point(0, 0);
            this.painelPrincipal.Name = "painelPrincipal";
            this.painelPrincipal.Size = new System.Drawing.Size(600, 400);
            this.painelPrincipal.TabIndex = 0;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBar1.Location = new System.Drawing.Point(0, 0);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(600, 19);
            this.progressBar1.TabIndex = 2;
            // 
            // BotaoAnterior
            // 
            this.BotaoAnterior.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BotaoAnterior.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BotaoAnterior.Location = new System.Drawing.Point(12, 26);
            this.BotaoAnterior.Name = "BotaoAnterior";
            this.BotaoAnterior.Size = new System.Drawing.Size(85, 23);
            this.BotaoAnterior.TabIndex = 1;
            this.BotaoAnterior.Text = "<< &Cancelar";
            this.BotaoAnterior.UseVisualStyleBackColor = true;
            this.BotaoAnterior.Click += new System.EventHandler(this.BotaoAnterior_Click);
            // 
            // BotaoSeguinte
            // 
            this.BotaoSeguinte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BotaoSeguinte.Location = new System.Drawing.Point(503, 26);
            this.BotaoSeguinte.Name = "BotaoSeguinte";
            this.BotaoSeguinte.Size = new System.Drawing.Size(85, 23);
            this.BotaoSeguinte.TabIndex = 0;
            this.BotaoSeguinte.Text = "&Seguinte >>";
            this.BotaoSeguinte.UseVisualStyleBackColor = true;
            this.BotaoSeguinte.Click += new System.EventHandler(this.BotaoSeguinte_Click);
            // 
            // Wizard
            // 
            this.AcceptButton = this.BotaoSeguinte;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BotaoAnterior;
            this.ClientSize = new System.Drawing.Size(600, 535);
            this.ControlBox = false;
            this.Controls.Add(this.DivisaoPrincipal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Wizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wizard";
            this.Load += new System.EventHandler(this.Wizard_Load);
            this.DivisaoPrincipal.Panel1.ResumeLayout(false);
            this.DivisaoPrincipal.Panel2.ResumeLayout(false);
            this.DivisaoPrincipal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.DivisaoSecundaria.Panel1.ResumeLayout(false);
            this.DivisaoSecundaria.Panel2.ResumeLayout(false);
            this.DivisaoSecundaria.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

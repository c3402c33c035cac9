namespace Belsavo
{
    partial class G3Wizard
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão a ser usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos geridos; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.siglas = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxDocs = new System.Windows.Forms.CheckBox();
            this.checkBoxForn = new System.Windows.Forms.CheckBox();
            this.checkBoxCli = new System.Windows.Forms.CheckBox();
            this.checkBoxProd = new System.Windows.Forms.CheckBox();
            this.painelPrincipal.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // painelPrincipal
            // 
            this.painelPrincipal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.painelPrincipal.Controls.Add(this.groupBox1);
            this.painelPrincipal.Controls.Add(this.label2);
            this.painelPrincipal.Controls.Add(this.siglas);
            this.painelPrincipal.Controls.Add(this.label1);
            this.painelPrincipal.Size = new System.Drawing.Size(596, 370);
            // 
            // progressBar1
            // 
            this.progressBar1.Size = new System.Drawing.Size(596, 19);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(23, 139);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Seleccione uma sigla:";
            // 
            // siglas
            // 
            this.siglas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.siglas.FormattingEnabled = true;
            this.siglas.Location = new System.Drawing.Point(139, 136);
            this.siglas.MaxDropDownItems = 10;
            this.siglas.Name = "siglas";
            this.siglas.Size = new System.Drawing.Size(156, 21);
            this.siglas.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label2.Location = new System.Drawing.Point(22, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(562, 105);
            this.label2.TabIndex = 2;
            this.label2.Text = "Benvido ao utilitário de importação de dados de ficheiros do SAFT-PT para o Gestã" +
                "o Administrativa v3!\r\n\r\nSiga as instruções passo a passo para importar os dados " +
                "de uma forma mais simples e segura.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxDocs);
            this.groupBox1.Controls.Add(this.checkBoxForn);
            this.groupBox1.Controls.Add(this.checkBoxCli);
            this.groupBox1.Controls.Add(this.checkBoxProd);
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.groupBox1.Location = new System.Drawing.Point(26, 173);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(540, 141);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opções:";
            // 
            // checkBoxDocs
            // 
            this.checkBoxDocs.AutoSize = true;
            this.checkBoxDocs.Location = new System.Drawing.Point(27, 105);
            this.checkBoxDocs.Name = "checkBoxDocs";
            this.checkBoxDocs.Size = new System.Drawing.Size(86, 17);
            this.checkBoxDocs.TabIndex = 3;
            this.checkBoxDocs.Text = "Documentos";
            this.checkBoxDocs.UseVisualStyleBackColor = true;
            // 
            // checkBoxForn
            // 
            this.checkBoxForn.AutoSize = true;
            this.checkBoxForn.Location = new System.Drawing.Point(27, 82);
            this.checkBoxForn.Name = "checkBoxForn";
            this.checkBoxForn.Size = new System.Drawing.Size(91, 17);
            this.checkBoxForn.TabIndex = 2;
            this.checkBoxForn.Text = "Fornecedores";
            this.checkBoxForn.UseVisualStyleBackColor = true;
            // 
            // checkBoxCli
            // 
            this.checkBoxCli.AutoSize = true;
            this.checkBoxCli.Location = new System.Drawing.Point(27, 58);
            this.checkBoxCli.Name = "checkBoxCli";
            this.checkBoxCli.Size = new System.Drawing.Size(63, 17);
            this.checkBoxCli.TabIndex = 1;
            this.checkBoxCli.Text = "Clientes";
            this.checkBoxCli.UseVisualStyleBackColor = true;
            // 
            // checkBoxProd
            // 
            this.checkBoxProd.AutoSize = true;
            this.checkBoxProd.Location = new System.Drawing.Point(27, 34);
            this.checkBoxProd.Name = "checkBoxProd";
            this.checkBoxProd.Size = new System.Drawing.Size(68, 17);
            this.checkBoxProd.TabIndex = 0;
            this.checkBoxProd.Text = "Produtos";
            this.checkBoxProd.UseVisualStyleBackColor = true;
            // 
            // G3Wizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(596, 505);
            this.Name = "G3Wizard";
            this.AnteriorClick += new Belsavo.Wizard.antes(this.G3Wizard_AnteriorClick);
            this.DepoisClick += new Belsavo.Wizard.depois(this.G3Wizard_DepoisClick);
            this.Load += new System.EventHandler(this.G3Wizard_Load);
            this.painelPrincipal.ResumeLayout(false);
            this.painelPrincipal.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox siglas;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxDocs;
        private System.Windows.Forms.CheckBox checkBoxForn;
        private System.Windows.Forms.CheckBox checkBoxCli;
        private System.Windows.Forms.CheckBox checkBoxProd;

    }
}

namespace Belsavo
{
    partial class FormaSAFT_1_03
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Name = "FormaSAFT_1_03";
            this.Text = "SAF-T (PT)";
            this.ResumeLayout(false);
        }

        #endregion
    }
}

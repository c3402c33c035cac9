namespace Belsavo
{
    partial class CampoControlo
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

        #region Código gerado pelo Component Designer

        /// <summary> 
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label = new System.Windows.Forms.Label();
            this.combo = new DevExpress.XtraEditors.LookUpEdit();
            this.lf = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.combo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.BackColor = System.Drawing.Color.White;
            this.label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label.Location = new System.Drawing.Point(111, 1);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(229, 20);
            this.label.TabIndex = 1;
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // combo
            // 
            this.combo.CausesValidation = false;
            this.combo.EditValue = "";
            this.combo.Location = new System.Drawing.Point(1, 1);
            this.combo.Name = "combo";
            this.combo.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.combo.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this.combo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.combo.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Codigo", "Código"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Descricao", "Descrição")});
            this.combo.Properties.DisplayMember = "Codigo";
            this.combo.Properties.HeaderClickMode = DevExpress.XtraEditors.Controls.HeaderClickMode.AutoSearch;
            this.combo.Properties.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Skinned;
            this.combo.Properties.LookAndFeel.SkinName = "Seven Classic";
            this.combo.Properties.MaxLength = 30;
            this.combo.Properties.NullText = "";
            this.combo.Properties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Simple;
            this.combo.Properties.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.OnlyInPopup;
            this.combo.Properties.ShowFooter = false;
            this.combo.Properties.ShowPopupShadow = false;
            this.combo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.combo.Properties.ValueMember = "Codigo";
            this.combo.Properties.Enter += new System.EventHandler(this.combo_Properties_Enter);
            this.combo.Properties.KeyUp += new System.Windows.Forms.KeyEventHandler(this.combo_Properties_KeyUp);
            this.combo.Size = new System.Drawing.Size(108, 20);
            this.combo.TabIndex = 2;
            this.combo.EditValueChanged += new System.EventHandler(this.combo_EditValueChanged);
            this.combo.TextChanged += new System.EventHandler(this.combo_TextChanged);
            this.combo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.combo_KeyDown);
            this.combo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.combo_KeyUp);
            this.combo.Leave += new System.EventHandler(this.combo_Leave);
            // 
            // lf
            // 
            this.lf.LookAndFeel.SkinName = "Seven Classic";
            // 
            // CampoControlo
            // 
            this.Controls.Add(this.combo);
            this.Controls.Add(this.label);
            this.Name = "CampoControlo";
            this.Size = new System.Drawing.Size(342, 22);
            this.Resize += new System.EventHandler(this.CampoControlo_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.combo.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label;
        private DevExpress.XtraEditors.LookUpEdit combo;
        private DevExpress.LookAndFeel.DefaultLookAndFeel lf;
    }
}

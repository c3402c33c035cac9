// Stand-in for the DevExpress WinForms suite, which the project builds against but does not ship.
// Each type keeps the namespace and name the code writes and stands on the matching
// WinForms control, with only the members the project calls, each doing its real work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Skin name holder: the stand-in draws every control with the WinForms look.</summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
    }

    public class DefaultLookAndFeel : Component
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        public DefaultLookAndFeel(IContainer container) { container.Add(this); }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.LookAndFeel;
    using DevExpress.XtraEditors.Repository;

    public class XtraForm : Form
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
    }

    public class XtraUserControl : UserControl { }

    public class GroupControl : GroupBox { }

    public enum HighlightStyle { Default, Skinned }

    /// <summary>Text editor; a value given to EditValue is shown as its text.</summary>
    public class TextEdit : TextBox
    {
        private RepositoryItemTextEdit properties;

        public TextEdit()
        {
            properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get { return properties; } }

        /// <summary>
        /// Set-only and kept as text here, whereas in DevExpress EditValue can be read back and
        /// holds the value object itself.
        /// </summary>
        public object EditValue
        {
            set { Text = value == null ? "" : value.ToString(); }
        }
    }

    /// <summary>Numeric editor over a text box.</summary>
    public class CalcEdit : TextEdit
    {
        public decimal Value
        {
            get
            {
                decimal valor;
                return decimal.TryParse(Text, out valor) ? valor : 0m;
            }
        }
    }

    /// <summary>Date editor over a text box; DateTime writes the text.</summary>
    public class DateEdit : TextEdit
    {
        public DateTime DateTime
        {
            set { EditValue = value; }
        }
    }

    public class CheckEdit : CheckBox
    {
    }

    public class ComboBoxEdit : ComboBox
    {
        private readonly RepositoryItemComboBox properties;
        public ComboBoxEdit() { properties = new RepositoryItemComboBox(this); }
        public RepositoryItemComboBox Properties { get { return properties; } }
    }

    /// <summary>Code list over a combo box: its items are the ValueMember of each row of the DataSource.</summary>
    public class LookUpEdit : ComboBox
    {
        private readonly RepositoryItemLookUpEdit properties;

        public LookUpEdit()
        {
            properties = new RepositoryItemLookUpEdit(this);
            // Fires on every text change here, whereas DevExpress raises EditValueChanged when the
            // edit value changes.
            TextChanged += delegate (object s, EventArgs e) { if (EditValueChanged != null) EditValueChanged(this, e); };
        }

        public RepositoryItemLookUpEdit Properties { get { return properties; } }

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            set { Text = value == null ? "" : value.ToString(); }
        }

        internal void CarregarItens()
        {
            string texto = Text;
            BeginUpdate();
            Items.Clear();
            System.Data.DataTable tabela = properties.DataSource as System.Data.DataTable;
            // Only the ValueMember values of a DataTable are listed here, and DisplayMember and
            // Columns are ignored. DevExpress shows the DisplayMember text in a column popup and
            // accepts other list sources.
            if (tabela != null && tabela.Columns.Contains(properties.ValueMember ?? ""))
            {
                foreach (System.Data.DataRow linha in tabela.Rows)
                    Items.Add(linha[properties.ValueMember].ToString());
            }
            EndUpdate();
            Text = texto;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    using DevExpress.Data;

    public enum BestFitMode { None, BestFit, BestFitResizePopup }
    public enum ButtonPredefines { Combo, Ellipsis }
    public enum HeaderClickMode { Default, AutoSearch }
    public enum PopupBorderStyles { Default, Simple }
    public enum SearchMode { AutoComplete, OnlyInPopup, AutoFilter }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines tipo) { }
    }

    public class EditorButtonCollection : List<EditorButton> { }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
    }

    public class LookUpColumnInfoCollection : List<LookUpColumnInfo> { }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;

    /// <summary>Editor settings; MaxLength and ReadOnly act on the editor's own control.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        protected readonly Control dono;
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public RepositoryItem(Control dono_) { dono = dono_; }

        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }

        public event EventHandler Enter { add { dono.Enter += value; } remove { dono.Enter -= value; } }
        public event KeyEventHandler KeyUp { add { dono.KeyUp += value; } remove { dono.KeyUp -= value; } }

        public virtual int MaxLength
        {
            get { return dono is TextBoxBase ? ((TextBoxBase)dono).MaxLength : maxLength; }
            // Zero or less sets the text box limit to 32767 here, and other controls only store
            // the value, whereas in DevExpress 0 means no limit.
            set { maxLength = value; if (dono is TextBoxBase) ((TextBoxBase)dono).MaxLength = value <= 0 ? 32767 : value; }
        }
        private int maxLength;

        public bool ReadOnly
        {
            get { return dono is TextBoxBase ? ((TextBoxBase)dono).ReadOnly : !dono.Enabled; }
            // Here a read-only control that is not a text box is disabled, whereas a DevExpress
            // read-only editor stays enabled.
            set { if (dono is TextBoxBase) ((TextBoxBase)dono).ReadOnly = value; else dono.Enabled = !value; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public RepositoryItemTextEdit(Control dono_) : base(dono_) { }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        public RepositoryItemComboBox(ComboBox dono_) : base(dono_) { }
        public ComboBox.ObjectCollection Items { get { return ((ComboBox)dono).Items; } }
    }

    public class RepositoryItemLookUpEdit : RepositoryItem
    {
        private object dataSource;
        private readonly LookUpColumnInfoCollection columns = new LookUpColumnInfoCollection();
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();

        public RepositoryItemLookUpEdit(LookUpEdit dono_) : base(dono_) { }

        /// <summary>Setting the source fills the list with the codes of its rows.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; ((LookUpEdit)dono).CarregarItens(); }
        }

        public LookUpColumnInfoCollection Columns { get { return columns; } }
        public EditorButtonCollection Buttons { get { return buttons; } }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public string NullText { get; set; }
        public DefaultBoolean AllowNullInput { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public HeaderClickMode HeaderClickMode { get; set; }
        public HighlightStyle HighlightedItemStyle { get; set; }
        public PopupBorderStyles PopupBorderStyle { get; set; }
        public SearchMode SearchMode { get; set; }
        public TextEditStyles TextEditStyle { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowPopupShadow { get; set; }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>Validation provider: no rules are set through it, so every control is valid.</summary>
    public class DXValidationProvider : Component
    {
        /// <summary>
        /// Always true here with no invalid controls, whereas DevExpress checks each control
        /// against the rules set on it.
        /// </summary>
        public bool Validate() { return true; }

        public IList<Control> GetInvalidControls() { return new List<Control>(); }

        public void RemoveControlError(Control controlo) { }
    }
}

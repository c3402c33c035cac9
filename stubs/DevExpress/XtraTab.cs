// Stand-in for the DevExpress tabs, layout and vertical grid (see DevExpress.cs).
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage { }

    public class XtraTabControl : TabControl { }
}

namespace DevExpress.XtraLayout
{
    /// <summary>A layout item puts its label and control on one row of the layout.</summary>
    public class LayoutControlItem
    {
        public Control Control { get; set; }
        public string Text { get; set; }
        public string Name { get; set; }
    }

    public class LayoutControlGroup
    {
        private readonly List<LayoutControlItem> itens = new List<LayoutControlItem>();
        public string Name { get; set; }
        public string Text { get; set; }
        public bool TextVisible { get; set; }
        public List<LayoutControlItem> Items { get { return itens; } }
    }

    /// <summary>Lays out the items of its root group one under the other, label left, control right.</summary>
    public class LayoutControl : TableLayoutPanel
    {
        private LayoutControlGroup root;

        public LayoutControl()
        {
            ColumnCount = 2;
            ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AutoScroll = true;
        }

        public LayoutControlGroup Root
        {
            get { return root; }
            set { root = value; }
        }

        protected override void OnCreateControl()
        {
            if (root != null && Controls.Count == 0)
            {
                RowCount = root.Items.Count + 1;
                for (int i = 0; i < root.Items.Count; i++)
                {
                    LayoutControlItem item = root.Items[i];
                    Controls.Add(new Label { Text = item.Text, AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                    item.Control.Dock = DockStyle.Fill;
                    Controls.Add(item.Control, 1, i);
                }
            }
            base.OnCreateControl();
        }
    }
}

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>Shows the public properties of the selected object, one per row.</summary>
    public class PropertyGridControl : PropertyGrid
    {
        public PropertyGridControl()
        {
            ToolbarVisible = false;
            HelpVisible = false;
            PropertySort = PropertySort.NoSort;
        }
    }
}

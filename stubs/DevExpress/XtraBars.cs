// Stand-in for the DevExpress bars and ribbon (see DevExpress.cs): the ribbon is a ToolStrip,
// each button a ToolStripButton whose click raises ItemClick.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Carries no Item or Link here, unlike DevExpress, whose handlers can read the clicked item
    /// from these arguments.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItem
    {
        internal readonly ToolStripButton botao = new ToolStripButton();

        public BarItem()
        {
            botao.Click += delegate { PerformClick(); };
            botao.TextImageRelation = TextImageRelation.ImageAboveText;
        }

        public event ItemClickEventHandler ItemClick;

        public string Caption { get { return botao.Text; } set { botao.Text = value; } }
        public string Name { get { return botao.Name; } set { botao.Name = value; } }
        public Image LargeGlyph { get { return botao.Image; } set { botao.Image = value; } }

        /// <summary>A disabled item raises no click.</summary>
        public bool Enabled { get { return botao.Enabled; } set { botao.Enabled = value; } }

        public void PerformClick()
        {
            if (Enabled && ItemClick != null)
                ItemClick(this, new ItemClickEventArgs());
        }
    }

    public class BarBaseButtonItem : BarItem { }

    public class BarButtonItem : BarBaseButtonItem { }
}

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroup
    {
        internal readonly List<BarItem> itens = new List<BarItem>();
        public string Name { get; set; }
        public string Text { get; set; }
        public RibbonPageGroupItemLinkCollection ItemLinks { get { return new RibbonPageGroupItemLinkCollection(this); } }
    }

    public class RibbonPageGroupItemLinkCollection
    {
        private readonly RibbonPageGroup grupo;
        internal RibbonPageGroupItemLinkCollection(RibbonPageGroup grupo_) { grupo = grupo_; }
        public void Add(BarItem item) { grupo.itens.Add(item); }
    }

    public class RibbonPage
    {
        internal readonly List<RibbonPageGroup> grupos = new List<RibbonPageGroup>();
        public string Name { get; set; }
        public string Text { get; set; }
        public List<RibbonPageGroup> Groups { get { return grupos; } }
    }

    /// <summary>Shows the groups of its pages in order on one tool strip, with a separator between groups.</summary>
    public class RibbonControl : ToolStrip
    {
        private readonly List<RibbonPage> paginas = new List<RibbonPage>();

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            GripStyle = ToolStripGripStyle.Hidden;
            ImageScalingSize = new Size(32, 32);
        }

        public List<RibbonPage> Pages { get { return paginas; } }

        protected override void OnCreateControl()
        {
            // Built once, when the control is created, with all pages on one strip, so later
            // additions do not appear here. DevExpress shows each page as a tab and keeps it
            // updated.
            Items.Clear();
            foreach (RibbonPage pagina in paginas)
                foreach (RibbonPageGroup grupo in pagina.grupos)
                {
                    if (Items.Count > 0) Items.Add(new ToolStripSeparator());
                    foreach (BarItem item in grupo.itens) Items.Add(item.botao);
                }
            base.OnCreateControl();
        }
    }
}

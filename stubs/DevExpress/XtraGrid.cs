// Stand-in for the DevExpress grid (see DevExpress.cs): a GridControl holds a DataGridView and its
// GridView moves the focused row of that grid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// A grid: its main view shows the rows of the DataSource; a level node adds a detail grid
    /// under it that shows the list named by RelationName of the focused main row.
    /// </summary>
    public class GridControl : UserControl
    {
        internal readonly DataGridView principal = NovaGrelha();
        internal DataGridView detalhe;
        private BaseView mainView;
        private readonly GridLevelTree levelTree;

        public GridControl()
        {
            levelTree = new GridLevelTree(this);
            principal.Dock = DockStyle.Fill;
            Controls.Add(principal);
            principal.CurrentCellChanged += delegate { MostrarDetalhe(); };
            principal.DataBindingComplete += delegate { MostrarDetalhe(); };
        }

        internal static DataGridView NovaGrelha()
        {
            return new DataGridView
            {
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };
        }

        public object DataSource
        {
            get { return principal.DataSource; }
            set { principal.DataSource = value; }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set { mainView = value; if (value != null) value.Ligar(this, principal); }
        }

        public GridLevelTree LevelTree { get { return levelTree; } }

        internal void AdicionarNivel(GridLevelNode nivel)
        {
            if (detalhe == null)
            {
                detalhe = NovaGrelha();
                detalhe.Dock = DockStyle.Bottom;
                detalhe.Height = Math.Max(80, Height * 2 / 5);
                Controls.Add(detalhe);
            }
            if (nivel.LevelTemplate != null) nivel.LevelTemplate.Ligar(this, detalhe);
        }

        private void MostrarDetalhe()
        {
            if (detalhe == null || levelTree.Nodes.Count == 0) return;
            object linha = null;
            if (principal.DataSource != null && principal.BindingContext != null)
            {
                BindingManagerBase gestor = principal.BindingContext[principal.DataSource, principal.DataMember];
                linha = gestor.Position < 0 ? null : gestor.Current;
            }
            // Only the first level node's RelationName is read, and its list goes to one detail
            // grid docked at the bottom. DevExpress instead shows detail views inside expanded
            // master rows and supports more than one level.
            PropertyDescriptor relacao = linha == null ? null : TypeDescriptor.GetProperties(linha)[levelTree.Nodes[0].RelationName];
            detalhe.DataSource = relacao == null ? null : relacao.GetValue(linha);
        }
    }

    public class GridLevelNode
    {
        public BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
    }

    public class GridLevelTree
    {
        private readonly GridLevelNodeCollection nodes;
        internal GridLevelTree(GridControl grelha_) { nodes = new GridLevelNodeCollection(grelha_); }
        public GridLevelNodeCollection Nodes { get { return nodes; } }
    }

    public class GridLevelNodeCollection : List<GridLevelNode>
    {
        private readonly GridControl grelha;
        internal GridLevelNodeCollection(GridControl grelha_) { grelha = grelha_; }
        public new void AddRange(IEnumerable<GridLevelNode> nos) { foreach (GridLevelNode no in nos) { Add(no); grelha.AdicionarNivel(no); } }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// Has no members here, unlike the DevExpress column with its caption, field name and
    /// visibility.
    /// </summary>
    public class GridColumn { }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// These args carry no row handles. In DevExpress they give PrevFocusedRowHandle and
    /// FocusedRowHandle.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>The view of a grid: rows are the grid's rows, in the order shown.</summary>
    public class BaseView : Component
    {
        private DataGridView grid;
        private int anterior = -1;

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        internal void Ligar(GridControl dono, DataGridView grelha)
        {
            if (grid != null) grid.CurrentCellChanged -= MudouCelula;
            grid = grelha;
            grid.CurrentCellChanged += MudouCelula;
        }

        private void MudouCelula(object sender, EventArgs e)
        {
            int actual = FocusedRowHandle;
            if (actual == anterior) return;
            anterior = actual;
            if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs());
        }

        public int RowCount { get { return grid == null ? 0 : grid.Rows.Count; } }

        public int FocusedRowHandle
        {
            get { return grid == null || grid.CurrentCell == null ? -1 : grid.CurrentCell.RowIndex; }
            set
            {
                if (grid == null || grid.Rows.Count == 0 || grid.Columns.Count == 0) return;
                int linha = Math.Max(0, Math.Min(value, grid.Rows.Count - 1));
                int coluna = grid.CurrentCell == null ? PrimeiraColunaVisivel() : grid.CurrentCell.ColumnIndex;
                if (coluna < 0) return;
                grid.CurrentCell = grid.Rows[linha].Cells[coluna];
            }
        }

        private int PrimeiraColunaVisivel()
        {
            foreach (DataGridViewColumn coluna in grid.Columns)
                if (coluna.Visible) return coluna.Index;
            return -1;
        }

        public int TopRowIndex
        {
            get { return grid == null ? 0 : Math.Max(0, grid.FirstDisplayedScrollingRowIndex); }
            set { if (grid != null && value >= 0 && value < grid.Rows.Count) grid.FirstDisplayedScrollingRowIndex = value; }
        }

        private int LinhasPorPagina { get { return grid == null ? 1 : Math.Max(1, grid.DisplayedRowCount(false)); } }

        public void MoveFirst() { FocusedRowHandle = 0; }
        public void MoveLast() { FocusedRowHandle = RowCount - 1; }
        public void MoveNext() { FocusedRowHandle = FocusedRowHandle + 1; }
        public void MovePrev() { FocusedRowHandle = Math.Max(0, FocusedRowHandle - 1); }
        public void MoveNextPage() { FocusedRowHandle = FocusedRowHandle + LinhasPorPagina; }
        public void MovePrevPage() { FocusedRowHandle = Math.Max(0, FocusedRowHandle - LinhasPorPagina); }

        /// <summary>
        /// Only repaints the DataGridView, whereas DevExpress's RefreshData reloads the rows from
        /// the data source.
        /// </summary>
        public void RefreshData() { if (grid != null) grid.Refresh(); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : BaseView
    {
    }
}

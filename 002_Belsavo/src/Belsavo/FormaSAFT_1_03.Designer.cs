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
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.LF = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.DialogoAbrirSAFT = new System.Windows.Forms.OpenFileDialog();
            this.DialogoGravarSAFT = new System.Windows.Forms.SaveFileDialog();
            this.BindingHeaderBase = new System.Windows.Forms.BindingSource(this.components);
            this.pOCBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.clienteBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.fornecedorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.produtoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tiposDeTaxasBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.facturasBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DocTotalsbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.generalLedgerEntriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.diáriosBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.transacçõesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabuladores = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage6 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage7 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage8 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage9 = new DevExpress.XtraTab.XtraTabPage();
            this.Header = new DevExpress.XtraEditors.GroupControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl7 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl8 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl9 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl10 = new DevExpress.XtraEditors.GroupControl();
            this.header1 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.header2 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.PGridClienteSede = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.PGridClienteArmazem = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.PGridFornSede = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.PGridFornArmazem = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.grelha = new DevExpress.XtraGrid.GridControl();
            this.grelhaView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.GridClientes = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView5 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl3 = new DevExpress.XtraGrid.GridControl();
            this.gridView7 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl4 = new DevExpress.XtraGrid.GridControl();
            this.gridView9 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl5 = new DevExpress.XtraGrid.GridControl();
            this.gridView13 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl6 = new DevExpress.XtraGrid.GridControl();
            this.gridView16 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView10 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView12 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.TxtValorLiquido = new DevExpress.XtraEditors.TextEdit();
            this.TxtValorIva = new DevExpress.XtraEditors.TextEdit();
            this.txtValorTotal = new DevExpress.XtraEditors.TextEdit();
            this.textEdit6 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit7 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit8 = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.label1 = new System.Windows.Forms.Label();
            this.txtqtdContas = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtqtdArtigos = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtqtdDocumentosVenda = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtdebDocumentosVenda = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtcredDocumentosVenda = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.BindingHeaderBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pOCBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clienteBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fornecedorBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.produtoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tiposDeTaxasBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.facturasBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DocTotalsbindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.generalLedgerEntriesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.diáriosBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transacçõesBindingSource)).BeginInit();
            this.tabuladores.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.Name = "ribbon";
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbon.Size = new System.Drawing.Size(1024, 60);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Abrir SAF-T";
            this.barButtonItem1.LargeGlyph = global::SaftManager.Properties.Resources.Documentos;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "Gravar SAF-T";
            this.barButtonItem2.LargeGlyph = global::SaftManager.Properties.Resources.saftReader;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "SAF-T";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem1);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem2);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Ficheiro";
            // 
            // DialogoAbrirSAFT
            // 
            this.DialogoAbrirSAFT.Filter = "SAF-T (PT) (*.xml)|*.xml|Todos os ficheiros (*.*)|*.*";
            this.DialogoAbrirSAFT.Title = "Abrir ficheiro SAF-T";
            // 
            // DialogoGravarSAFT
            // 
            this.DialogoGravarSAFT.DefaultExt = "xml";
            this.DialogoGravarSAFT.Filter = "SAF-T (PT) (*.xml)|*.xml";
            this.DialogoGravarSAFT.Title = "Gravar ficheiro SAF-T";
            // 
            // BindingHeaderBase
            // 
            this.BindingHeaderBase.DataSource = typeof(SAFT_PT.v1_03.Header);
            // 
            // pOCBindingSource
            // 
            this.pOCBindingSource.DataSource = typeof(SAFT_PT.v1_03.POC);
            // 
            // clienteBindingSource
            // 
            this.clienteBindingSource.DataSource = typeof(SAFT_PT.v1_03.Cliente);
            // 
            // fornecedorBindingSource
            // 
            this.fornecedorBindingSource.DataSource = typeof(SAFT_PT.v1_03.Fornecedor);
            // 
            // produtoBindingSource
            // 
            this.produtoBindingSource.DataSource = typeof(SAFT_PT.v1_03.Produto);
            // 
            // tiposDeTaxasBindingSource
            // 
            this.tiposDeTaxasBindingSource.DataSource = typeof(SAFT_PT.v1_03.TiposDeTaxas);
            // 
            // facturasBindingSource
            // 
            this.facturasBindingSource.DataSource = typeof(SAFT_PT.v1_03.InvoiceFAC);
            // 
            // DocTotalsbindingSource
            // 
            this.DocTotalsbindingSource.DataSource = typeof(SAFT_PT.v1_03.DocumentTotalsFAC);
            // 
            // generalLedgerEntriesBindingSource
            // 
            this.generalLedgerEntriesBindingSource.DataSource = typeof(SAFT_PT.v1_03.GeneralLedgerEntries);
            // 
            // diáriosBindingSource
            // 
            this.diáriosBindingSource.DataSource = typeof(SAFT_PT.v1_03.Journal);
            // 
            // transacçõesBindingSource
            // 
            this.transacçõesBindingSource.DataSource = typeof(SAFT_PT.v1_03.Transaction);
            this.facturasBindingSource.CurrentChanged += new System.EventHandler(this.facturasBindingSource_CurrentChanged);
            this.diáriosBindingSource.CurrentChanged += new System.EventHandler(this.diáriosBindingSource_CurrentChanged);
            this.clienteBindingSource.CurrentChanged += new System.EventHandler(this.clienteBindingSource_CurrentChanged);
            this.fornecedorBindingSource.CurrentChanged += new System.EventHandler(this.fornecedorBindingSource_CurrentChanged);
            // 
            // tabuladores
            // 
            this.tabuladores.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabuladores.Location = new System.Drawing.Point(0, 60);
            this.tabuladores.Name = "tabuladores";
            this.tabuladores.Size = new System.Drawing.Size(1024, 640);
            this.tabuladores.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.xtraTabPage5,
            this.xtraTabPage6,
            this.xtraTabPage7,
            this.xtraTabPage8,
            this.xtraTabPage9});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.Header);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Text = "Cabeçalho";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.groupControl1);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Text = "Plano de Contas";
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.tableLayoutPanel1);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Text = "Clientes";
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Controls.Add(this.tableLayoutPanel3);
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Text = "Fornecedores";
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Controls.Add(this.groupControl4);
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Text = "Produtos";
            // 
            // xtraTabPage6
            // 
            this.xtraTabPage6.Controls.Add(this.groupControl5);
            this.xtraTabPage6.Name = "xtraTabPage6";
            this.xtraTabPage6.Text = "Tabela de Taxas";
            // 
            // xtraTabPage7
            // 
            this.xtraTabPage7.Controls.Add(this.tableLayoutPanel5);
            this.xtraTabPage7.Name = "xtraTabPage7";
            this.xtraTabPage7.Text = "Documentos de Venda";
            // 
            // xtraTabPage8
            // 
            this.xtraTabPage8.Controls.Add(this.tableLayoutPanel7);
            this.xtraTabPage8.Name = "xtraTabPage8";
            this.xtraTabPage8.Text = "Movimentos";
            // 
            // xtraTabPage9
            // 
            this.xtraTabPage9.Controls.Add(this.txtcredDocumentosVenda);
            this.xtraTabPage9.Controls.Add(this.label7);
            this.xtraTabPage9.Controls.Add(this.txtdebDocumentosVenda);
            this.xtraTabPage9.Controls.Add(this.label6);
            this.xtraTabPage9.Controls.Add(this.txtqtdDocumentosVenda);
            this.xtraTabPage9.Controls.Add(this.label4);
            this.xtraTabPage9.Controls.Add(this.txtqtdArtigos);
            this.xtraTabPage9.Controls.Add(this.label2);
            this.xtraTabPage9.Controls.Add(this.txtqtdContas);
            this.xtraTabPage9.Controls.Add(this.label1);
            this.xtraTabPage9.Name = "xtraTabPage9";
            this.xtraTabPage9.Text = "Resumo";
            // 
            // Header
            // 
            this.Header.Controls.Add(this.header2);
            this.Header.Controls.Add(this.header1);
            this.Header.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Header.Name = "Header";
            this.Header.Text = "Cabeçalho";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.grelha);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Text = "Contas";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.GridClientes);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Text = "Clientes";
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.gridControl1);
            this.groupControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Text = "Fornecedores";
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.gridControl2);
            this.groupControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Text = "Produtos";
            // 
            // groupControl5
            // 
            this.groupControl5.Controls.Add(this.gridControl3);
            this.groupControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl5.Name = "groupControl5";
            this.groupControl5.Text = "Taxas";
            // 
            // groupControl6
            // 
            this.groupControl6.Controls.Add(this.gridControl4);
            this.groupControl6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl6.Name = "groupControl6";
            this.groupControl6.Text = "Documentos e linhas";
            // 
            // groupControl7
            // 
            this.groupControl7.Controls.Add(this.layoutControl1);
            this.groupControl7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl7.Name = "groupControl7";
            this.groupControl7.Text = "Totais do documento";
            // 
            // groupControl8
            // 
            this.groupControl8.Controls.Add(this.gridControl5);
            this.groupControl8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl8.Name = "groupControl8";
            this.groupControl8.Text = "Movimentos e linhas";
            // 
            // groupControl9
            // 
            this.groupControl9.Controls.Add(this.gridControl6);
            this.groupControl9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl9.Name = "groupControl9";
            this.groupControl9.Text = "Diários";
            // 
            // groupControl10
            // 
            this.groupControl10.Controls.Add(this.layoutControl2);
            this.groupControl10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl10.Name = "groupControl10";
            this.groupControl10.Text = "Totais";
            // 
            // header1
            // 
            this.header1.Dock = System.Windows.Forms.DockStyle.Left;
            this.header1.Name = "header1";
            this.header1.Size = new System.Drawing.Size(500, 560);
            // 
            // header2
            // 
            this.header2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.header2.Name = "header2";
            // 
            // PGridClienteSede
            // 
            this.PGridClienteSede.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PGridClienteSede.Name = "PGridClienteSede";
            // 
            // PGridClienteArmazem
            // 
            this.PGridClienteArmazem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PGridClienteArmazem.Name = "PGridClienteArmazem";
            // 
            // PGridFornSede
            // 
            this.PGridFornSede.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PGridFornSede.Name = "PGridFornSede";
            // 
            // PGridFornArmazem
            // 
            this.PGridFornArmazem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PGridFornArmazem.Name = "PGridFornArmazem";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupControl2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.PGridClienteSede, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.PGridClienteArmazem, 1, 0);
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.groupControl3, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.PGridFornSede, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.PGridFornArmazem, 1, 0);
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.groupControl6, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.groupControl7, 0, 1);
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel7.Controls.Add(this.groupControl9, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.tableLayoutPanel8, 1, 0);
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 1;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.Controls.Add(this.groupControl8, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.groupControl10, 0, 1);
            this.tableLayoutPanel8.RowCount = 2;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // grelha
            // 
            this.grelha.DataSource = this.pOCBindingSource;
            this.grelha.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grelha.MainView = this.grelhaView;
            this.grelha.Name = "grelha";
            // 
            // GridClientes
            // 
            this.GridClientes.DataSource = this.clienteBindingSource;
            this.GridClientes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridClientes.MainView = this.gridView1;
            this.GridClientes.Name = "GridClientes";
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.fornecedorBindingSource;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.MainView = this.gridView3;
            this.gridControl1.Name = "gridControl1";
            // 
            // gridControl2
            // 
            this.gridControl2.DataSource = this.produtoBindingSource;
            this.gridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl2.MainView = this.gridView5;
            this.gridControl2.Name = "gridControl2";
            // 
            // gridControl3
            // 
            this.gridControl3.DataSource = this.tiposDeTaxasBindingSource;
            this.gridControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl3.MainView = this.gridView7;
            this.gridControl3.Name = "gridControl3";
            // 
            // gridControl4
            // 
            this.gridControl4.DataSource = this.facturasBindingSource;
            this.gridControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.gridView10;
            gridLevelNode1.RelationName = "Linhas";
            this.gridControl4.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControl4.MainView = this.gridView9;
            this.gridControl4.Name = "gridControl4";
            // 
            // gridControl5
            // 
            this.gridControl5.DataSource = this.transacçõesBindingSource;
            this.gridControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode2.LevelTemplate = this.gridView12;
            gridLevelNode2.RelationName = "Linhas";
            this.gridControl5.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
            this.gridControl5.MainView = this.gridView13;
            this.gridControl5.Name = "gridControl5";
            // 
            // gridControl6
            // 
            this.gridControl6.DataSource = this.diáriosBindingSource;
            this.gridControl6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl6.MainView = this.gridView16;
            this.gridControl6.Name = "gridControl6";
            // 
            // TxtValorLiquido
            // 
            this.TxtValorLiquido.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.DocTotalsbindingSource, "Total", true));
            this.TxtValorLiquido.Name = "TxtValorLiquido";
            this.TxtValorLiquido.Properties.ReadOnly = true;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.TxtValorLiquido;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Text = "Valor líquido:";
            // 
            // TxtValorIva
            // 
            this.TxtValorIva.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.DocTotalsbindingSource, "IVA", true));
            this.TxtValorIva.Name = "TxtValorIva";
            this.TxtValorIva.Properties.ReadOnly = true;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.TxtValorIva;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Text = "IVA:";
            // 
            // txtValorTotal
            // 
            this.txtValorTotal.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.DocTotalsbindingSource, "TotalAPagar", true));
            this.txtValorTotal.Name = "txtValorTotal";
            this.txtValorTotal.Properties.ReadOnly = true;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.txtValorTotal;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Text = "Total:";
            // 
            // textEdit6
            // 
            this.textEdit6.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.generalLedgerEntriesBindingSource, "NumeroDeEntradas", true));
            this.textEdit6.Name = "textEdit6";
            this.textEdit6.Properties.ReadOnly = true;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.textEdit6;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Text = "Número de movimentos:";
            // 
            // textEdit7
            // 
            this.textEdit7.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.generalLedgerEntriesBindingSource, "DébitoTotal", true));
            this.textEdit7.Name = "textEdit7";
            this.textEdit7.Properties.ReadOnly = true;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.textEdit7;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Text = "Total a débito:";
            // 
            // textEdit8
            // 
            this.textEdit8.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.generalLedgerEntriesBindingSource, "CréditoTotal", true));
            this.textEdit8.Name = "textEdit8";
            this.textEdit8.Properties.ReadOnly = true;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.textEdit8;
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Text = "Total a crédito:";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.LayoutControlItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControl2
            // 
            this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.layoutControlGroup2;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.LayoutControlItem[] {
            this.layoutControlItem6,
            this.layoutControlItem8,
            this.layoutControlItem11});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.TextVisible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 40);
            this.label1.Name = "label1";
            this.label1.Text = "Contas:";
            // 
            // txtqtdContas
            // 
            this.txtqtdContas.AutoSize = true;
            this.txtqtdContas.Location = new System.Drawing.Point(220, 40);
            this.txtqtdContas.Name = "txtqtdContas";
            this.txtqtdContas.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(40, 70);
            this.label2.Name = "label2";
            this.label2.Text = "Artigos:";
            // 
            // txtqtdArtigos
            // 
            this.txtqtdArtigos.AutoSize = true;
            this.txtqtdArtigos.Location = new System.Drawing.Point(220, 70);
            this.txtqtdArtigos.Name = "txtqtdArtigos";
            this.txtqtdArtigos.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(40, 100);
            this.label4.Name = "label4";
            this.label4.Text = "Documentos de venda:";
            // 
            // txtqtdDocumentosVenda
            // 
            this.txtqtdDocumentosVenda.AutoSize = true;
            this.txtqtdDocumentosVenda.Location = new System.Drawing.Point(220, 100);
            this.txtqtdDocumentosVenda.Name = "txtqtdDocumentosVenda";
            this.txtqtdDocumentosVenda.Text = "0";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(40, 130);
            this.label6.Name = "label6";
            this.label6.Text = "Total a débito:";
            // 
            // txtdebDocumentosVenda
            // 
            this.txtdebDocumentosVenda.AutoSize = true;
            this.txtdebDocumentosVenda.Location = new System.Drawing.Point(220, 130);
            this.txtdebDocumentosVenda.Name = "txtdebDocumentosVenda";
            this.txtdebDocumentosVenda.Text = "0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(40, 160);
            this.label7.Name = "label7";
            this.label7.Text = "Total a crédito:";
            // 
            // txtcredDocumentosVenda
            // 
            this.txtcredDocumentosVenda.AutoSize = true;
            this.txtcredDocumentosVenda.Location = new System.Drawing.Point(220, 160);
            this.txtcredDocumentosVenda.Name = "txtcredDocumentosVenda";
            this.txtcredDocumentosVenda.Text = "0";
            // 
            // FormaSAFT_1_03
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.tabuladores);
            this.Controls.Add(this.ribbon);
            this.Icon = global::SaftManager.Properties.Resources.XML;
            this.Name = "FormaSAFT_1_03";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SAF-T (PT)";
            this.Load += new System.EventHandler(this.FormaSAFT_1_03_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BindingHeaderBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pOCBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clienteBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fornecedorBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.produtoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tiposDeTaxasBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.facturasBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DocTotalsbindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.generalLedgerEntriesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.diáriosBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transacçõesBindingSource)).EndInit();
            this.tabuladores.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

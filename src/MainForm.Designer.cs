namespace SqlTools
{
	public partial class MainForm
	{
		/// <summary>
		/// Creates the main window's controls. The Warehouse and compare pages, their text boxes
		/// and the print document are created by the code at run time, not here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.changeSystemDSNToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.runScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.saveLoadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loadQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveResultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.resultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyInClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyAllInNotepadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyAllOnTemporaryResultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.showBlobFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.transactionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.beginTransactionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.commitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rollbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.findDatabaseObjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.findInQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.findInResultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.searchInQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.ptintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pageSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tunningToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.addODBCDSNToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editODBCDSNToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editScenarioExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editingExtetionODBCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutOnSqlToolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.btViewFindNode = new System.Windows.Forms.ToolStripButton();
			this.btFinfInQuery = new System.Windows.Forms.ToolStripButton();
			this.btFindInResult = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbSelect = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton14 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton15 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.tscbThat = new System.Windows.Forms.ToolStripComboBox();
			this.tsbtWithThan = new System.Windows.Forms.ToolStripButton();
			this.tscbWithThan = new System.Windows.Forms.ToolStripComboBox();
			this.tsbtCompare = new System.Windows.Forms.ToolStripButton();
			this.tsbOptionCompare = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.tstbMaxCountRecord = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbTestConnect = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.btToEMail = new System.Windows.Forms.ToolStripButton();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.tablesView = new System.Windows.Forms.TreeView();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpQuery = new System.Windows.Forms.TabPage();
			this.tbQuery = new System.Windows.Forms.TextBox();
			this.tpResult = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.listboxResult = new System.Windows.Forms.ListBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.tbHeader = new System.Windows.Forms.TextBox();
			this.tpScheduler = new System.Windows.Forms.TabPage();
			this.listView1 = new System.Windows.Forms.ListView();
			this.contextMenu2 = new System.Windows.Forms.ContextMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.stbMain = new System.Windows.Forms.StatusBar();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.fontEventsEventBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.menuStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tpQuery.SuspendLayout();
			this.tpResult.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tpScheduler.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fontEventsEventBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.connectToolStripMenuItem,
			this.saveLoadToolStripMenuItem,
			this.resultToolStripMenuItem,
			this.transactionsToolStripMenuItem,
			this.toolStripMenuItem4,
			this.toolStripMenuItem5,
			this.ptintToolStripMenuItem,
			this.tunningToolStripMenuItem,
			this.helpToolStripMenuItem});
			this.menuStrip1.Name = "menuStrip1";
			// 
			// connectToolStripMenuItem
			// 
			this.connectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.changeSystemDSNToolStripMenuItem,
			this.runScriptToolStripMenuItem,
			this.refreshToolStripMenuItem,
			this.toolStripMenuItem7,
			this.toolStripMenuItem6});
			this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
			this.connectToolStripMenuItem.Text = "&Connect";
			this.changeSystemDSNToolStripMenuItem.Name = "changeSystemDSNToolStripMenuItem";
			this.changeSystemDSNToolStripMenuItem.Text = "Connect to DSN...";
			this.changeSystemDSNToolStripMenuItem.Click += new System.EventHandler(this.changeSystemDSNToolStripMenuItem_Click);
			this.runScriptToolStripMenuItem.Name = "runScriptToolStripMenuItem";
			this.runScriptToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+E";
			this.runScriptToolStripMenuItem.Text = "Run / stop query";
			this.runScriptToolStripMenuItem.Click += new System.EventHandler(this.runScriptToolStripMenuItem_Click);
			this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
			this.refreshToolStripMenuItem.Text = "Refresh DSN";
			this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Text = "Close DSN";
			this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Text = "View branch";
			this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);
			// 
			// saveLoadToolStripMenuItem
			// 
			this.saveLoadToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.saveQueryToolStripMenuItem,
			this.loadQueryToolStripMenuItem,
			this.saveResultToolStripMenuItem});
			this.saveLoadToolStripMenuItem.Name = "saveLoadToolStripMenuItem";
			this.saveLoadToolStripMenuItem.Text = "&Save/Load";
			this.saveQueryToolStripMenuItem.Name = "saveQueryToolStripMenuItem";
			this.saveQueryToolStripMenuItem.Text = "Save query...";
			this.saveQueryToolStripMenuItem.Click += new System.EventHandler(this.btsaveQuery);
			this.loadQueryToolStripMenuItem.Name = "loadQueryToolStripMenuItem";
			this.loadQueryToolStripMenuItem.Text = "Load query...";
			this.loadQueryToolStripMenuItem.Click += new System.EventHandler(this.btLoadQuery);
			this.saveResultToolStripMenuItem.Name = "saveResultToolStripMenuItem";
			this.saveResultToolStripMenuItem.Text = "Save result...";
			this.saveResultToolStripMenuItem.Click += new System.EventHandler(this.btsaveResult);
			// 
			// resultToolStripMenuItem
			// 
			this.resultToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.copyInClipboardToolStripMenuItem,
			this.copyAllInNotepadToolStripMenuItem,
			this.copyAllOnTemporaryResultToolStripMenuItem,
			this.toolStripSeparator15,
			this.showBlobFieldToolStripMenuItem});
			this.resultToolStripMenuItem.Name = "resultToolStripMenuItem";
			this.resultToolStripMenuItem.Text = "&Result";
			this.copyInClipboardToolStripMenuItem.Name = "copyInClipboardToolStripMenuItem";
			this.copyInClipboardToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+C";
			this.copyInClipboardToolStripMenuItem.Text = "Copy selected lines";
			this.copyInClipboardToolStripMenuItem.Click += new System.EventHandler(this.menuItem1_Click);
			this.copyAllInNotepadToolStripMenuItem.Name = "copyAllInNotepadToolStripMenuItem";
			this.copyAllInNotepadToolStripMenuItem.Text = "Open all in viewer";
			this.copyAllInNotepadToolStripMenuItem.Click += new System.EventHandler(this.menuItem8_Click);
			this.copyAllOnTemporaryResultToolStripMenuItem.Name = "copyAllOnTemporaryResultToolStripMenuItem";
			this.copyAllOnTemporaryResultToolStripMenuItem.Text = "Copy all to Warehouse";
			this.copyAllOnTemporaryResultToolStripMenuItem.Click += new System.EventHandler(this.menuItem9_Click);
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.showBlobFieldToolStripMenuItem.CheckOnClick = true;
			this.showBlobFieldToolStripMenuItem.Name = "showBlobFieldToolStripMenuItem";
			this.showBlobFieldToolStripMenuItem.Text = "Show blob fields";
			// 
			// transactionsToolStripMenuItem
			// 
			this.transactionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.beginTransactionToolStripMenuItem,
			this.commitToolStripMenuItem,
			this.rollbackToolStripMenuItem});
			this.transactionsToolStripMenuItem.Name = "transactionsToolStripMenuItem";
			this.transactionsToolStripMenuItem.Text = "&Transactions";
			this.beginTransactionToolStripMenuItem.Name = "beginTransactionToolStripMenuItem";
			this.beginTransactionToolStripMenuItem.Text = "Begin transaction";
			this.beginTransactionToolStripMenuItem.Click += new System.EventHandler(this.beginTransactionToolStripMenuItem_Click);
			this.commitToolStripMenuItem.Enabled = false;
			this.commitToolStripMenuItem.Name = "commitToolStripMenuItem";
			this.commitToolStripMenuItem.Text = "Commit";
			this.commitToolStripMenuItem.Click += new System.EventHandler(this.commitToolStripMenuItem_Click);
			this.rollbackToolStripMenuItem.Enabled = false;
			this.rollbackToolStripMenuItem.Name = "rollbackToolStripMenuItem";
			this.rollbackToolStripMenuItem.Text = "Rollback";
			this.rollbackToolStripMenuItem.Click += new System.EventHandler(this.rollbackToolStripMenuItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.findDatabaseObjectToolStripMenuItem,
			this.findInQueryToolStripMenuItem,
			this.findInResultToolStripMenuItem,
			this.searchInQueryToolStripMenuItem});
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Text = "F&ind";
			this.findDatabaseObjectToolStripMenuItem.Name = "findDatabaseObjectToolStripMenuItem";
			this.findDatabaseObjectToolStripMenuItem.Text = "Find database object...";
			this.findDatabaseObjectToolStripMenuItem.Click += new System.EventHandler(this.btViewFindNode_Click);
			this.findInQueryToolStripMenuItem.Name = "findInQueryToolStripMenuItem";
			this.findInQueryToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+F";
			this.findInQueryToolStripMenuItem.Text = "Find in query...";
			this.findInQueryToolStripMenuItem.Click += new System.EventHandler(this.findInQueryToolStripMenuItem_Click);
			this.findInResultToolStripMenuItem.Name = "findInResultToolStripMenuItem";
			this.findInResultToolStripMenuItem.Text = "Find in result...";
			this.findInResultToolStripMenuItem.Click += new System.EventHandler(this.btFindInResult_Click);
			this.searchInQueryToolStripMenuItem.Name = "searchInQueryToolStripMenuItem";
			this.searchInQueryToolStripMenuItem.Text = "Search and replace in query...";
			this.searchInQueryToolStripMenuItem.Click += new System.EventHandler(this.searchInQueryToolStripMenuItem_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Text = "&Export";
			this.toolStripMenuItem5.Click += new System.EventHandler(this.exportToolStripMenuItem1_Click);
			// 
			// ptintToolStripMenuItem
			// 
			this.ptintToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripComboBox1,
			this.toolStripSeparator9,
			this.printToolStripMenuItem,
			this.printPreviewToolStripMenuItem,
			this.pageSetupToolStripMenuItem});
			this.ptintToolStripMenuItem.Name = "ptintToolStripMenuItem";
			this.ptintToolStripMenuItem.Text = "&Print";
			this.toolStripComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripComboBox1.Items.AddRange(new object[] {
			"Query",
			"Result",
			"Warehouse",
			"Compare"});
			this.toolStripComboBox1.Name = "toolStripComboBox1";
			this.toolStripComboBox1.SelectedIndex = 0;
			this.toolStripComboBox1.ToolTipText = "What to print";
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.printToolStripMenuItem.Text = "Print...";
			this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
			this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
			this.printPreviewToolStripMenuItem.Text = "Print preview...";
			this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
			this.pageSetupToolStripMenuItem.Name = "pageSetupToolStripMenuItem";
			this.pageSetupToolStripMenuItem.Text = "Page setup...";
			this.pageSetupToolStripMenuItem.Click += new System.EventHandler(this.pageSetupToolStripMenuItem_Click);
			// 
			// tunningToolStripMenuItem
			// 
			this.tunningToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.optionsToolStripMenuItem,
			this.toolStripSeparator12,
			this.addODBCDSNToolStripMenuItem,
			this.editODBCDSNToolStripMenuItem,
			this.editScenarioExportToolStripMenuItem,
			this.editingExtetionODBCToolStripMenuItem});
			this.tunningToolStripMenuItem.Name = "tunningToolStripMenuItem";
			this.tunningToolStripMenuItem.Text = "T&uning";
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			this.optionsToolStripMenuItem.Text = "Options...";
			this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.addODBCDSNToolStripMenuItem.Name = "addODBCDSNToolStripMenuItem";
			this.addODBCDSNToolStripMenuItem.Text = "Add system DSN...";
			this.addODBCDSNToolStripMenuItem.Click += new System.EventHandler(this.addODBCDSNToolStripMenuItem_Click);
			this.editODBCDSNToolStripMenuItem.Name = "editODBCDSNToolStripMenuItem";
			this.editODBCDSNToolStripMenuItem.Text = "Edit system DSN...";
			this.editODBCDSNToolStripMenuItem.Click += new System.EventHandler(this.addODBCDSNToolStripMenuItem_Click);
			this.editScenarioExportToolStripMenuItem.Name = "editScenarioExportToolStripMenuItem";
			this.editScenarioExportToolStripMenuItem.Text = "Edit export scenario...";
			this.editScenarioExportToolStripMenuItem.Click += new System.EventHandler(this.editScenarioExportToolStripMenuItem_Click);
			this.editingExtetionODBCToolStripMenuItem.Name = "editingExtetionODBCToolStripMenuItem";
			this.editingExtetionODBCToolStripMenuItem.Text = "Edit ODBC tuning file...";
			this.editingExtetionODBCToolStripMenuItem.Click += new System.EventHandler(this.editingExtetionODBCToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.contentsToolStripMenuItem,
			this.aboutOnSqlToolsToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Text = "&Help";
			this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
			this.contentsToolStripMenuItem.Text = "Contents";
			this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
			this.aboutOnSqlToolsToolStripMenuItem.Name = "aboutOnSqlToolsToolStripMenuItem";
			this.aboutOnSqlToolsToolStripMenuItem.Text = "About SqlTools";
			this.aboutOnSqlToolsToolStripMenuItem.Click += new System.EventHandler(this.aboutOnSqlToolsToolStripMenuItem_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton3,
			this.toolStripButton2,
			this.toolStripSeparator1,
			this.toolStripButton4,
			this.toolStripButton5,
			this.toolStripSeparator2,
			this.toolStripButton6,
			this.toolStripSeparator3,
			this.toolStripButton10,
			this.toolStripButton11,
			this.toolStripButton12,
			this.toolStripSeparator4,
			this.toolStripButton8,
			this.toolStripButton9,
			this.toolStripSeparator5,
			this.btViewFindNode,
			this.btFinfInQuery,
			this.btFindInResult,
			this.toolStripSeparator6,
			this.tsbSelect,
			this.toolStripButton14,
			this.toolStripButton15,
			this.toolStripSeparator7,
			this.tscbThat,
			this.tsbtWithThan,
			this.tscbWithThan,
			this.tsbtCompare,
			this.tsbOptionCompare,
			this.toolStripSeparator8,
			this.tstbMaxCountRecord,
			this.toolStripSeparator10,
			this.tsbTestConnect,
			this.toolStripSeparator11,
			this.btToEMail});
			this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolStrip1.Name = "toolStrip1";
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Text = "Connect";
			this.toolStripButton3.Click += new System.EventHandler(this.changeSystemDSNToolStripMenuItem_Click);
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Text = "Run";
			this.toolStripButton2.ToolTipText = "Run / stop query (Ctrl+E)";
			this.toolStripButton2.Click += new System.EventHandler(this.runScriptToolStripMenuItem_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripButton4.Name = "toolStripButton4";
			this.toolStripButton4.Text = "Save";
			this.toolStripButton4.ToolTipText = "Save query / result";
			this.toolStripButton4.Click += new System.EventHandler(this.saveQueryOrResult_Click);
			this.toolStripButton5.Name = "toolStripButton5";
			this.toolStripButton5.Text = "Load";
			this.toolStripButton5.ToolTipText = "Load query";
			this.toolStripButton5.Click += new System.EventHandler(this.btLoadQuery);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripButton6.Name = "toolStripButton6";
			this.toolStripButton6.Text = "Options";
			this.toolStripButton6.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripButton10.Name = "toolStripButton10";
			this.toolStripButton10.Text = "Begin";
			this.toolStripButton10.ToolTipText = "Begin transaction";
			this.toolStripButton10.Click += new System.EventHandler(this.beginTransactionToolStripMenuItem_Click);
			this.toolStripButton11.Enabled = false;
			this.toolStripButton11.Name = "toolStripButton11";
			this.toolStripButton11.Text = "Commit";
			this.toolStripButton11.Click += new System.EventHandler(this.commitToolStripMenuItem_Click);
			this.toolStripButton12.Enabled = false;
			this.toolStripButton12.Name = "toolStripButton12";
			this.toolStripButton12.Text = "Rollback";
			this.toolStripButton12.Click += new System.EventHandler(this.rollbackToolStripMenuItem_Click);
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripButton8.Name = "toolStripButton8";
			this.toolStripButton8.Text = "DSN list";
			this.toolStripButton8.ToolTipText = "Reload the DSN tree";
			this.toolStripButton8.Click += new System.EventHandler(this.dsnList_Click);
			this.toolStripButton9.Name = "toolStripButton9";
			this.toolStripButton9.Text = "Tree";
			this.toolStripButton9.ToolTipText = "Show / hide the DSN tree";
			this.toolStripButton9.Click += new System.EventHandler(this.menuItem11_Click);
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.btViewFindNode.Name = "btViewFindNode";
			this.btViewFindNode.Text = "Find object";
			this.btViewFindNode.ToolTipText = "Find database object";
			this.btViewFindNode.Click += new System.EventHandler(this.btViewFindNode_Click);
			this.btFinfInQuery.Name = "btFinfInQuery";
			this.btFinfInQuery.Text = "Find";
			this.btFinfInQuery.ToolTipText = "Find in query (Ctrl+F)";
			this.btFinfInQuery.Click += new System.EventHandler(this.findInQueryToolStripMenuItem_Click);
			this.btFindInResult.Name = "btFindInResult";
			this.btFindInResult.Text = "Find in result";
			this.btFindInResult.Click += new System.EventHandler(this.btFindInResult_Click);
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.tsbSelect.Name = "tsbSelect";
			this.tsbSelect.Text = "Select";
			this.tsbSelect.ToolTipText = "Insert a select template";
			this.tsbSelect.Click += new System.EventHandler(this.tsbSelect_Click);
			this.toolStripButton14.Name = "toolStripButton14";
			this.toolStripButton14.Text = "Update";
			this.toolStripButton14.ToolTipText = "Insert an update template";
			this.toolStripButton14.Click += new System.EventHandler(this.toolStripButton14_Click);
			this.toolStripButton15.Name = "toolStripButton15";
			this.toolStripButton15.Text = "Delete";
			this.toolStripButton15.ToolTipText = "Insert a delete template";
			this.toolStripButton15.Click += new System.EventHandler(this.toolStripButton15_Click);
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.tscbThat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tscbThat.Name = "tscbThat";
			this.tscbThat.Size = new System.Drawing.Size(100, 25);
			this.tscbThat.ToolTipText = "Compare the structure of this DSN";
			this.tsbtWithThan.Name = "tsbtWithThan";
			this.tsbtWithThan.Text = "with";
			this.tscbWithThan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tscbWithThan.Name = "tscbWithThan";
			this.tscbWithThan.Size = new System.Drawing.Size(100, 25);
			this.tscbWithThan.ToolTipText = "with the structure of this DSN";
			this.tsbtCompare.Name = "tsbtCompare";
			this.tsbtCompare.Text = "Compare";
			this.tsbtCompare.ToolTipText = "Compare / stop comparing";
			this.tsbtCompare.Click += new System.EventHandler(this.tsbtCompare_Click);
			this.tsbOptionCompare.Name = "tsbOptionCompare";
			this.tsbOptionCompare.Text = "Compare options";
			this.tsbOptionCompare.Click += new System.EventHandler(this.tsbOptionCompare_Click);
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.tstbMaxCountRecord.Name = "tstbMaxCountRecord";
			this.tstbMaxCountRecord.Size = new System.Drawing.Size(50, 25);
			this.tstbMaxCountRecord.Text = "0";
			this.tstbMaxCountRecord.ToolTipText = "Maximum records to read (0 = all)";
			this.tstbMaxCountRecord.TextChanged += new System.EventHandler(this.tstbMaxCountRecord_TextChanged);
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.tsbTestConnect.Name = "tsbTestConnect";
			this.tsbTestConnect.Text = "Test";
			this.tsbTestConnect.ToolTipText = "Test the connection";
			this.tsbTestConnect.Click += new System.EventHandler(this.tsbTestConnect_Click);
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.btToEMail.Name = "btToEMail";
			this.btToEMail.Text = "E-mail";
			this.btToEMail.ToolTipText = "View and mail the selected text";
			this.btToEMail.Click += new System.EventHandler(this.btToEMail_Click);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.tablesView);
			this.splitContainer1.Panel1.Controls.Add(this.panel2);
			this.splitContainer1.Panel1.Controls.Add(this.panel3);
			this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
			this.splitContainer1.Size = new System.Drawing.Size(900, 530);
			this.splitContainer1.SplitterDistance = 220;
			// 
			// tablesView
			// 
			this.tablesView.AllowDrop = true;
			this.tablesView.ContextMenuStrip = this.contextMenuStrip1;
			this.tablesView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tablesView.HideSelection = false;
			this.tablesView.Name = "tablesView";
			this.tablesView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tablesViewAfterExpand);
			this.tablesView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tablesView_AfterSelect);
			this.tablesView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tablesView_KeyPress);
			this.tablesView.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.tablesView_NodeMouseHover);
			this.tablesView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tablesView_ItemDrag);
			this.tablesView.DragEnter += new System.Windows.Forms.DragEventHandler(this.tablesView_DragEnter);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem1,
			this.toolStripMenuItem2,
			this.toolStripMenuItem3});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Text = "Select";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Text = "Update";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Text = "Delete";
			this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
			// 
			// panel2, panel3: thin margins above and below the tree
			// 
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 3);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(220, 3);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tpQuery);
			this.tabControl1.Controls.Add(this.tpResult);
			this.tabControl1.Controls.Add(this.tpScheduler);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.DoubleClick += new System.EventHandler(this.tabControl1_DoubleClick);
			this.tabControl1.Deselected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Deselected);
			// 
			// tpQuery
			// 
			this.tpQuery.Controls.Add(this.tbQuery);
			this.tpQuery.Name = "tpQuery";
			this.tpQuery.Text = "Query";
			this.tbQuery.AllowDrop = true;
			this.tbQuery.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbQuery.Multiline = true;
			this.tbQuery.Name = "tbQuery";
			this.tbQuery.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbQuery.WordWrap = false;
			this.tbQuery.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbQuery_KeyPress);
			this.tbQuery.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tbQuery_MouseClick);
			this.tbQuery.DragDrop += new System.Windows.Forms.DragEventHandler(this.tbQuery_DragDrop);
			this.tbQuery.DragEnter += new System.Windows.Forms.DragEventHandler(this.tbQuery_DragEnter);
			// 
			// tpResult
			// 
			this.tpResult.Controls.Add(this.panel1);
			this.tpResult.Name = "tpResult";
			this.tpResult.Text = "Result";
			this.panel1.Controls.Add(this.listboxResult);
			this.panel1.Controls.Add(this.tbHeader);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.listboxResult.ContextMenu = this.contextMenu1;
			this.listboxResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listboxResult.HorizontalScrollbar = true;
			this.listboxResult.IntegralHeight = false;
			this.listboxResult.Name = "listboxResult";
			this.listboxResult.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listboxResult.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listboxResult_KeyPress);
			this.listboxResult.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listboxResult_MouseDoubleClick);
			this.tbHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbHeader.Name = "tbHeader";
			this.tbHeader.Visible = false;
			this.tbHeader.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbHeader_KeyPress);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem1,
			this.menuItem8,
			this.menuItem9,
			this.menuItem11});
			this.menuItem1.Text = "Copy selected lines";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			this.menuItem8.Text = "Open all in viewer";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			this.menuItem9.Text = "Copy all to Warehouse";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			this.menuItem11.Text = "Show / hide tree";
			this.menuItem11.Click += new System.EventHandler(this.menuItem11_Click);
			// 
			// tpScheduler
			// 
			this.tpScheduler.Controls.Add(this.listView1);
			this.tpScheduler.Name = "tpScheduler";
			this.tpScheduler.Text = "Scheduler";
			this.listView1.CheckBoxes = true;
			this.listView1.ContextMenu = this.contextMenu2;
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.Name = "listView1";
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// contextMenu2
			// 
			this.contextMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItem2,
			this.menuItem3,
			this.menuItem4,
			this.menuItem5,
			this.menuItem6,
			this.menuItem7,
			this.menuItem10});
			this.menuItem2.Text = "Add job...";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			this.menuItem3.Text = "Edit job...";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			this.menuItem4.Text = "Delete job";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			this.menuItem5.Text = "Run now";
			this.menuItem5.Click += new System.EventHandler(this.sRun);
			this.menuItem6.Text = "View result";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			this.menuItem7.Text = "View script";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			this.menuItem10.Text = "Stop";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click_1);
			// 
			// stbMain
			// 
			this.stbMain.Name = "stbMain";
			this.stbMain.Text = "Ready";
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(900, 600);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.stbMain);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SqlTools";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.contextMenuStrip1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tpQuery.ResumeLayout(false);
			this.tpQuery.PerformLayout();
			this.tpResult.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tpScheduler.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fontEventsEventBindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

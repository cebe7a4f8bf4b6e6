/*
 * Declares the state of the main Windows Forms window of a SQL tool: the controls and menus, the
 * ODBC connection, transaction, command and reader, worker threads, display settings kept as text,
 * and default file paths and options. Field initializers run before the constructor body, so all
 * defaults below already hold when InitializeComponent builds the controls. The constructor
 * catches any exception from that build and shows it in a message box. InitializeMy fills the two
 * DSN combo boxes with one list of names from readDsnName.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.Odbc;
using System.Drawing.Printing;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Threading.Timer;

namespace SqlTools {
    public partial class MainForm : Form {
        /// <summary>
        /// Courier New is a monospaced font, so characters in any text shown in it line up in
        /// columns.
        /// </summary>
        private const string strFontDefaut = "Courier New";
        private TabControl tabControl1;
        private TabPage tpQuery;
        /// <summary>
        /// An untyped ArrayList holds its elements as object, so each one must be cast back when
        /// read.
        /// </summary>
        private ArrayList Aresult;
        /// <summary>
        /// Thread references are fields rather than locals, so any member of the form can reach a
        /// thread after the method that started it returns.
        /// </summary>
        private Thread tQuery;
        private Thread testConnect;
        private TabPage tpResult;

        private int formatText;

        private int formatNumeric;

        private string TIL;
        /// <summary>
        /// A RegistryKey holds an operating-system handle, so it should be closed or disposed once
        /// reading or writing is done.
        /// </summary>
        private RegistryKey rk;

        private ContextMenu contextMenu1;
        private MenuItem menuItem1;
        private TabPage tpScheduler;
        private ContextMenu contextMenu2;

        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Null until an array is assigned, so any code that indexes it needs a null check first.
        /// </summary>
        private Scheduler[] scheduler;
        private Thread tquestioning;
        private Thread tCompare;

        private ListView listView1;
        private MenuItem menuItem5;
        private MenuItem menuItem6;
        private MenuItem menuItem7;
        private MenuItem menuItem8;
        private MenuItem menuItem9;
        private TabPage tempResult;
        private TabPage compareResult;
        private TextBox textBoxTR;
        /// <summary>
        /// Defaults to false, and it is separate from myTrans, so this flag and the transaction
        /// object have to be updated together.
        /// </summary>
        private bool startTransaction;
        private OdbcConnection sqlConnection;
        /// <summary>
        /// While an OdbcTransaction is pending on sqlConnection, a command run on that connection
        /// must have its Transaction property set to it, or ODBC throws InvalidOperationException.
        /// </summary>
        private OdbcTransaction myTrans;
        private OdbcCommand myCommandSql;
        /// <summary>
        /// An open OdbcDataReader keeps its connection busy, so it must be closed before another
        /// command runs on sqlConnection.
        /// </summary>
        private OdbcDataReader sqlReader;
        private SplitContainer splitContainer1;
        private MenuStrip menuStrip1;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbtWithThan;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton6;

        private ToolStripButton toolStripButton8;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton10;
        private ToolStripButton toolStripButton11;
        private ToolStripButton toolStripButton12;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem connectToolStripMenuItem;
        private ToolStripMenuItem changeSystemDSNToolStripMenuItem;
        private ToolStripMenuItem runScriptToolStripMenuItem;
        private ToolStripMenuItem editODBCDSNToolStripMenuItem;

        private ToolStripMenuItem saveLoadToolStripMenuItem;
        private ToolStripMenuItem saveResultToolStripMenuItem;
        private ToolStripMenuItem loadQueryToolStripMenuItem;
        private ToolStripMenuItem tunningToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem addODBCDSNToolStripMenuItem;
        private ToolStripMenuItem transactionsToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem contentsToolStripMenuItem;
        private ToolStripMenuItem aboutOnSqlToolsToolStripMenuItem;
        private ToolStripMenuItem beginTransactionToolStripMenuItem;
        private ToolStripMenuItem commitToolStripMenuItem;
        private ToolStripMenuItem rollbackToolStripMenuItem;
        private ToolStripMenuItem resultToolStripMenuItem;
        private ToolStripMenuItem copyInClipboardToolStripMenuItem;
        private ToolStripMenuItem copyAllInNotepadToolStripMenuItem;
        private ToolStripMenuItem copyAllOnTemporaryResultToolStripMenuItem;
        private ToolStripMenuItem saveQueryToolStripMenuItem;
        private ToolStripButton toolStripButton9;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;

        /// <summary>
        /// A rectangular two-dimensional array, null until allocated, so both its dimensions are
        /// fixed when it is created.
        /// </summary>
        private string[,] arrDsn;
        private ArrayList alFoundNode;

        private ToolStripButton btViewFindNode;
        private ToolTip toolTip1;
        private ToolStripSeparator toolStripSeparator6;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;

        private ToolStripButton btFinfInQuery;
        private ToolStripButton btFindInResult;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem toolStripMenuItem4;

        private ToolStripMenuItem findDatabaseObjectToolStripMenuItem;
        private ToolStripMenuItem findInQueryToolStripMenuItem;
        private ToolStripMenuItem findInResultToolStripMenuItem;
        private Panel panel1;
        private ListBox listboxResult;
        private ToolStripButton tsbSelect;
        private ToolStripButton toolStripButton14;
        private ToolStripButton toolStripButton15;
        private TextBox tbHeader;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator8;

        private ToolStripButton tsbtCompare;
        private ToolStripComboBox tscbThat;
        private ToolStripComboBox tscbWithThan;
        private TextBox textBoxCR;
        private Panel panel2;
        private TreeView tablesView;
        private Panel panel3;
        private System.Windows.Forms.StatusBar stbMain;
        private MenuItem menuItem11;
        private ToolStripMenuItem ptintToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem printPreviewToolStripMenuItem;
        private ToolStripMenuItem pageSetupToolStripMenuItem;
        private int countSelect;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripComboBox toolStripComboBox1;
        private PrintDocument pd;

        /// <summary>
        /// All display settings are held as strings and start as null, so sizes, styles and colours
        /// must be parsed and null-checked before they can build a Font or Color.
        /// </summary>
        private string FCQEditColor;

        private string FCQEditFont;
        private string FCQEditSize;
        private string FCQEditStyle;
        private string FCQPrintColor;
        private string FCQPrintFont;
        private string FCQPrintSize;
        private string FCQPrintStyle;
        private string FCREditColor;
        private string FCREditFont;
        private string FCREditSize;
        private string FCREditStyle;
        private string FCRPrintColor;
        private string FCRPrintFont;
        private string FCRPrintSize;
        private string FCRPrintStyle;
        private string FCTREditColor;
        private string FCTREditFont;
        private string FCTREditSize;
        private string FCTREditStyle;
        private string FCTRPrintColor;
        private string FCTRPrintFont;
        private string FCTRPrintSize;
        private string FCTRPrintStyle;
        private string FCCEditColor;
        private string FCCEditFont;
        private string FCCEditSize;
        private string FCCEditStyle;
        private string FCCPrintColor;
        private string FCCPrintFont;
        private string FCCPrintSize;
        private string FCCPrintStyle;
        private string FCNEditColor;
        private string FCNEditFont;
        private string FCNEditSize;
        private string FCNEditStyle;
        /// <summary>
        /// The From and To fields form two parallel sets of DSN, login, password and table, one for
        /// each side of a pairing of data sources.
        /// </summary>
        private string strDsnFrom;
        private string strDsnTo;
        private string strLoginFrom;
        private string strLoginTo;
        private string strPwdFrom;
        private string strPwdTo;
        /// <summary>
        /// Declared as a string, not a bool, so any test of it compares text.
        /// </summary>
        private string boolUseScenario;
        private string strWhereForTable;
        private string strTableFrom;
        private string strTableTo;
        private ToolStripSeparator toolStripSeparator10;
        /// <summary>
        /// The text box returns text, so a record limit typed there has to be parsed into a number
        /// before use.
        /// </summary>
        private ToolStripTextBox tstbMaxCountRecord;

        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripButton tsbTestConnect;
        private TextBox tbQuery;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem editScenarioExportToolStripMenuItem;
        private ToolStripMenuItem editingExtetionODBCToolStripMenuItem;
        private BindingSource fontEventsEventBindingSource;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem showBlobFieldToolStripMenuItem;
        private ArrayList newThreadArr;
        private ArrayList alBlobCount;
        private ToolStripButton btToEMail;
        private ToolStripMenuItem toolStripMenuItem7;
        /// <summary>
        /// Despite the name, this field holds a Thread, not a timer object.
        /// </summary>
        private Thread timerDSNList;

        private ToolStripMenuItem refreshToolStripMenuItem;

        /// <summary>
        /// Defaults to false until some member sets it.
        /// </summary>
        private bool ErrorClose;

        private ToolStripButton tsbOptionCompare;
        private MenuItem menuItem10;
        private ToolStripMenuItem searchInQueryToolStripMenuItem;

        /// <summary>
        /// Switch-like options such as fixLength, printHeaders and syntaxAnalysis are the text "1",
        /// not booleans. separator is a comma and separatorRequest a semicolon. saveFile has no
        /// folder, so it resolves against the current working directory, not the application
        /// folder.
        /// </summary>
        private string dsn = ""; private string login = ""; private string pwd = ""; private string mailAddress = ""; private string SMTPServer = ""; private string separator = ","; private string prefix = ""; private string suffix = ""; private string fixLength = "1"; private string printHeaders = "1"; private string beginScript = ""; private string separatorRequest = ";"; private string syntaxAnalysis = "1"; private string saveFile = "saveFile.txt";
        /// <summary>
        /// Both paths are anchored to Application.StartupPath and joined with a Windows backslash.
        /// tempFile has no extension.
        /// </summary>
        private string fresult = Application.StartupPath + "\\result.txt"; private string tempFile = Application.StartupPath + "\\temp";
        /// <summary>
        /// ExpandEnvironmentVariables replaces %SystemRoot% with the Windows directory. With
        /// SystemRoot set to C:\Windows, strAddTempFile becomes C:\Windows\temp_, outside the
        /// application folder, while strCSFile sits beside the executable.
        /// </summary>
        private string strCSFile = Application.StartupPath + "\\temp_"; private string strAddTempFile = Environment.ExpandEnvironmentVariables("%SystemRoot%") + "\\temp_";
        /// <summary>
        /// Every comparison option starts as true, so all five kinds of difference are checked
        /// unless a setting turns one off.
        /// </summary>
        private bool compareTables = true; private bool compareFields = true; private bool compareType = true; private bool compareOrder = true; private bool compareLength = true;

        /// <summary>
        /// If InitializeComponent throws part way, the constructor still returns a form object. Any
        /// control not created by that point remains null.
        /// </summary>
        public MainForm() {
            try {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
            }
            catch (Exception e) {
                // Only the exception message is shown, and the stack trace is discarded.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Refills the two DSN combo boxes from one source, so both always offer the same names.
        /// </summary>
        private void InitializeMy() {
            string[] dsnname = readDsnName();
            // A null result skips the whole refill, so both combo boxes keep whatever items they
            // already had.
            if (dsnname != null) {
                // Clearing first keeps repeated calls from duplicating entries. Two calls that
                // each return three names leave three items per box, not six.
                tscbThat.Items.Clear();
                tscbWithThan.Items.Clear();
                // Adding each name to both boxes in the same loop keeps the lists in step, so
                // index i names the same DSN in either box.
                for (int i = 0; i < dsnname.Length; i++) {
                    tscbThat.Items.Add(dsnname[i]);
                    tscbWithThan.Items.Add(dsnname[i]);
                }
            }
        }
    } //-------------fin class MainForm
} //-------------fin namespace SqlTools

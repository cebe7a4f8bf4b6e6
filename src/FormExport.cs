/*
 * Copies table rows from one ODBC data source to another through a Windows Forms dialog, either
 * one table at a time or as a list of select-and-insert pairs read from an XML scenario. The click
 * handler starts StartingExport or StartExportFromScenario on the thrExport worker. Each one opens
 * both connections, reads rows with a select, turns each row into a literal insert statement and
 * runs it inside one ReadCommitted transaction on the target. Aborting the worker is the shared
 * signal for rollback: the worker's finally block rolls back when the thread is being aborted and
 * commits otherwise, and this is also how Test keeps no rows. The worker touches controls only
 * through MainForm.OnWindow. The public fields carry settings in through the constructor and back
 * out when the form closes.
 */
using System;
using System.Data;
using System.Threading;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.Odbc;

namespace SqlTools
{
    public partial class FormExport : Form
    {
        /// <summary>
        /// Holds the running export or test. Only one can run at a time, because btExport_Click
        /// starts a new one only when this is null or no longer alive. BreakExport, the worker
        /// itself and FormClosing all abort this same thread.
        /// </summary>
        Thread thrExport;
        /// <summary>
        /// Holds one row per data source. Only column 0, the DSN name, is read here; it fills both
        /// DSN lists.
        /// </summary>
        string[,] arrDsnPwd;
        string[] arrDsnFrom;
        string[] arrDsnTo;
        /// <summary>
        /// The public fields below are written back from the controls in FormExport_FormClosing, so
        /// the caller can read the user's last choices after the dialog closes.
        /// </summary>
        public string strDsnFrom;
        public string strDsnTo;
        public string strLoginFrom;
        public string strLoginTo;
        public string strPwdFrom;
        public string strPwdTo;
        /// <summary>
        /// Holds "1" or "0" rather than a bool. The constructor treats only "1" as checked, and
        /// closing writes back either "1" or "0".
        /// </summary>
        public string boolUseScenario;
        public string strWhereForTable;
        public string strTableFrom;
        public string strTableTo;
        public string strEditScript;
        /// <summary>
        /// Set on the UI thread just before the worker starts and read by the worker. It selects
        /// the Start/Stop button pair and the rollback after the first row.
        /// </summary>
        bool boolStartTest;
        /// <summary>
        /// Kept only so that btScenario_Click can pass it to the scenario viewer.
        /// </summary>
        string SMTPServer;
        string mailAddress;
        
        /// <summary>
        /// Copies the DSN names and the saved logins, passwords, filter and table names into the
        /// controls. The DSN selections themselves are applied later, in FormExport_Load.
        /// </summary>
        public FormExport(string[,] arrDsnPwdInput, string strDsnFrom, string strDsnTo, 
            string strLoginFrom, string strLoginTo, string strPwdFrom, string strPwdTo, 
            string boolUseScenario,
            string strWhereForTable, string strTableFrom, string strTableTo,
            string SMTPServer, string mailAddress
            ) 
        {
            this.SMTPServer = SMTPServer;
            this.mailAddress = mailAddress;

        	arrDsnPwd = arrDsnPwdInput;

            // Two separate arrays are made so the two bound combo boxes keep independent
            // selections. Binding one array to both would tie them to the same current position.
            arrDsnFrom=new string[arrDsnPwd.GetLength(0)];
            arrDsnTo=new string[arrDsnPwd.GetLength(0)];
            for (int i = 0; i < arrDsnPwd.GetLength(0); i++)
            {
                arrDsnFrom[i] = arrDsnPwd[i, 0];
                arrDsnTo[i] = arrDsnPwd[i, 0];
            }
            
        	// InitializeComponent must run before the text boxes are filled below, because it
        	// creates them.
        	InitializeComponent();
            
            // These DSN names are only stored here. FormExport_Load applies them after binding the
            // lists, because binding a data source selects its first item.
            this.strDsnTo = strDsnTo;
        	this.strDsnFrom = strDsnFrom;
        	
        	tbFromUser.Text = strLoginFrom;
        	tbToUser.Text = strLoginTo;
        	tbToPwd.Text = strPwdTo;        	
        	tbFromPwd.Text = strPwdFrom;
            
        	tbWhereForTable.Text = strWhereForTable;
            cboxTableFrom.Text = strTableFrom;
            cboxToTable.Text = strTableTo;
            // If this changes the box to checked, cboxUseScenario_CheckStateChanged fires and
            // clears both table boxes set just above. So starting in scenario mode shows them
            // empty.
            cboxUseScenario.Checked = boolUseScenario == "1" ? true : false;
        }

        /// <summary>
        /// Serves both Export and Test, which btTest_Click routes here with btTest as sender. While
        /// a worker is alive, the same click acts as Stop instead of starting anything.
        /// </summary>
        void btExport_Click(object sender, EventArgs e)
        {
        	if (thrExport == null || thrExport.IsAlive == false)
            {
                // The mode is chosen from the sender's control name. "btTest" means a one-row run
                // that is rolled back; any other name means a full export.
                if (((Button)sender).Name == "btTest") boolStartTest = true;
                else boolStartTest = false;

                if (!cboxUseScenario.Checked)
                {
                    // Only the single-table path needs both table names. In scenario mode the
                    // statements come from the XML file instead.
                    if (cboxToTable.Text.Trim() == "" || cboxTableFrom.Text.Trim() == "")
                    {
                        tbLog.Text = "Choise table" + Environment.NewLine + tbLog.Text;
                        return;
                    }
                    thrExport = new System.Threading.Thread(StartingExport);
                }
                else
                {

                    thrExport = new System.Threading.Thread(StartExportFromScenario);
                }
        		thrExport.Start();
        	}
        	else
        	{
        		try
        		{
        			// The abort and wait run on a separate thread, so the click handler returns at
        			// once while BreakExport waits up to ten seconds for the worker to end.
        			new System.Threading.Thread(BreakExport).Start();
        		}
        		catch { }
        	}
        }
        
        void FormExport_Load(object sender, EventArgs e)
        {
            this.cboxFromDsn.DataSource = arrDsnFrom;
            this.cboxToDsn.DataSource = arrDsnTo;
            if (this.cboxFromDsn != null) this.cboxFromDsn.Text = this.strDsnFrom;
            if (this.cboxToDsn != null) this.cboxToDsn.Text = this.strDsnTo;
        }
        
        /// <summary>
        /// Opens the DSN with a connection string like "pwd=p;UID=u;DSN=d", reads the "Tables"
        /// schema collection with all three restrictions null, and closes the connection. On any
        /// open or schema error, it appends the message to the end of the log and returns null.
        /// Both table-read handlers check for that null.
        /// </summary>
        DataTable GetTableFromDsn(string localDsn, string localPwd, string localLogin)
        {
            DataTable tableLocal = null;

            string strLocal = "pwd=" + localPwd + ";UID=" + localLogin + ";DSN=" + localDsn ;
            OdbcConnection cntrLocal = new OdbcConnection(strLocal);

            try { cntrLocal.Open(); } 
            catch (OdbcException e)
            {
            	tbLog.Text = tbLog.Text + e.Message + Environment.NewLine;
                return null;
            }
            try
            {
                // Three null restrictions leave catalog, schema and table name unfiltered, so
                // every table the driver reports is returned.
                tableLocal = cntrLocal.GetSchema("Tables", new string[3] { null, null, null });
            }
            catch (Exception e)
            {
            	tbLog.Text = tbLog.Text + e.Message + Environment.NewLine;
            	cntrLocal.Close();
            	return null;
            }

            cntrLocal.Close();
            return tableLocal;
        }
        void cboxFromDsn_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        
        void cboxFromDsn_SelectedValueChanged(object sender, EventArgs e)
        {
        }
        
        void cboxFromDsn_TabIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Fills the source table list from the source DSN and credentials currently on screen. The
        /// list is cleared first, so a failed read leaves it empty.
        /// </summary>
        void btReadTableFrom_Click(object sender, EventArgs e)
        {
            cboxTableFrom.Items.Clear();
            DataTable Dt = null;
            
            Dt = GetTableFromDsn(cboxFromDsn.Text, tbFromPwd.Text, tbFromUser.Text);
            if (Dt != null)
            {
                // The TABLE_NAME column is tried under three spellings in turn. A row whose three
                // lookups all fail is logged and skipped, and the loop goes on to the next row.
                foreach (DataRow row in Dt.Rows)
                {
                    try
                    {
                        cboxTableFrom.Items.Add(row["TABLE_NAME"].ToString());
                    }
                    catch
                    {
                        try
                        {
                            cboxTableFrom.Items.Add(row["Table_name"].ToString());
                        }
                        catch
                        {
                            try
                            {
                                cboxTableFrom.Items.Add(row["table_name"].ToString());
                            }
                            catch (Exception Ex)
                            {
                                
                                tbLog.Text = tbLog.Text + Ex.Message + Environment.NewLine;
                            }
                        }
                    }
                }
            }
        
        }
        /// <summary>
        /// Does for the target side what btReadTableFrom_Click does for the source: it uses the
        /// target DSN and credentials and fills the target table list.
        /// </summary>
        void btReadTableTo_Click(object sender, EventArgs e)
        {
            cboxToTable.Items.Clear();
            DataTable Dt = null;
            
            Dt = GetTableFromDsn(cboxToDsn.Text, tbToPwd.Text,tbToUser.Text);
            if (Dt != null)
            {
                foreach (DataRow row in Dt.Rows)
                {
                    try
                    {
                        cboxToTable.Items.Add(row["TABLE_NAME"].ToString());
                    }
                    catch
                    {
                        try
                        {
                            cboxToTable.Items.Add(row["Table_name"].ToString());
                        }
                        catch
                        {
                            try
                            {
                                cboxToTable.Items.Add(row["table_name"].ToString());
                            }
                            catch (Exception Ex)
                            {
                                
                                tbLog.Text = tbLog.Text + Ex.Message + Environment.NewLine;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs every command pair from the scenario file on the worker thread. For each pair, the
        /// "from" select runs on the source, and each row is appended as literal values to the
        /// pair's "insert" text on the target. All pairs share one target transaction, so a failure
        /// in any pair discards the rows of every earlier pair too.
        /// </summary>
        void StartExportFromScenario()
        {
            OrderedItem[] listExportCommands = null;
            try
            {
                // Fills the array by reference. If reading fails, the error is logged and the
                // thread aborts before any connection is opened.
                ReadFromXML.ReadXMLExport(ref listExportCommands);
            }
            catch(Exception Ex)
            {
                MainForm.OnWindow(this, delegate { tbLog.Text = Ex.Message + Environment.NewLine + tbLog.Text; });
                thrExport.Abort();
                if (boolStartTest) StopTest();
                else StopExport();
                return;
            }

            OdbcConnection cntrFrom = null;
            OdbcConnection cntrTo = null;
            OdbcDataReader rdrFrom = null;
            OdbcTransaction odbcTransaction=null;
            DateTime dtStart=DateTime.Now;
            // Converted to a number here and cast back at BeginTransaction, so the transaction
            // runs at ReadCommitted.
            int isolationLevel=Convert.ToInt16(IsolationLevel.ReadCommitted);
            
            try
            {
                string strFrom = null;
                // The connection string is built inside the delegate and used on the next line, so
                // this code relies on OnWindow having run the delegate by the time it returns.
                MainForm.OnWindow(this, delegate { strFrom = "pwd=" + tbFromPwd.Text + ";UID=" + tbFromUser.Text + ";DSN=" + cboxFromDsn.Text; });
                cntrFrom = new OdbcConnection(strFrom);
                // The buttons switch to their running state before the connection is opened, so an
                // open failure that ends in StopTest or StopExport restores them.
                if(boolStartTest) 	StartTest();
                else StartExport();
                
                try { cntrFrom.Open(); }
                catch (Exception e)
                {
                	MainForm.OnWindow(this, delegate { tbLog.Text = e.Message + Environment.NewLine + tbLog.Text; });
                	// Aborting the current thread raises ThreadAbortException at this point.
                	// Control then passes through the outer finally, where the AbortRequested
                	// state leads to a rollback instead of a commit.
                	thrExport.Abort();
                	if (boolStartTest) StopTest();
                	else StopExport();
                    return;
                }
                
                string strTo = null;
                MainForm.OnWindow(this, delegate { strTo = "pwd=" + tbToPwd.Text + ";UID=" + tbToUser.Text + ";DSN=" + cboxToDsn.Text; });
                cntrTo = new OdbcConnection(strTo);
                try { cntrTo.Open(); }
                catch (Exception e)
                {
                	MainForm.OnWindow(this, delegate { tbLog.Text = e.Message + Environment.NewLine + tbLog.Text; });
                	cntrFrom.Close();
                if (boolStartTest) StopTest();
                else StopExport();
                	thrExport.Abort();
                    return;
                }
                // One transaction covers every command in the loop. It is committed or rolled back
                // only in the finally block.
                odbcTransaction = cntrTo.BeginTransaction((IsolationLevel)isolationLevel);
                for(int j = 0; j < listExportCommands.Length; j++)
                {

                    OdbcCommand cmdFrom = new OdbcCommand(listExportCommands[j].from, cntrFrom);
                    
                    string strBody = "";
                    string strLast = "";
                    // Each pair needs its own reader on the source connection, so the previous
                    // pair's reader is closed first.
                    if (rdrFrom != null) rdrFrom.Close();
                    rdrFrom = null;
                    try
                    {
                        rdrFrom = cmdFrom.ExecuteReader();
                    }
                    catch (Exception e)
                    {
                    	MainForm.OnWindow(this, delegate { tbLog.Text = e.Message + Environment.NewLine + tbLog.Text; });
                        cntrFrom.Close();
                        cntrTo.Close();
                        thrExport.Abort();
                        if (boolStartTest) StopTest();
                        else StopExport();
                        return;
                    }
                    int countRecord = 0;
                    try
                    {
                    	OdbcCommand odbcCommand = new OdbcCommand("", cntrTo);
                        odbcCommand.Transaction = odbcTransaction;
                        countRecord = 0;
                        while (rdrFrom.Read())
                        {
                            // The row's statement restarts from the pair's insert text each time.
                            // For example, "insert into T" with the row 7, 'ab' gives "insert into
                            // T values (7,'ab',"; the trailing comma is removed after the loop.
                            strLast = listExportCommands[j].insert + " values (";
                            for (int i = 0; i < rdrFrom.FieldCount; i++)
                            {
                                strBody = strBody + rdrFrom.GetName(i) + " " + rdrFrom.GetDataTypeName(i).ToUpper() + ",";

			                    // Values are turned into SQL literals by type. DBNull becomes
			                    // null, and text is trimmed and quoted with single quotes doubled,
			                    // so O'Brien becomes 'O''Brien'. BIT becomes 1 or 0, DateTime is
			                    // quoted as 'yyyy-MM-dd HH:mm:ss' with any fraction of a second, and
			                    // anything else is written unquoted in the invariant culture, so 4.5
			                    // stays 4.5 on any machine.
			                    if (rdrFrom.GetValue(i) == DBNull.Value) strLast += "null,";
			                    else if (rdrFrom.GetDataTypeName(i).ToUpper() == "CHAR" ||
			                             rdrFrom.GetDataTypeName(i).ToUpper() == "STRING"   
			                             ||rdrFrom.GetValue(i).GetType().FullName.ToUpper().IndexOf("STRING")!=-1
			                             ||rdrFrom.GetValue(i).GetType().FullName.ToUpper().IndexOf("TEXT")!=-1
			                            ) strLast = strLast + "'" + rdrFrom.GetString(i).Trim().Replace("'", "''") + "',";
			                    else if (rdrFrom.GetValue(i).GetType().FullName.ToUpper().IndexOf("LIST OF") != -1) strLast = strLast + rdrFrom.GetValue(i).ToString() + ",";
			                    else if (rdrFrom.GetDataTypeName(i).ToUpper() == "BIT") strLast += (((bool)rdrFrom.GetValue(i)) ? "1" : "0") + ",";
			                    else if (rdrFrom.GetValue(i).GetType().FullName.ToUpper().IndexOf("DATETIME")!=-1) strLast = strLast + "'" + ((DateTime)rdrFrom.GetValue(i)).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF") + "',";
			                    else strLast = strLast + Convert.ToString(rdrFrom.GetValue(i), System.Globalization.CultureInfo.InvariantCulture) + ",";
                            }
                            // Drops the last comma and closes the list, so "values (7,'ab',"
                            // becomes "values (7,'ab')".
                            strLast = strLast.Substring(0, strLast.Length - 1) + ")";
                            odbcCommand.CommandText = strLast;
                            try
                            {
                                odbcCommand.ExecuteNonQuery();
                                countRecord++;
                                // Logs progress every nudBS rows. With a batch size of 100, lines
                                // appear after rows 100, 200 and so on, and 0 turns them off. By
                                // the control's default range, the batch size is 0 to 100.
                                MainForm.OnWindow(this, delegate { if (nudBS.Value>0 && countRecord % nudBS.Value == 0) tbLog.Text = " inserting " + countRecord.ToString() + Environment.NewLine + tbLog.Text; });
                            }
                            catch (Exception e)
                            {
                            	MainForm.OnWindow(this, delegate { tbLog.Text = e.Message + Environment.NewLine + tbLog.Text; });
                                thrExport.Abort();
                                if (boolStartTest) StopTest();
                                else StopExport();
                                return;
                            }
                            // In test mode the loop stops after the first inserted row. The abort
                            // makes the finally block roll that row back, so Test checks that one
                            // insert works without keeping it.
                            if (boolStartTest)
                            {
                                    MainForm.OnWindow(this, delegate { tbLog.Text = "rollback..." + Environment.NewLine + tbLog.Text; });
                                    thrExport.Abort();
                                    if (boolStartTest) StopTest();
                                    else StopExport();
                                     break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                    	// Also logs strLast, the statement being built when the failure happened,
                    	// above the message.
                    	MainForm.OnWindow(this, delegate { tbLog.Text = e.Message + Environment.NewLine + strLast +Environment.NewLine + tbLog.Text; });
                        thrExport.Abort();
                        if (boolStartTest) StopTest();
                        else StopExport();
                        return;
                    }
                    // Each line is put in front of the log, so they read from the top as: a dash
                    // line, "N records Ok!", the select, the insert, and a dash line.
                    MainForm.OnWindow(this, delegate
                    {
                        tbLog.Text = "---------------------------------------------------------------------------------------------------------" + Environment.NewLine + tbLog.Text;
                        tbLog.Text = listExportCommands[j].from + Environment.NewLine + listExportCommands[j].insert + Environment.NewLine + tbLog.Text;
                        tbLog.Text = countRecord.ToString() + " records Ok!" + Environment.NewLine + tbLog.Text;
                        tbLog.Text = "----------------------------------------------------------------------------------------------------------" + Environment.NewLine + tbLog.Text;
                    });
                }
            }
            finally
            {
                if (rdrFrom != null) rdrFrom.Close();
                if (cntrFrom != null) cntrFrom.Close();
                if (cntrTo != null)
                {
                	try
                	{
	                    // During an abort, the thread state reads AbortRequested. This is the case
	                    // for test runs, stops and failures, and then every insert in the
	                    // transaction is undone. Otherwise the transaction is committed, but only
	                    // if the target connection is still open.
	                    if (thrExport.ThreadState == ThreadState.AbortRequested) odbcTransaction.Rollback();
	                    else if (cntrTo.State == ConnectionState.Open) { odbcTransaction.Commit(); cntrTo.Close(); }
	                    cntrTo.Close();
                	}
                	catch (Exception e)
                	{
                		MainForm.OnWindow(this, delegate { tbLog.Text = e.Message + Environment.NewLine + tbLog.Text; });
                	}
                }

                // Runs on every exit, including aborts, so the buttons return to their idle state
                // and the start and stop times are logged.
                if (boolStartTest) StopTest();
                else StopExport();
                MainForm.OnWindow(this, delegate
                {
                    tbLog.Text =
                        "Start " + dtStart.ToLongTimeString() +
                        " Stop " + DateTime.Now.ToLongTimeString() + Environment.NewLine +
                        tbLog.Text;
                });
            }        
        }
        
        /// <summary>
        /// Copies one table on the worker thread. It selects every column from the chosen source
        /// table and inserts each row into the chosen target table through one transaction on the
        /// target, which is committed or rolled back in the finally block as in
        /// StartExportFromScenario.
        /// </summary>
        void StartingExport()
        {
            OdbcConnection cntrFrom = null;
            OdbcConnection cntrTo   = null;
            OdbcDataReader rdrFrom = null;
            OdbcTransaction odbcTransaction = null;
            DateTime dtStart = DateTime.Now;
            string strSelect;
            // Converted to a number here and cast back at BeginTransaction, so the transaction
            // runs at ReadCommitted.
            int isolationLevel = Convert.ToInt16(IsolationLevel.ReadCommitted);
            
            try
            {
                string strFrom = null;
                // The connection string is read from the controls inside the delegate and used on
                // the next line, as in the scenario run.
                MainForm.OnWindow(this, delegate { strFrom = "pwd=" + tbFromPwd.Text + ";UID=" + tbFromUser.Text + ";DSN=" + cboxFromDsn.Text; });
                cntrFrom = new OdbcConnection(strFrom);
                if(boolStartTest) 	StartTest();
                else StartExport();
                
                try { cntrFrom.Open(); }
                catch (Exception e)
                {
                	MainForm.OnWindow(this, delegate { tbLog.Text = e.Message + Environment.NewLine + tbLog.Text; });
                	thrExport.Abort();
                	if (boolStartTest) StopTest();
                	else StopExport();
                    return;
                }
                
                string strTo = null;
                MainForm.OnWindow(this, delegate { strTo = "pwd=" + tbToPwd.Text + ";UID=" + tbToUser.Text + ";DSN=" + cboxToDsn.Text; });
                cntrTo = new OdbcConnection(strTo);
                try { cntrTo.Open(); }
                catch (Exception e)
                {
                	MainForm.OnWindow(this, delegate { tbLog.Text = e.Message + Environment.NewLine + tbLog.Text; });
                	cntrTo.Close();
                	thrExport.Abort();
                	if (boolStartTest) StopTest();
                	else StopExport();
                    return;
                }
                strSelect = null;
                string strInsert = null;
                // With cbNameInLimiter checked, the table name is wrapped in square brackets. The
                // filter text is appended as given after " where ", and only when it is not blank.
                // The insert's start is read with it, once for the run.
                MainForm.OnWindow(this, delegate
                {
                    // The insert names no columns, so the values must follow the order of the
                    // target table's columns. The select uses *, so each row supplies them in the
                    // source table's column order.
                    strInsert = "insert into " + cboxToTable.Text.Trim() + " values ( ";
                    if (cbNameInLimiter.Checked) strSelect = "select * from [" + cboxTableFrom.Text + "]" + (tbWhereForTable.Text.Trim() != "" ? " where " + tbWhereForTable.Text.Trim() : "");
                    else strSelect = "select * from " + cboxTableFrom.Text + (tbWhereForTable.Text.Trim() != "" ? " where " + tbWhereForTable.Text.Trim() : "");
                });
                OdbcCommand cmdFrom = new OdbcCommand(strSelect, cntrFrom);
                
                string strBody = "";
                rdrFrom = null;
                try
                {
                    rdrFrom = cmdFrom.ExecuteReader();
                }
                catch (Exception e)
                {
                	MainForm.OnWindow(this, delegate { tbLog.Text = e.Message + Environment.NewLine + tbLog.Text; });
                    cntrFrom.Close();
                    cntrTo.Close();
                    thrExport.Abort();
                    if (boolStartTest) StopTest();
                    else StopExport();
                    return;
                }
                OdbcCommand odbcCommand = new OdbcCommand("", cntrTo);
                	// The transaction is begun only after the source reader opens. If the select
                	// fails, odbcTransaction stays null, which the rollback check in the finally
                	// block allows for.
                	odbcTransaction = cntrTo.BeginTransaction((IsolationLevel)isolationLevel);
                	odbcCommand.Transaction = odbcTransaction;
                int countRecord = 0;
                while (rdrFrom.Read())
                {
                    // The row's statement restarts from the insert text. For example, a row
                    // holding 5 and 'x' gives "insert into T values ( 5,'x',"; the trailing comma
                    // is trimmed below.
                    strBody = strInsert;
                    for (int i = 0; i < rdrFrom.FieldCount; i++)
                    {
                         // NULL, text and dates are handled as in the scenario run. Every other value
                         // goes in unquoted in the invariant culture.
                         if (rdrFrom.GetValue(i) == DBNull.Value) strBody += "null,";
                         else if (rdrFrom.GetDataTypeName(i).ToUpper()=="CHAR" ||
                             rdrFrom.GetDataTypeName(i).ToUpper()=="STRING"   
                             ||rdrFrom.GetValue(i).GetType().FullName.ToUpper().IndexOf("STRING")!=-1
                             ||rdrFrom.GetValue(i).GetType().FullName.ToUpper().IndexOf("TEXT")!=-1
                            ) strBody = strBody + "'" + rdrFrom.GetString(i).Trim().Replace("'", "''") + "',";
                            else if (rdrFrom.GetValue(i).GetType().FullName.ToUpper().IndexOf("DATETIME")!=-1) strBody = strBody + "'" + ((DateTime)rdrFrom.GetValue(i)).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF") + "',";
                            else strBody = strBody + Convert.ToString(rdrFrom.GetValue(i), System.Globalization.CultureInfo.InvariantCulture) + ",";
                    }
                    // Removes the final comma and closes the parenthesis, giving "insert into T
                    // values ( 5,'x')".
                    strBody = strBody.Substring(0, strBody.Length - 1) + ")";
                    odbcCommand.CommandText = strBody;
                    try
                    {
                        odbcCommand.ExecuteNonQuery();
                        countRecord++;
                        // Progress is logged every nudBS rows, as in the scenario run. A batch
                        // size of 0 gives no progress lines.
                        MainForm.OnWindow(this, delegate { if (nudBS.Value>0 && countRecord % nudBS.Value == 0) tbLog.Text = " inserting " + countRecord.ToString() + Environment.NewLine + tbLog.Text; });
                    }
                    catch (Exception e)
                    {
                    	MainForm.OnWindow(this, delegate { tbLog.Text = e.Message + Environment.NewLine + tbLog.Text; });
                        thrExport.Abort();
                        if (boolStartTest) StopTest();
                        else StopExport();
                        return;
                    }
                    // In test mode the loop stops after the first inserted row. The abort makes
                    // the finally block roll it back.
                    if (boolStartTest)
                            {
                                MainForm.OnWindow(this, delegate { tbLog.Text = " rollback..." + Environment.NewLine + tbLog.Text; });
                                thrExport.Abort();
                                if (boolStartTest) StopTest();
                                else StopExport();
                                break;
                            }
                }
                MainForm.OnWindow(this, delegate { tbLog.Text = countRecord.ToString() + " records Ok!" + Environment.NewLine + tbLog.Text; });
            }
            finally
            {
                if (rdrFrom != null) rdrFrom.Close();
                if (cntrFrom != null) cntrFrom.Close();
                if (cntrTo != null)
                {
                    // An aborted run, such as a test, a stop or a failure, rolls back. A normal
                    // end commits, but only while the target connection is still open.
                    if (thrExport.ThreadState == ThreadState.AbortRequested && odbcTransaction!=null) odbcTransaction.Rollback();
                        else if (cntrTo.State == ConnectionState.Open) { odbcTransaction.Commit(); cntrTo.Close(); }
                    cntrTo.Close();
                        
                }
                if (boolStartTest) StopTest();
                else StopExport();
                MainForm.OnWindow(this, delegate
                {
                    tbLog.Text =
                        "Start " + dtStart.ToLongTimeString() +
                        " Stop " + DateTime.Now.ToLongTimeString() + Environment.NewLine +
                        tbLog.Text;
                });
            }
        }
        /// <summary>
        /// Runs on its own thread when Stop is clicked. It aborts the worker and waits up to ten
        /// seconds for the worker's finally block to roll back and close connections. It then logs
        /// the break and resets whichever button pair matches the current mode.
        /// </summary>
        void BreakExport()
        {
        	thrExport.Abort();
			thrExport.Join(TimeSpan.FromSeconds(10));
			MainForm.OnWindow(this, delegate { tbLog.Text = "Break export " + Environment.NewLine + tbLog.Text; });
			if (boolStartTest)
			{
				StopTest();
				return;
			}
			StopExport();
        }

        /// <summary>
        /// Clears every line from the log box.
        /// </summary>
        void btCearLog_Click(object sender, EventArgs e)
        {
            tbLog.Text = "";
        }
        
        /// <summary>
        /// Aborts and waits for any running worker, then copies the current control values into the
        /// public fields so the caller can read them after the form closes.
        /// </summary>
        void FormExport_FormClosing(object sender, FormClosingEventArgs e)
        {
        	if (thrExport != null && thrExport.IsAlive)
        	{
        		// The worker is aborted, so it rolls back, and waited for while its log lines
        		// reach the form.
        		thrExport.Abort();
        		while (!thrExport.Join(50)) Application.DoEvents();
        	}
        	// Resets the Export and Test buttons whenever a run has been started since the form
        	// opened, even if it has already ended.
        	if (thrExport != null) StopExport();
        	// Empty DSN text is kept as an empty string, so the caller gets "" rather than null.
        	if (this.cboxFromDsn.Text != null) this.strDsnFrom = this.cboxFromDsn.Text;
        	else this.strDsnFrom = "";
            if (this.cboxToDsn.Text != null) this.strDsnTo = this.cboxToDsn.Text;
            else this.strDsnTo = "";
            this.strLoginFrom = tbFromUser.Text;
            this.strLoginTo = tbToUser.Text;
            this.strPwdFrom = tbFromPwd.Text;
            this.strPwdTo = tbToPwd.Text;            
            this.strWhereForTable = tbWhereForTable.Text;
            this.strTableFrom = cboxTableFrom.Text;
            this.strTableTo = cboxToTable.Text;
            // Stored as "1" or "0", the same form the constructor reads.
            this.boolUseScenario = cboxUseScenario.Checked ? "1" : "0";
        }

        /// <summary>
        /// Test mode disables Export and Exit and relabels Test as Stop. A second click on it then
        /// reaches the Stop branch of btExport_Click.
        /// </summary>
        void StartTest()
        {
            MainForm.OnWindow(this, delegate
            {
                btCancel.Enabled = false;
                btExport.Enabled = false;
                btTest.Text = "Stop";
            });
        }
        /// <summary>
        /// Undoes StartTest: Export and Exit are enabled again and the button reads "Test" again.
        /// </summary>
        void StopTest()
        {
            MainForm.OnWindow(this, delegate
            {
                btCancel.Enabled = true;
                btExport.Enabled = true;
                btTest.Text = "Test";
            });
        }
        /// <summary>
        /// Export mode disables Test and Exit and relabels Export as Stop, so the same button can
        /// be used to stop the run.
        /// </summary>
        void StartExport()
        {
            MainForm.OnWindow(this, delegate
            {
                btCancel.Enabled = false;
                btTest.Enabled = false;
                btExport.Text = "Stop";
            });
        }
        /// <summary>
        /// Undoes StartExport: Test and Exit are enabled again and the button reads "Export" again.
        /// </summary>
        void StopExport()
        {
            MainForm.OnWindow(this, delegate
            {
                btCancel.Enabled = true;
                btTest.Enabled = true;
                btExport.Text = "Export";
            });
        }
        
        /// <summary>
        /// Sets the Export-mode buttons directly, with no OnWindow call. True restores the idle
        /// labels and enables Test and Exit; false shows Stop and disables only Exit.
        /// </summary>
        void KeyBtn(bool boolKey)
        {
            if (boolKey == true)
            {
                btExport.Text = "Export";
                btCancel.Enabled = true;
                btTest.Enabled = true;
            }
            else
            {
                btExport.Text = "Stop";
                btCancel.Enabled = false;
            }
        }
        
        /// <summary>
        /// Does the same for the Test-mode buttons: true restores "Test" and enables Export and
        /// Exit; false shows Stop and disables only Exit.
        /// </summary>
        void KeyBtnTest(bool boolKey)
        {
            if (boolKey == true)
            {
                btTest.Text = "Test";
                btCancel.Enabled = true;
                btExport.Enabled = true;                
            }
            else
            {
                btTest.Text = "Stop";
                btCancel.Enabled = false;
            }
        }
        
        /// <summary>
        /// Clears both table names and switches between the two modes. Scenario mode enables only
        /// the scenario button and disables the table, filter and bracket controls; single-table
        /// mode does the reverse.
        /// </summary>
        void cboxUseScenario_CheckStateChanged(object sender, EventArgs e)
        {
            cboxTableFrom.Text = "";
            cboxToTable.Text = "";
            if (cboxUseScenario.Checked)
            {
                cboxTableFrom.Enabled = false;
                cboxToTable.Enabled = false;
                btReadTableFrom.Enabled = false;
                btReadTableTo.Enabled = false;
                btScenario.Enabled = true;
                tbWhereForTable.Enabled = false;
                cbNameInLimiter.Enabled = false;
            }
            else
            {
                cbNameInLimiter.Enabled = true;
                cboxTableFrom.Enabled = true;
                cboxToTable.Enabled = true;
                btReadTableFrom.Enabled = true;
                btReadTableTo.Enabled = true;
                btScenario.Enabled = false;
                tbWhereForTable.Enabled = true;
            }

        }

        /// <summary>
        /// Opens the scenario file, relative to the current working directory, in a non-modal
        /// viewer, passing the mail settings along. If the viewer's constructor throws, the message
        /// is shown in a box and no viewer opens.
        /// </summary>
        void btScenario_Click(object sender, EventArgs e)
        {
            SqlTools.WindowsForms.DViewer viewer = null;
        	try { viewer = new SqlTools.WindowsForms.DViewer("Settings\\ScenarioExport.xml", this.SMTPServer, this.mailAddress); }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
            if (viewer != null) viewer.Show();
        }

        void btCancel_Click(object sender, EventArgs e)
        {
        	// Closing goes through FormExport_FormClosing, which stops any running worker and
        	// saves the settings.
        	this.Close();
        }

        /// <summary>
        /// Passes btTest as the sender, so btExport_Click sees the name "btTest" and runs in test
        /// mode. The null event args are never read there.
        /// </summary>
        void btTest_Click(object sender, EventArgs e)
        {
            btExport_Click(btTest,null);
        }
        void btEditScript_Click(object sender, EventArgs e)
        {
          
        }
    }
}

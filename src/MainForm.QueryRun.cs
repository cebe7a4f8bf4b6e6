/*
 * Runs the SQL typed in tbQuery against an ODBC data source on a worker thread. It shows each
 * result set in listboxResult and writes it to the text file named by fresult. The same run button
 * starts Listen on tQuery, or, while that thread is alive, aborts it through Stop. Listen shares
 * sqlConnection, myCommandSql, myTrans and startTransaction with the transaction handlers such as
 * rollbackToolStripMenuItem_Click, so a connection and its transaction can outlive one run and
 * serve the next. Menu handlers save or load the query and results, and two routines check an
 * activation code kept in files.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.Data.Odbc;
using EncryptProvider;

namespace SqlTools
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// WinForms common dialogs such as SaveFileDialog and OpenFileDialog, used below, need the
        /// single-threaded apartment this attribute sets.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                // Worker threads still read some controls directly (they set controls and show
                // message boxes through OnWindow), so cross-thread checks are switched off for the
                // whole application.
                Control.CheckForIllegalCrossThreadCalls = false;
                Application.Run(new MainForm());
            }
            catch (Exception e1)
            {
                // Any exception that escapes the message loop, including one thrown while MainForm
                // is being constructed, ends the program after this message box.
                MessageBox.Show(e1.Message);
            }
        }
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not when the finalizer calls
            // with disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void runScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no DSN chosen yet, the DSN dialog handler runs first, and the run then goes on
            // with whatever value it leaves in dsn.
            if(dsn=="")
                this.changeSystemDSNToolStripMenuItem_Click(this,new EventArgs());
            
            // Trim makes a query of only whitespace count as empty.
            if (tbQuery.Text.Trim() == "")
            {
                MessageBox.Show("Empty query", "Sorry");
                return;
            }

            // The same button either starts a run or breaks one, depending on whether the previous
            // worker is still alive.
            if (tQuery == null || !tQuery.IsAlive)
            {
                // tQuery keeps the worker so that a later click can find and abort it; Listen's
                // finally block also tests it.
                tQuery = new Thread(new ThreadStart(Listen));
                tQuery.Start();
            }
            else
            {
                try
                {
                    // Stop runs on its own thread because it joins the worker, and the worker's
                    // finally block calls Invoke onto the UI thread. A join from the UI thread
                    // would leave both threads waiting until the join's timeout.
                    new Thread(new ThreadStart(Stop)).Start();
                }
                catch { }
            }
        }
        private void Stop()
        {
            // The button is disabled first, so further clicks cannot start another Stop while this
            // one waits.
            OnWindow(this, delegate { toolStripButton2.Enabled = false; });
            // Abort raises ThreadAbortException inside Listen, which catches it. Listen's finally
            // block still closes the reader and the file and restores the buttons.
            tQuery.Abort();
            // Waits at most ten seconds; after that the status text is set whether or not the
            // worker has ended.
            tQuery.Join(TimeSpan.FromSeconds(10));
            OnWindow(this, delegate { stbMain.Text = "Break query ..."; });
        }
        /// <summary>
        /// Runs a worker thread's statements that set or read controls on the thread of the
        /// control's window, as Mono's WinForms does not marshal them itself; a worker that ends
        /// after the window is gone skips them. An exception of the statements reaches the worker
        /// as itself, not wrapped by Mono's Invoke.
        /// </summary>
        internal static void OnWindow(Control control, MethodInvoker statements)
        {
            try
            {
                if (control.FindForm().IsHandleCreated) control.Invoke(statements);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
        private void SetTab()
        {
            // Index 1 is the result tab, the one whose listboxResult saveQueryOrResult_Click
            // writes out.
            tabControl1.Focus();
            tabControl1.SelectTab(1);
        }
        /// <summary>
        /// Body of a run, started by runScriptToolStripMenuItem_Click on tQuery. It captures the
        /// SQL, prepares or reuses sqlConnection, runs beginScript, opens the result file, then
        /// executes the statements and formats every result set as text. newConnection records
        /// whether the connection was made during this run, which decides whether a new command and
        /// transaction are created. beginScriptRun keeps the begin script from running twice. SW is
        /// declared outside the try so that the finally block can close it and restore the toolbar
        /// on every exit.
        /// </summary>
        private void Listen()
        {
            bool newConnection=true;
            bool beginScriptRun=false;
            StreamWriter SW = null;
            try
            {
                string SQL = "";
                // Reads and sets the controls in a single Invoke, so the SQL is captured on the UI
                // thread before the worker goes on. A selection, if there is one, runs instead of
                // the whole text.
                OnWindow(this, delegate
                {
                    // Transaction commands stay disabled while a run is in progress; the finally
                    // block enables the set that matches startTransaction.
                    beginTransactionToolStripMenuItem.Enabled = false;
                    commitToolStripMenuItem.Enabled = false;
                    rollbackToolStripMenuItem.Enabled = false;
                    toolStripButton10.Enabled = false;
                    toolStripButton11.Enabled = false;
                    toolStripButton12.Enabled = false;

                    if (tbQuery.SelectedText == "")
                    {
                        SQL = tbQuery.Text;
                    }
                    else
                    {
                        SQL = tbQuery.SelectedText;
                    }
                    // Red marks a running query; it turns yellow once a reader returns and green
                    // when the run ends.
                    toolStripButton2.BackColor = Color.Red;
                });
                
                // если  нет соединения то создать его
                string PARAMV;
                if (sqlConnection == null)
                {
                    // The connection string is built from the stored pwd, login and dsn fields; an
                    // empty login or password goes in as an empty value.
                    PARAMV = "pwd=" + pwd + ";UID=" + login + ";DSN=" + dsn;
                    sqlConnection = new OdbcConnection(PARAMV);
                    try
                    {
                        sqlConnection.Open();
                    }
                    catch (OdbcException E)
                    {
                        // E is captured by the anonymous method, so the message box on the UI
                        // thread shows this worker's error.
                        OnWindow(this, delegate { MessageBox.Show(E.Message + ", can not connection DSN"); });
                        return;
                    }
                    // On a fresh connection a failing begin script closes the connection through
                    // rollbackToolStripMenuItem_Click before returning.
                    if (beginScript.Trim() != "")
                    {
                        // On a new connection the begin script runs with no transaction, since
                        // myTrans is begun only further down.
                        myCommandSql = new OdbcCommand(beginScript, sqlConnection);
                        try
                        {
                            myCommandSql.ExecuteNonQuery();
                        }
                        catch (OdbcException E)
                        {
                            OnWindow(this, delegate { MessageBox.Show(E.Message + ", " + "can not run begin script"); });
                            OnWindow(this, delegate { rollbackToolStripMenuItem_Click(null, null); });
                            return;
                        }
                        beginScriptRun = true;
                    }

                }
                else if (sqlConnection != null)
                {
                    // Reuse path: newConnection stays false unless the old connection turns out to
                    // be closed.
                    newConnection = false;
                    // Any state other than Open or Closed falls through both branches, so the
                    // connection object is reused as it is and newConnection stays false.
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        // Outside a transaction an open connection is closed and reopened, so each
                        // run starts a fresh session. Inside a transaction it is kept open so that
                        // myTrans stays usable.
                        if (!startTransaction)
                        {
                            sqlConnection.Close();
                            try
                            {
                                sqlConnection.Open();
                            }
                            catch (OdbcException E)
                            {
                                OnWindow(this, delegate { MessageBox.Show(E.Message + ", can not connection DSN"); });
                                return;
                            }
                        }
                    }
                    else if (sqlConnection.State == ConnectionState.Closed)
                    {
                        // A closed connection is replaced by a new object, which counts as new for
                        // the command and the transaction. beginScriptRun is still false here, so
                        // the begin script runs in the shared block below.
                        newConnection = true;
                        PARAMV = "pwd=" + this.pwd + ";UID=" + this.login + ";DSN=" + dsn;
                        sqlConnection = new OdbcConnection(PARAMV);
                        try
                        {
                            sqlConnection.Open();
                        }
                        catch (OdbcException E)
                        {
                            OnWindow(this, delegate { MessageBox.Show(E.Message + ", can not connection DSN"); });
                            return;
                        }
                    }
                }

                //До выполннения запроса выполняем beginScript
                // (once: a new connection above has run it already)
                if (beginScript.Trim() != "" && !beginScriptRun)
                {
                    // When newConnection is false, this command object is the one kept below, with
                    // only its text replaced by the query.
                    myCommandSql = new OdbcCommand(beginScript, sqlConnection);
                    // Inside an open transaction the script, and the query that reuses this
                    // command below, run in that transaction.
                    if (!newConnection && startTransaction) myCommandSql.Transaction = myTrans;
                    try
                    {
                        myCommandSql.ExecuteNonQuery();
                    }
                    catch (OdbcException E)
                    {
                        OnWindow(this, delegate { MessageBox.Show(E.Message + ", can not run begin script"); });
                        // A failed begin script is rolled back through the menu handler and ends
                        // the run; the finally block still runs.
                        OnWindow(this, delegate { rollbackToolStripMenuItem_Click(null, null); });
                        return;
                    }
                }
                // Set to null so that the finally block only closes a reader opened during this
                // run; Close on null throws there and the exception is ignored.
                sqlReader = null;
                // A new command, and a transaction if requested, is created only on a new
                // connection. A reused connection keeps the previous command object (the begin
                // script's, if any) and its Transaction, changing only the text.
                if (newConnection)
                {
                    myCommandSql = new OdbcCommand(SQL, sqlConnection);
                    if (startTransaction)
                    {
                        // TIL is converted to an integer and cast straight to IsolationLevel, so
                        // it must hold the numeric value of one of that enum's members, for
                        // example 4096 for ReadCommitted.
                        myTrans = sqlConnection.BeginTransaction(
                        (System.Data.IsolationLevel)Convert.ToInt32(TIL)
                        );
                        myCommandSql.Transaction = myTrans;
                    }
                }
                else if (!newConnection)
                {
                    myCommandSql.CommandText = SQL;
                }

                // SQL_TEMP starts with the whole command text. analysisOfTheLine below receives it
                // and the command by reference, and each pass of the loop runs the command in the
                // state that call leaves it.
                String SQL_TEMP = myCommandSql.CommandText;

                //Открываем файл для записи результата
                for (int i = 1; ; i++)
                {
                    // After 999 failed attempts a message is shown and the loop ends with SW still
                    // null.
                    if (i >= 1000)
                    {
                        OnWindow(this, delegate { MessageBox.Show("Ошибка создания " + fresult); });
                        break;
                    }
                    // fresult is first tried as it is. On each failure the counter's digits are
                    // added to the name already grown, so "r.txt" becomes "r.txt1", then
                    // "r.txt12", then "r.txt123". The changed name stays in fresult for later
                    // runs.
                    try
                    {
                        SW = new StreamWriter(fresult, false, Encoding.Default);
                        break;
                    }
                    catch
                    {
                        fresult += i.ToString().Trim();
                    }
                }
               
                //выполняем запрос
                countSelect = 0;

                // MAX_COUNT_RECORD caps the rows printed for each result set. 0 means no cap, and
                // text that is not a number also gives 0.
                int MAX_COUNT_RECORD = 0;
                OnWindow(this, delegate
                {
                    listboxResult.Items.Clear();
                    try
                    {
                        MAX_COUNT_RECORD = Convert.ToInt32(tstbMaxCountRecord.Text);
                    }
                    catch
                    {
                        MAX_COUNT_RECORD = 0;
                    }

                    // With blob display on and no cap set, the cap is forced to 5 and written back
                    // into the box, so binary values are collected for at most 5 rows per result
                    // set.
                    if (showBlobFieldToolStripMenuItem.Checked && MAX_COUNT_RECORD == 0)
                    {
                        MAX_COUNT_RECORD = 5;
                        tstbMaxCountRecord.Text = "5";
                    }
                });
                
                // Each pass executes one command. A failed execution rolls back, closes the
                // connection and ends the run, so the statements after it are not attempted.
                while (analysisOfTheLine(ref SQL_TEMP, ref myCommandSql) == true)
                {
                    try
                    {                    
                        sqlReader = myCommandSql.ExecuteReader();
                        // countSelect counts the successful executions in this run.
                        countSelect ++;
                    }
                    catch (Exception E)
                    {
                        try
                        {
                            OnWindow(this, delegate { MessageBox.Show(E.Message + ", can not run query"); });
                            // myTrans may be null or may belong to an earlier transaction; any
                            // exception from Rollback is ignored.
                            myTrans.Rollback();
                        }
                        catch
                        {
                        }
                        // Closing the connection ends any transaction, so startTransaction and the
                        // transaction buttons go back to the no-transaction state.
                        if (sqlConnection.State == ConnectionState.Open)
                        {
                            sqlConnection.Close();
                            startTransaction = false;
                            OnWindow(this, delegate
                            {
                                beginTransactionToolStripMenuItem.Enabled = true;
                                commitToolStripMenuItem.Enabled = false;
                                rollbackToolStripMenuItem.Enabled = false;
                                toolStripButton10.Enabled = true;
                                toolStripButton11.Enabled = false;
                                toolStripButton12.Enabled = false;
                            });
                        }
                        // The return still passes through the outer finally, which closes the file
                        // and, with startTransaction now false, closes the connection again.
                        return;
                    }

                    OnWindow(this, delegate
                    {
                        toolStripButton2.BackColor = Color.Yellow;
                        tbHeader.Visible = false;
                    });
                    try
                    {
                        // Makes one pass per result set, moving on with NextResult. The widths in
                        // Aresult, the row count and the blob lists start fresh for each result
                        // set.
                        do
                        {
                            // Aresult holds one width per column, indexed like the reader's
                            // fields. The widths are set on the first row and used to pad or cut
                            // every value.
                            Aresult = new ArrayList();
                            bool first = true;
                            int count = 0;
                            //активизировать вкладку результата
                            if (countSelect == 1)
                            {
                                // Runs SetTab on the UI thread through the tab control's Invoke.
                                // While countSelect is 1, this happens for each result set of the
                                // first statement.
                                this.tabControl1.Invoke(new setTab(SetTab));
                            }


                            // alBlobCount[0] collects the indexes of binary columns, and
                            // alBlobCount[n + 1] collects the binary values of row n.
                            alBlobCount = new ArrayList();
                            while (sqlReader.Read())
                            {

                                // Read first line
                                string value = "";
                                int needLen = 0;

                                //найти длину полей и вывести их
                                if (first)
                                {
                                    // The header is built when the first row is read, so a result
                                    // set with no rows writes no header and reports 0 records
                                    // below.
                                    for (int i = 0; i < sqlReader.FieldCount; i++)
                                    {

                                        int lenField;
                                        // Text columns get width formatText, binary columns the
                                        // length of "SYSTEM.BYTE[]", and all others formatNumeric.
                                        // The GetValue test also counts any column whose first
                                        // value has a runtime type name containing STRING.
                                        if (
                                            sqlReader.GetDataTypeName(i).ToUpper() == "CHAR" ||
                                            sqlReader.GetDataTypeName(i).ToUpper() == "STRING" ||
                                            sqlReader.GetValue(i).GetType().FullName.ToUpper().IndexOf("STRING") != -1)
                                        {
                                            lenField = formatText;
                                        }
                                        else if (sqlReader.GetFieldType(i).FullName.ToUpper().IndexOf("BYTE[]") >= 0)
                                        {
                                            if (this.showBlobFieldToolStripMenuItem.Checked)
                                            {
                                                //добавляем в alBlobCount(0)
                                                if (alBlobCount.Count == 0)
                                                {
                                                    alBlobCount.Add(new ArrayList());
                                                }
                                                ((ArrayList)alBlobCount[0]).Add(i);
                                            }
                                            lenField = "SYSTEM.BYTE[]".Length;
                                        }
                                        else
                                            lenField = formatNumeric;

                                        // A column name longer than the default widens the column,
                                        // so the header always fits: a 13-character name with
                                        // formatNumeric 10 gives width 13.
                                        if (sqlReader.GetName(i).Trim().Length > lenField)
                                            lenField = sqlReader.GetName(i).Trim().Length;

                                        Aresult.Add(lenField);
                                        // Substring succeeds only when the name is exactly
                                        // lenField long. A shorter name throws and the catch pads
                                        // it instead, so "ID" in a width of 10 becomes "ID"
                                        // followed by eight spaces.
                                        try
                                        {
                                            value += " " + sqlReader.GetName(i).Trim().Substring(0, lenField) + "";
                                        }
                                        catch
                                        {
                                            value += " " + sqlReader.GetName(i).PadRight(lenField, ' ') + "";
                                        }
                                        // needLen adds one per column for the leading space, so
                                        // two columns of widths 10 and 13 give a rule of 25
                                        // dashes.
                                        needLen += lenField + 1;

                                    }
                                    first = false;
                                    // The header shows on screen only in fixed-width mode with
                                    // headers turned on, but it is written to the file in every
                                    // mode.
                                    if (fixLength == "1" && printHeaders == "1")
                                    {
                                        OnWindow(this, delegate
                                        {
                                            listboxResult.Items.Add(value);
                                            listboxResult.Items.Add("".PadRight(needLen, '-'));
                                        });
                                    }

                                    SW.WriteLine(value);
                                    SW.WriteLine("".PadRight(needLen, '-'));
                                }

                                value = "";
                                //Добавить значения полей
                                for (int i = 0; i < sqlReader.FieldCount; i++)
                                {
                                    Type TypeReader = sqlReader.GetFieldType(i);
                                   
                                    // fixLength "1" selects fixed-width columns. Any other value
                                    // writes delimited text: prefix, the trimmed value and suffix
                                    // for each field, with separator between fields but not after
                                    // the last one.
                                    if (fixLength == "1")
                                    {
                                        if (TypeReader.FullName.ToUpper().IndexOf("BYTE[]") >= 0 && this.showBlobFieldToolStripMenuItem.Checked)
                                        {
                                            // Adds the list for the current row when index count +
                                            // 1 does not exist yet. On the first row count is 0
                                            // and Count is 1 from the index list, so index 1 is
                                            // created.
                                            if (alBlobCount.Count - 1 <= count)
                                            {
                                                this.alBlobCount.Add(new ArrayList());
                                            }
                                            ((ArrayList)alBlobCount[count + 1]).Add(sqlReader.GetValue(i));
                                        }


                                        // DBNull prints as "null" fitted to the column width, and
                                        // continue skips the normal formatting for that field.
                                        if (sqlReader.GetValue(i) == DBNull.Value)
                                        {
                                            try
                                            {
                                                value = value + " " + "null".Substring(0, (int)Aresult[i]);
                                            }
                                            catch
                                            {
                                                value = value + " " + "null".PadRight((int)Aresult[i], ' ');
                                            }
                                            continue;
                                        }

                                        // Values longer than the width are cut by Substring.
                                        // Shorter ones make Substring throw and are padded, so in
                                        // width 3 "12345" prints as "123" and "7" as "7" followed
                                        // by two spaces.
                                        try
                                        {
                                            value = value + " " + sqlReader.GetValue(i).ToString().Substring(0, (int)Aresult[i]);
                                        }
                                        catch
                                        {
                                            value = value + " " + sqlReader.GetValue(i).ToString().PadRight((int)Aresult[i], ' ');
                                        }
                                    }
                                    else if (i < (sqlReader.FieldCount - 1))
                                    {
                                        value += prefix + sqlReader.GetValue(i).ToString().Trim() + suffix + separator;
                                    }
                                    else
                                    {
                                        value += prefix + sqlReader.GetValue(i).ToString().Trim() + suffix;  
                                    }

                                }
                                // count numbers the row just finished; it drives the status text,
                                // the trial limit and the cap.
                                count++;
                                SW.WriteLine(value);
                                OnWindow(this, delegate
                                {
                                    this.stbMain.Text = "Records :" + count.ToString();
                                    listboxResult.Items.Add(value);
                                });
                            
                                // In the trial version each result set stops after 20 rows, and a
                                // note is added to the list.
                                if (Constant.Version == Constant.enVersion.Trial && count >= 20)
                                {
                                    OnWindow(this, delegate { listboxResult.Items.Add(" Trial Version, viewing only " + 20 + " records"); });
                                    break;
                                }

                                // The cap applies to each result set separately, because count
                                // restarts for every one.
                                if (MAX_COUNT_RECORD != 0 && count >= MAX_COUNT_RECORD)
                                    break;
                            }
                            // Runs on the UI thread, file writes included, so each file line and
                            // list line are written together. RecordsAffected is -1 for a SELECT,
                            // so data changes report the affected count, while queries report the
                            // rows actually printed, which the cap or the trial limit may have cut
                            // short.
                            OnWindow(this, delegate
                            {
                                //Если была транзакция то вывиодить информацию об изменении, влиянии на данных и т.д.
                                if (sqlReader.RecordsAffected >= 0)
                                {
                                    SW.WriteLine(" " + sqlReader.RecordsAffected.ToString() + " " + "records was change,inserted,deleted");
                                    listboxResult.Items.Add(sqlReader.RecordsAffected.ToString() + " " + "records was change,inserted,deleted");
                                }
                                else
                                {
                                    SW.WriteLine(" " + count.ToString() + " " + "records was selected");
                                    listboxResult.Items.Add(count.ToString() + " " + "records was selected");
                                }
                                listboxResult.Items.Add(" ");
                            });
                        } while (sqlReader.NextResult());
                    }
                    catch (OdbcException E)
                    {
                        // A read error ends the run. The reader is closed in the finally below and
                        // again in the outer finally, where any exception from closing is ignored.
                        OnWindow(this, delegate { MessageBox.Show(E.Message + " Database read error !"); });
                        return;
                    }
                    finally
                    {
                        // Each statement's reader is closed before the loop executes the next
                        // statement.
                        sqlReader.Close();
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception E)
            {
                // Any other error ends the run with its message; the finally block then restores
                // the buttons.
                OnWindow(this, delegate { MessageBox.Show(E.Message); });
            }
            finally
            {
                // Both closes are guarded because sqlReader or SW may be null or already closed,
                // depending on where the run stopped.
                try
                {
                    sqlReader.Close();
                }
                catch { }
                try
                {
                    SW.Close();
                }
                catch { }
                OnWindow(this, delegate
                {
                    // Outside a transaction the connection is closed after every run and the
                    // begin-transaction commands are enabled again.
                    if (!startTransaction)
                    {
                        beginTransactionToolStripMenuItem.Enabled = true;
                        commitToolStripMenuItem.Enabled = false;
                        rollbackToolStripMenuItem.Enabled = false;
                        toolStripButton10.Enabled = true;
                        toolStripButton11.Enabled = false;
                        toolStripButton12.Enabled = false;
                        sqlConnection.Close();
                    }
                    else if (tQuery == null)
                    {
                        // With a transaction open and tQuery null, the transaction is rolled back
                        // through the menu handler, and any error from it is ignored.
                        try
                        {
                            rollbackToolStripMenuItem_Click(null, null);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // Otherwise the transaction stays open and only commit and rollback are
                        // offered.
                        beginTransactionToolStripMenuItem.Enabled = false;
                        commitToolStripMenuItem.Enabled = true;
                        rollbackToolStripMenuItem.Enabled = true;
                        toolStripButton10.Enabled = false;
                        toolStripButton11.Enabled = true;
                        toolStripButton12.Enabled = true;
                    }

                    // Enables the run button again after Stop disabled it; green marks the run as
                    // finished.
                    if (!toolStripButton2.Enabled)
                        toolStripButton2.Enabled = true;
                    toolStripButton2.BackColor = Color.Green;
                });
            }
        } // void Listen() END

        private void btsaveQuery(object sender, EventArgs e)
        {
            // Saves the whole query text, not only a selection, in Encoding.Default, as the result
            // file uses. A cancelled dialog leaves FileName empty, so nothing is written.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Sql script|*.sql";
            dlg.Title = "Save query";
            dlg.ShowDialog();
            if (dlg.FileName != "")
            {
                StreamWriter SW = new StreamWriter(dlg.FileName, false, Encoding.Default);
                SW.WriteLine(tbQuery.Text);
                SW.Close();
            }
        }

        private void btsaveResult(object sender, EventArgs e)
        {
            // Writes one line per list entry, so the file matches the result tab as shown,
            // including the record-count lines and blank entries.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Txt file|*.txt";
            dlg.Title = "Save result";
            dlg.ShowDialog();
            if (dlg.FileName != "")
            {
                StreamWriter SW = new StreamWriter(dlg.FileName, false, Encoding.Default);
                for (int i = 0; i < listboxResult.Items.Count; i++)
                    SW.WriteLine(listboxResult.Items[i].ToString());
                SW.Close();
            }
        }

        private void saveQueryOrResult_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            // The dialog opens only on the query tab (0) or the result tab (1). On any other tab
            // FileName stays empty and nothing is saved.
            if (tabControl1.SelectedIndex == 0 || tabControl1.SelectedIndex == 1)
            {
                if (tabControl1.SelectedIndex == 0)
                    dlg.Filter = "Sql script|*.sql";
                else
                    dlg.Filter = "Text files|*.txt";
                dlg.Title = "Save query / result";
                dlg.ShowDialog();
            }
            if (dlg.FileName != "")
            {
                if (tabControl1.SelectedIndex == 0)
                {
                    StreamWriter SW = new StreamWriter(dlg.FileName, false, Encoding.Default);
                    SW.WriteLine(tbQuery.Text);
                    SW.Close();
                }
                else if (tabControl1.SelectedIndex == 1)
                {
                    StreamWriter SW = new StreamWriter(dlg.FileName, false, Encoding.Default);
                    for (int i = 0; i < listboxResult.Items.Count; i++)
                        SW.WriteLine(listboxResult.Items[i].ToString());
                    SW.Close();
                }
            }
        }

        private void btLoadQuery(object sender, System.EventArgs e)
        {
            // Lines are added to the current query text with CRLF, so loading twice joins both
            // files. The reader uses StreamReader's default encoding, unlike the saves.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Sql scripts|*.sql";
            dlg.Title = "Load query";
            dlg.ShowDialog();
            if (dlg.FileName != "")
            {
                StreamReader SR = new StreamReader(dlg.FileName);
                string line;
                while ((line = SR.ReadLine()) != null)
                {
                    tbQuery.Text += line + '\r' + '\n';
                }

                SR.Close();
            }
        }

        /// <summary>
        /// Checks an activation value against a string built from machine data and returns true
        /// when they match. It runs ipconfig /all, takes 17 characters from the first "00-", drops
        /// the dashes and adds part of the computer name in hex. The hash of that string is
        /// compared with the number on tempFile's first line. On a mismatch it shows FormCod with
        /// the string, stores the codActivation it returns in tempFile and checks again. Every
        /// failure shows a numbered error message and returns false.
        /// </summary>
        protected bool getInfo1()
        {
            try
            {
                #region Old version
                Process p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.FileName = "ipconfig.exe";
                p.StartInfo.Arguments = "/all";
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                string Config = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // Only the first "00-" in the whole output is used; without one the check fails at
                // once.
                int pos = Config.IndexOf("00-");
                if (pos == -1)
                {
                    MessageBox.Show("Error 1001;Call support@helpdesk.example");
                    return false;
                }
                string str1 = Config.Substring(pos, 17);

                // Example: "00-11-22-33-44-55" becomes "001122334455".
                string[] str2 = str1.Split('-');
                str1 = "";
                for (int i = 0; i < str2.Length; i++)
                {
                    str1 = str1 + str2[i];
                }

                string str3 = System.Windows.Forms.SystemInformation.ComputerName;
                string str4 = "";
                // Uri.HexEscape turns each character into "%" plus two hex digits, and removing
                // the "%" signs leaves only the digits: "PC1" gives "%50%43%31" and then "504331".
                for (int i = 0; i < str3.Length; i++)
                {
                    str4 = str4 + Uri.HexEscape(str3[i]);
                }
                string[] str5 = str4.Split('%');
                str3 = "";
                for (int i = 0; i < str5.Length; i++)
                {
                    str3 = str3 + str5[i];
                }

                // Takes characters 3 to 10 of the ipconfig digits and characters 1 to 4 of the
                // name's hex. With the examples above, "12233445" plus "0433" gives
                // "122334450433". A computer name of one or two characters gives fewer than five
                // hex digits, and Substring then throws into the outer catch.
                string mess = str1.Substring(3, 8) + str3.Substring(1, 4);

                StreamReader FilePath;
                try
                {
                    FilePath = new StreamReader(tempFile);
                }
                catch
                {
                    // If tempFile cannot be opened, it is created with an empty first line and the
                    // current time on the second line, then opened again.
                    StreamWriter FW;
                    try
                    {
                        FW = new StreamWriter(tempFile, false);
                        FW.WriteLine("");
                        FW.WriteLine(DateTime.Now.ToString());

                    }
                    catch
                    {
                        MessageBox.Show("Error 1005;Call support@helpdesk.example");
                        return false;
                    }
                    FW.Close();
                    FilePath = new StreamReader(tempFile);
                }

                // The hash is made non-negative before the comparison. int.GetHashCode returns the
                // value itself, so tempFile's first line must hold exactly this number.
                int segundo = mess.GetHashCode();
                if (segundo < 0) segundo = segundo * -1;
                if (segundo.GetHashCode() != Convert.ToInt64(FilePath.ReadLine().Trim()))
                {
                    FilePath.Close();
                    FormCod FC = new FormCod(mess);
                    FC.ShowDialog();
                    StreamWriter FW = new StreamWriter(tempFile, false);
                    FW.WriteLine(FC.codActivation);
                    FW.Close();
                    FilePath = new StreamReader(tempFile);
                    // The recheck compares the plain signed hash of mess with the stored code.
                    if (mess.GetHashCode() != Convert.ToInt64(FilePath.ReadLine().Trim()))
                    {
                        MessageBox.Show("Error 1003;Call support@helpdesk.example");
                        return false;
                    }
                }
                #endregion
            }
            catch
            {
                // Any exception above lands here, including a first line that is not a number.
                MessageBox.Show("Error 1004;Call support@helpdesk.example");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the same machine string as getInfo1, but returns a value of the error enumeration
        /// as a byte instead of showing messages. Stored bytes in tempFile that match the hash
        /// return error_0. Otherwise the user can enter an activation code; without a valid one,
        /// tempFile's first line is read as a start time and checked against a hash in strCSFile
        /// and against the creation days of three files. If anything in that sequence throws, for
        /// example when tempFile does not exist, the catch path offers activation again and
        /// otherwise writes a new start time to tempFile and strCSFile.
        /// </summary>
        private byte getInfo()
        {
            #region Old version
            try
            {
                Process p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.FileName = "ipconfig.exe";
                p.StartInfo.Arguments = "/all";
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                string Config = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                int pos = Config.IndexOf("00-");
                if (pos == -1)
                {
                    return (byte)error.error_1001;
                }
                StreamReader FilePath = null;
                StreamWriter FW = null;
                string str1 = Config.Substring(pos, 17);
              
                string[] str2 = str1.Split('-');
                str1 = "";
                for (int i = 0; i < str2.Length; i++)
                {
                    str1 = str1 + str2[i];
                }

                string str3 = System.Windows.Forms.SystemInformation.ComputerName;
                string str4 = "";
                for (int i = 0; i < str3.Length; i++)
                {
                    str4 = str4 + Uri.HexEscape(str3[i]);
                }
                string[] str5 = str4.Split('%');
                str3 = "";
                for (int i = 0; i < str5.Length; i++)
                {
                    str3 = str3 + str5[i];
                }


                // Padding to five characters lets Substring(1, 4) succeed for a short computer
                // name: "PC" gives "5043" and then "5043A".
                str3 = str3.PadRight(5, 'A');
                string security = str1.Substring(3, 8) + str3.Substring(1, 4);
                byte[] coding = null, decode = null;

                try
                {
                    FilePath = new StreamReader(tempFile);
                    coding = CP.hashString(security);                             
                    try
                    {
                        // The first line is read as dash-separated hex bytes, so "0A-FF" gives
                        // {10, 255}. A line that does not parse leaves decode null for the
                        // comparison below.
                        string[] tmp = FilePath.ReadLine().Trim().Split('-');
                        decode = new byte[tmp.Length];
                        for (int i = 0; i < tmp.Length; i++)
                        {
                            decode[i] = (byte)(Convert.ToInt32(tmp[i], 16));
                        }
                    }
                    catch 
                    {
                    }
                    if (Compare.CompareArray(coding, decode) == true)
                    {
                        FilePath.Close();
                        return (byte)error.error_0;
                    }
                    // On a mismatch FormCod shows the machine string. When Compare.CompareArray
                    // reports FC.codActivation equal to the hash, that code is saved as hex in
                    // tempFile and error_0 is returned.
                    FormCod FC = new FormCod(security);
                    FC.ShowDialog();
                    coding = CP.hashString(security);
                    if (Compare.CompareArray(coding, FC.codActivation) == true)
                    {
                        FilePath.Close();
                        try
                        {
                            FW = new StreamWriter(tempFile, false);
                        }
                        catch
                        {
                            return (byte)error.error_1005;
                        }
                        FW.WriteLine(Compare.ArrayToHexString(FC.codActivation));

                        FW.Close();
                        return (byte)error.error_0;
                    }
                    if (FilePath != null) 
                        FilePath.Close();
                    // Otherwise tempFile is opened again and its first line is read as the time
                    // that the catch path below writes there.
                    FilePath = new StreamReader(tempFile);

                    string StrDate = FilePath.ReadLine().Trim();
                    DateTime dat;
                    try
                    {
                        dat = Convert.ToDateTime(StrDate);
                    }
                    catch
                    {
                        FilePath.Close();
                        return (byte)error.error_1002;
                    }

                    StreamReader SR = null;
                    try
                    {
                        // strCSFile must hold the hash of that same time text. A missing file, a
                        // value that is not a number (read as 0) or a different value each give
                        // error_1002.
                        SR = new StreamReader(strCSFile);
                        int hs1;
                        try
                        {
                            hs1 = Convert.ToInt32(SR.ReadLine().Trim());
                        }
                        catch
                        {
                            hs1 = 0;
                        }
                        if (StrDate.GetHashCode() != hs1)
                        {
                            SR.Close(); FilePath.Close();

                            return (byte)error.error_1002;
                        }
                    }
                    catch
                    {
                        FilePath.Close();
                        if (SR != null)
                            SR.Close();
                        return (byte)error.error_1002;
                    }

                    // The stored time must fall within a fixed range of years; otherwise
                    // error_1002 is returned.
                    if (dat.Year >= 2006 & dat.Year <= 2020)
                    {
                        // From 30 days after the stored time onward, error_0002 is returned.
                        if (DateTime.Now >= dat.AddDays(30))
                        {
                            return (byte)error.error_0002;
                        }
                        // Each file's creation date becomes its year, month and day digits joined
                        // without padding. All three files must give the same text, or error_1002
                        // is returned.
                        string file1 = File.GetCreationTime(tempFile).Year.ToString() + File.GetCreationTime(tempFile).Month.ToString() + File.GetCreationTime(tempFile).Day.ToString();
                        string file2 = File.GetCreationTime(strCSFile).Year.ToString() + File.GetCreationTime(strCSFile).Month.ToString() + File.GetCreationTime(strCSFile).Day.ToString();
                        string file3 = File.GetCreationTime(strAddTempFile).Year.ToString() + File.GetCreationTime(strAddTempFile).Month.ToString() + File.GetCreationTime(strAddTempFile).Day.ToString();
                        if (file1 != file2 | file1 != file3 | file2 != file3)
                        {   
                            return (byte)error.error_1002;
                        }
                        // All checks passed and the period has not run out: error_0003.
                        return (byte)error.error_0003;                        
                    }        
                    
                    return (byte)error.error_1002;
                }
                catch
                {
                    // Reached on any exception in the block above, for example when tempFile
                    // cannot be opened; FormCod is shown again.
                    FormCod FC = new FormCod(security);
                    FC.ShowDialog();
                    coding = CP.hashString(security);
                    if (FilePath != null) 
                        FilePath.Close();
                    if (Compare.CompareArray(coding, FC.codActivation) == true)
                    {
                        try
                        {
                            FW = new StreamWriter(tempFile, false);

                        }
                        catch
                        {
                            return (byte)error.error_1005;                        
                        }
                        FW.WriteLine(Compare.ArrayToHexString(FC.codActivation));
                        FW.Close();
                        // A valid code entered here is stored in tempFile as hex, and error_0004
                        // is returned.
                        return (byte)error.error_0004;
                    }
                    try
                    {
                        FW = new StreamWriter(tempFile, false);

                    }
                    catch
                    {
                        return (byte)error.error_1005;                    
                    }
                    // Without a valid code, the current time goes to tempFile and the hash of its
                    // text to strCSFile. strAddTempFile is then created if absent and error_0005
                    // returned. If strAddTempFile already exists, error_0009 is returned, after
                    // both files have already been rewritten.
                    FW.WriteLine(DateTime.Now.ToString());
                    FW.Close();
                    FW = new StreamWriter(strCSFile);
                    FW.WriteLine(DateTime.Now.ToString().GetHashCode());
                    FW.Close();
                    if (!File.Exists(strAddTempFile))
                    {
                        FW = new StreamWriter(strAddTempFile);
                        FW.Close();
                    }
                    else
                        return (byte)error.error_0009;

                    return (byte)error.error_0005;
                }
            }
            catch
            {
                // Any error outside the inner block, for example from starting ipconfig, returns
                // error_1004.
                return (byte)error.error_1004;
            }
            #endregion
        }

        private bool expire()
        {
            return false;
        }

        private void subtractionPeriod()
        {
        }



    } // public partial class MainForm : System.Windows.Forms.Form END
}// namespace SqlTools END

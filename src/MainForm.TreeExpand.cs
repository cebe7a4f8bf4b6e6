/*
 * Loads and shows the contents of an ODBC data source tree as its nodes are expanded, plus the
 * search, insert and menu handlers around that tree. When a DSN node is expanded,
 * tablesView_AfterExpand checks the login with a trial connection and asks for it through
 * LoginScreen if that fails. It then saves the working login to the registry and to the form's
 * dsn, login and pwd fields, and reads tables, views, procedures and triggers either through
 * GetSchema or through queries that ReadFromXML returns for the driver and server version. Deeper
 * nodes load view, procedure or trigger source text, or a table's columns and indexes, and each
 * result is handed to a Display method through OnWindow. Logins live in arrDsn rows (name, login,
 * password): SeekDsn reads them and SetPwdForDsn overwrites them. GetFlagActivation and
 * SetFlagActivation keep a DSN from being loaded twice at once, while seekNode and findNodes
 * collect '%'-pattern matches into the shared alFoundNode list.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Odbc;
using Microsoft.Win32;

using System.Windows.Forms;

using System.Drawing;

namespace SqlTools
{
    public partial class MainForm : System.Windows.Forms.Form
    {

        #region Read data from database, display in tablesView

        /// <summary>
        /// Expansion handler that takes the event arguments as a plain object, casts them back to
        /// TreeViewEventArgs, and picks its work from the expanded node's depth. Every database
        /// call opens its own OdbcConnection from the DSN name and the login found in arrDsn, and
        /// each branch closes that connection before it ends.
        /// </summary>
        private void tablesView_AfterExpand(object par)
        {
            // If par is not a TreeViewEventArgs this cast throws InvalidCastException before any
            // catch in this method is reached.
            System.Windows.Forms.TreeViewEventArgs args = (System.Windows.Forms.TreeViewEventArgs)par;

            DataTable tb = null;

            // tbView collects views and tbUser ends up holding procedures; together with tb for
            // tables and triggers, any of them may still be null when DisplayData runs.
            DataTable tbView = null;
            DataTable tbProc = null;
            DataTable tbUser = null;

            // Row of arrDsn that receives the login typed into LoginScreen; it is set only on that
            // path.
            int indDsn = 0;

            string DsnLogin = null;
            string DsnPwd = null;
            string DsnName;

            string strOdbcCon;

            string s;
            string[] dsnArray;
            OdbcConnection connectionForCheck = null;

            // The empty ThreadAbortException catches below only keep an abort from reaching the
            // message boxes, and the runtime raises that exception again at the end of each such
            // catch.
            switch (args.Node.Level)
            {
                case (int)TreeDepthLevel.DsnNodeLevel:

                    try
                    {
                        // Children under the DSN node's first child mean the DSN was loaded
                        // before, so expanding it again reuses the existing nodes. A DSN node with
                        // no child at all makes FirstNode null, and the outer catch shows that
                        // error.
                        if (args.Node.FirstNode.Nodes.Count > 0) return;

                        DsnName = args.Node.Text;

                        // SeekDsn sets both values to null when the DSN has no row in arrDsn.
                        SeekDsn(DsnName, ref DsnLogin, ref DsnPwd);
                        // A raised flag means a load of this DSN is already running, so this call
                        // stops. Every failure path below lowers the flag again so the node can be
                        // expanded later.
                        if (GetFlagActivation(DsnName)) return;
                        SetFlagActivation(DsnName, true);

                        DsnName = args.Node.Text;

                        //
                        //  Подстановка логина и пароля в случае активного соединения
                        //
                        if (this.dsn == DsnName)
                        {
                            // For the DSN that is already the active connection, the form's own
                            // login and pwd win over what arrDsn holds.
                            DsnLogin = login;
                            DsnPwd = pwd;
                        }
                        else if (DsnLogin == null || DsnPwd == null)
                        {
                            // Empty strings give LoginScreen real text to show. In the connection
                            // string a null would concatenate to the same empty value.
                            DsnLogin = "";
                            DsnPwd = "";
                        }

                        // Установка соединения
                        OdbcConnection loginConnection = null;
                        try
                        {
                            // Trial connection used only to test the login: with DSN "Sales",
                            // login "u" and password "p" the string is "pwd=p;UID=u;DSN=Sales".
                            // Any failure to open leads to the login dialog instead of an error
                            // message.
                            loginConnection = new OdbcConnection("pwd=" + DsnPwd + ";UID=" + DsnLogin + ";DSN=" + DsnName);
                            loginConnection.Open();
                            loginConnection.Close();
                        }
                        catch
                        {
                            // The constructor can also throw, leaving loginConnection null, which
                            // is why it is checked before Close.
                            if (loginConnection != null)
                                loginConnection.Close();
                            dsnArray = null;
                            // readDsnName supplies the DSN names for the dialog's combo box, and
                            // the combo is then disabled so the user can only change the login for
                            // this DSN.
                            dsnArray = readDsnName();
                            LoginScreen loginForm = new LoginScreen(DsnName, DsnLogin, DsnPwd, dsnArray, arrDsn);
                            // отключение sql без запроса пароля
                            loginForm.cbDsn.Enabled = false;

                            // ShowDialog is modal, so the code below reads the dialog's fields
                            // only after the user has closed it.
                            OnWindow(this, delegate { loginForm.ShowDialog(); });
                            // обработка закрытия без соединения
                            if (loginForm.exit)
                            {
                                // exit is set when the dialog closes without a connection: the
                                // node folds back, the flag drops, and no data is read.
                                loginForm.Dispose();
                                OnWindow(this, delegate { args.Node.Collapse(); });
                                SetFlagActivation(DsnName, false);
                                return;
                            }

                            // The row in arrDsn is found through the dialog's combo list, so this
                            // relies on that list being in the same order as the rows of arrDsn.
                            // The new login is written there so later expansions of this DSN's
                            // nodes find it through SeekDsn.
                            DsnLogin = loginForm.login;
                            DsnPwd = loginForm.pwd;
                            indDsn = loginForm.cbDsn.Items.IndexOf(DsnName);

                            arrDsn[indDsn, 1] = DsnLogin;
                            arrDsn[indDsn, 2] = DsnPwd;

                            loginForm.Dispose();

                        }
                        // The flag is raised again after the dialog so the rest of the load runs
                        // with it set.
                        SetFlagActivation(DsnName, true);

                        //
                        // Подкраска узла дерева
                        //
                        OnWindow(this, delegate { args.Node.ForeColor = Color.Goldenrod; });


                        // Node colours track progress: goldenrod while loading, red after a
                        // failure, sea green once DisplayData has run. This connection stays open
                        // for all the schema reads below and is closed before any return that
                        // follows.
                        strOdbcCon = "pwd=" + DsnPwd + ";UID=" + DsnLogin + ";DSN=" + DsnName;
                        connectionForCheck = new OdbcConnection(strOdbcCon);
                        try
                        {
                            // Соединение с базой для проверки введенных данных
                            connectionForCheck.Open();

                            //
                            //  Сохраняем в system reestr последнюю удачную попытку логина
                            //
                            rk = Registry.LocalMachine.OpenSubKey(@"Software\SqlTools", true);
                            // The writes sit in the same try as Open, so a registry failure is
                            // handled exactly like a failed connection: node collapsed, login
                            // cleared from arrDsn, node turned red. Each value is passed through
                            // CP.EncryptorString before it is stored.
                            rk.SetValue("dsn", CP.EncryptorString(DsnName));
                            rk.SetValue("login", CP.EncryptorString(DsnLogin));
                            rk.SetValue("pwd", CP.EncryptorString(DsnPwd));


                            //
                            //  Сохраняем в глобальные переменные эту попытку подключения
                            //  для использования в функциях работы с базой данных
                            //
                            this.dsn = DsnName;
                            // These fields mark the active connection, which the check at the top
                            // of this branch and SetupDataAdapter read.
                            this.login = DsnLogin;
                            this.pwd = DsnPwd;

                            //
                            //  Вывод активного имени
                            //

                            OnWindow(this, delegate { this.Text = "Connect to " + this.dsn; });
                        }
                        catch (System.Threading.ThreadAbortException)
                        {
                        }
                        catch (Exception e)
                        {
                            // Failure path for the checked connection: the stored login for this
                            // DSN is cleared, so the next expansion does not reuse it.
                            OnWindow(this, delegate { args.Node.Collapse(); });

                            // Очистка данных
                            SetPwdForDsn(DsnName, null, null);

                            OnWindow(this, delegate { MessageBox.Show(e.Message); });
                            // toolStripButton8 is enabled again on each failed connection in this
                            // method.
                            OnWindow(this, delegate { this.toolStripButton8.Enabled = true; });

                            SetFlagActivation(DsnName, false);

                            OnWindow(this, delegate { args.Node.ForeColor = Color.Red; });

                            return;
                        }


                        //
                        // Выборка триггеров и хранимых процедур
                        //

                        DataTable triggers = null;
                        // Trigger list: ReadXMLOdbcTuning takes the value readDsnValue gives for
                        // the DSN name, the server version and the key "triggername", and returns
                        // query text or null. With null, triggers stays null and no trigger query
                        // runs.
                        string result = null;

                        try
                        {

                            // Триггеры
                            result = ReadFromXML.ReadXMLOdbcTuning(readDsnValue(args.Node.Text.Trim()),
                                        connectionForCheck.ServerVersion, "triggername");
                            if (result != null)
                            {
                                triggers = new DataTable();
                                // The trigger name is the key, so a name that comes back twice
                                // makes Rows.Add throw ConstraintException; the catch below shows
                                // it and the load goes on without triggers.
                                triggers.Columns.Add("TABLE_NAME", System.Type.GetType("System.String"));
                                triggers.Columns.Add("TRIGER_NAME", System.Type.GetType("System.String"));
                                // Задаем "первичный ключ" в таблице
                                triggers.PrimaryKey = new DataColumn[] { triggers.Columns["TRIGER_NAME"] };

                                OdbcCommand trigerCmd = null;
                                trigerCmd = new OdbcCommand(result, connectionForCheck);
                                // Column 0 is read as the table and column 1 as the trigger name;
                                // GetString throws on a NULL value.
                                OdbcDataReader trigerReader = trigerCmd.ExecuteReader();
                                while (trigerReader.Read())
                                {
                                    triggers.Rows.Add(new object[] {
                                        trigerReader.GetString(0),
                                        trigerReader.GetString(1)
                                    }
                                    );
                                }
                                // This cleanup runs only on success, because an exception jumps
                                // straight to the catch.
                                trigerCmd.Dispose(); trigerReader.Close();

                            }

                        }
                        catch (System.Threading.ThreadAbortException)
                        {
                        }
                        catch (Exception e2)
                        {
                            OnWindow(this, delegate { MessageBox.Show(e2.Message); });
                        }

                        // рекоммендаций по выборке представлений нет,
                        // выборка представлений с неочевидным названием не возможна
                        // если ранее работали с другой базой
                        object priority = ReadFromXML.ReadPriorityXMLOdbcTuning(readDsnValue(args.Node.Text.Trim()),
                                                  connectionForCheck.ServerVersion, "viewname");

                        // Priority "1" for "viewname" skips GetSchema and goes straight to the
                        // configured query. Any other value, or no value at all, tries
                        // GetSchema("Views") first.
                        if (priority == null || priority.ToString().Trim() != "1")
                        {


                            try
                            {
                                // If this first GetSchema call throws, the empty catch leaves
                                // tbView null and the configured query below runs instead. tbUser
                                // is set to null again before procedures are read.
                                tbUser = connectionForCheck.GetSchema("Views");
                                try
                                {
                                    // tbView is set here only when GetSchema succeeds. The
                                    // fallback below tests for exactly that null.
                                    tbView = connectionForCheck.GetSchema("Views");
                                }
                                catch (System.Threading.ThreadAbortException)
                                {
                                }
                                catch (Exception e3)
                                {
                                    OnWindow(this, delegate { MessageBox.Show(e3.Message); });
                                }
                            }
                            catch { }
                        }
                        // в случае неудачи запроса, выборка идет по умолчанию 
                        try
                        {
                            // Если для  GetSchema не определено представление,
                            // ищем представление в списке опций
                            if (tbView == null)
                            {
                                // Fallback view query for "viewname"; when it is null as well,
                                // tbView stays null.
                                result = ReadFromXML.ReadXMLOdbcTuning(readDsnValue(args.Node.Text.Trim()),
                                                               connectionForCheck.ServerVersion, "viewname");

                                if (result != null)
                                {
                                    tbView = new DataTable();
                                    // Unlike the other lists, the view table gets no primary key,
                                    // so repeated view names are kept.
                                    tbView.Columns.Add("TABLE_NAME", System.Type.GetType("System.String"));

                                    // Выборка представления
                                    OdbcCommand viewCmd = null;
                                    viewCmd = new OdbcCommand(result, connectionForCheck);
                                    OdbcDataReader viewReader = viewCmd.ExecuteReader();
                                    while (viewReader.Read())
                                    {
                                        // GetValue(0) is stored in a String column, and DataTable
                                        // converts the value as the row is added.
                                        tbView.Rows.Add(new object[] {
                                      viewReader.GetValue(0)});
                                    }
                                    viewCmd.Dispose(); viewReader.Close();
                                }
                            }

                        }
                        catch (System.Threading.ThreadAbortException)
                        {
                        }
                        catch (Exception e3)
                        {
                            // An error here shows a message only; tables and procedures are still
                            // read.
                            OnWindow(this, delegate { MessageBox.Show(e3.Message); });
                        }


                        //
                        // Выборка хранимой процедуры
                        // рекоммендаций по выборке процедур нет,
                        // выборка процедур с неочевидным названием не возможна
                        // если ранее работали с другой базой
                        tbUser = null;
                        // The same priority rule applies to procedures, under the key
                        // "storeprocedurename".
                        priority = ReadFromXML.ReadPriorityXMLOdbcTuning(readDsnValue(args.Node.Text.Trim()),
                                   connectionForCheck.ServerVersion, "storeprocedurename");
                        if (priority == null || priority.ToString().Trim() != "1")
                        {
                            try
                            {
                                // The key goes on the first column whose upper-cased name contains
                                // "NAME": with columns PROCEDURE_CAT, PROCEDURE_SCHEM and
                                // PROCEDURE_NAME it is index 2. If setting the key throws because
                                // names repeat, the empty catch keeps tbUser as fetched, without a
                                // key.
                                tbUser = connectionForCheck.GetSchema("Procedures");
                                for (int i = 0; i < tbUser.Columns.Count; i++)
                                {
                                    if (tbUser.Columns[i].ColumnName.ToUpper().IndexOf("NAME") >= 0)
                                    {
                                        tbUser.PrimaryKey = new DataColumn[] { tbUser.Columns[i] };
                                        break;
                                    }
                                }
                            }
                            catch { }
                        }
                        // в случае неудачи запроса, выборка идет по умолчанию 
                        if (tbUser == null)
                        {
                            // This fallback has no try of its own, so a failing query ends in the
                            // outer catch at the bottom of this branch.
                            result = ReadFromXML.ReadXMLOdbcTuning(readDsnValue(args.Node.Text.Trim()),
                                                         connectionForCheck.ServerVersion, "storeprocedurename");

                            if (result != null)
                            {
                                tbUser = new DataTable();
                                // The NAME key makes a repeated procedure name throw on Rows.Add.
                                tbUser.Columns.Add("NAME", System.Type.GetType("System.String"));
                                tbUser.PrimaryKey = new DataColumn[] { tbUser.Columns["NAME"] };

                                OdbcCommand viewCmd = null;
                                viewCmd = new OdbcCommand(result, connectionForCheck);
                                OdbcDataReader viewReader = viewCmd.ExecuteReader();
                                while (viewReader.Read())
                                {
                                    tbUser.Rows.Add(new object[] {
                                  viewReader.GetValue(0)});
                                }
                                viewCmd.Dispose(); viewReader.Close();
                            }
                        }

                        try
                        {
                            // Every entry of restr stays null, so no catalog, schema or table-name
                            // filter is passed to GetSchema.
                            string[] restr = new string[3];
                            restr[2] = null;                                // только таблицы пользователя
                            tb = connectionForCheck.GetSchema("Tables", restr);

                        }
                        catch { }

                        // в случае неудачи запроса, выборка идет по умолчанию 
                        try
                        {
                            // Если для  GetSchema не определенно представление,
                            // ищем представление в списке опций

                            if (tb == null)
                            {
                                // Fallback table query under the key "tables", used only when
                                // GetSchema failed and tb is null.
                                result = ReadFromXML.ReadXMLOdbcTuning(readDsnValue(args.Node.Text.Trim()),
                                                              connectionForCheck.ServerVersion, "tables");

                                if (result != null)
                                {
                                    tb = new DataTable();
                                    tb.Columns.Add("TABLE_NAME", System.Type.GetType("System.String"));
                                    // TABLE_NAME is the key here, so a duplicate name throws and
                                    // the catch below treats it as a failed load.
                                    tb.PrimaryKey = new DataColumn[] { tb.Columns["TABLE_NAME"] };

                                    OdbcCommand viewCmd = null;
                                    viewCmd = new OdbcCommand(result, connectionForCheck);
                                    OdbcDataReader viewReader = viewCmd.ExecuteReader();
                                    while (viewReader.Read())
                                    {
                                        tb.Rows.Add(new object[] {
                                      viewReader.GetValue(0)});
                                    }
                                    viewCmd.Dispose(); viewReader.Close();

                                }
                            }

                        }
                        catch (System.Threading.ThreadAbortException)
                        {
                        }
                        catch (Exception e3)
                        {
                            // A table-list failure ends the whole load: message, toolbar button
                            // back on, flag down, red node, connection closed, and DisplayData is
                            // never called.
                            OnWindow(this, delegate { MessageBox.Show(e3.Message); });
                            OnWindow(this, delegate { this.toolStripButton8.Enabled = true; });

                            SetFlagActivation(DsnName, false);

                            OnWindow(this, delegate { args.Node.ForeColor = Color.Red; });
                            connectionForCheck.Close();

                            return;
                        }

                        // All results are already in DataTables, so the connection is closed
                        // before the tree is filled.
                        connectionForCheck.Close();

                        // DisplayData receives the tables, views, procedures and triggers and the
                        // DSN node, and any of the four may be null.
                        OnWindow(this, delegate { DisplayData(tb, tbView, tbUser, triggers, args.Node); });

                        OnWindow(this, delegate { args.Node.ForeColor = Color.SeaGreen; });

                        // tb and tbView are disposed after OnWindow has been called with
                        // DisplayData.
                        if (tb != null)
                            tb.Dispose();

                        if (tbView != null)
                            tbView.Dispose();

                        // Lowering the flag here does not start a reload: the next expansion stops
                        // at the child check at the top of this branch.
                        SetFlagActivation(DsnName, false);

                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                    }
                    catch (Exception e2)
                    {
                        // Catch for anything not handled inside the DSN branch, including a
                        // failing procedure fallback query.
                        OnWindow(this, delegate { MessageBox.Show(e2.Message); });
                        // A failed load, such as a failing procedure query, can be tried again.
                        SetFlagActivation(args.Node.Text, false);
                        if (connectionForCheck != null) connectionForCheck.Close();
                    }

                    break;


                // Object node: its parent is a category node (Triggers, Views, Procedures or any
                // other text, handled as a table), and its grandparent is the DSN node.
                case (int)TreeDepthLevel.FieldsNodeLevel:

                    // Обработка узла 3-го уровня
                    try
                    {
                        switch (args.Node.Parent.Text.Trim())
                        {

                            // Показать триггер
                            case "Triggers":
                                // Trigger nodes load nothing at this depth; their source is read
                                // one level deeper.
                                break;

                            // Показать представление
                            case "Views":

                                string login;
                                string pwd;
                                // DSN name from the grandparent node; SeekDsn replaces the empty
                                // defaults, so a DSN missing from arrDsn connects with empty login
                                // and password.
                                s = args.Node.Parent.Parent.Text;

                                login = "";
                                pwd = "";
                                SeekDsn(s, ref login, ref pwd);
                                strOdbcCon = "pwd=" + pwd + ";UID=" + login + ";DSN=" + s;
                                OdbcConnection o_connection = new OdbcConnection(strOdbcCon);
                                try
                                {
                                    // Only an OdbcException is handled here: node collapsed,
                                    // message shown, toolbar button enabled, and the method
                                    // returns. Any other error goes to the catch at the end of
                                    // this depth.
                                    o_connection.Open();
                                }
                                catch (System.Threading.ThreadAbortException)
                                {
                                }
                                catch (OdbcException excOdbc)
                                {
                                    OnWindow(this, delegate { args.Node.Collapse(); });
                                    OnWindow(this, delegate { MessageBox.Show(excOdbc.Message); });
                                    OnWindow(this, delegate { this.toolStripButton8.Enabled = true; });

                                    return;
                                }

                                DataTable tbContentSQLView = null;
                                try
                                {
                                    tbContentSQLView = new DataTable();
                                    string cmdView;
                                    //
                                    // Для некоторых БД источником являются * записи.
                                    // Если forConcatenation порт. как 1 - то значения
                                    // склеиваем
                                    //
                                    bool forConcat = true;
                                    // The view name is appended to the "viewsource" query as a
                                    // quoted literal with single quotes doubled: for query text Q
                                    // and view O'Neil the command is Q + "'O''Neil'". With no
                                    // query, cmdView stays null.
                                    cmdView = ReadFromXML.ReadXMLOdbcTuning(readDsnValue(args.Node.Parent.Parent.Text.Trim()),
                                                                              o_connection.ServerVersion, "viewsource");
                                    if (cmdView != null) cmdView += "'" + args.Node.Text.Trim().Replace("'", "''") + "'";
                                    // A "viewsource" concatenation value of "1" joins all returned
                                    // rows into one text; anything else, or null, gives one row
                                    // per returned row.
                                    object concat = ReadFromXML.ReadConcatenationXMLOdbcTuning(readDsnValue(args.Node.Parent.Parent.Text.Trim()),
                                                                              o_connection.ServerVersion, "viewsource");
                                    if (concat == null || concat.ToString().Trim() != "1")
                                    {
                                        forConcat = false;
                                    }

                                    OdbcCommand viewCmd = null;
                                    // The command is built even when cmdView is null, but it runs
                                    // only inside the check below. Without a query,
                                    // tbContentSQLView stays without columns or rows and nothing
                                    // is shown.
                                    viewCmd = new OdbcCommand(cmdView, o_connection);
                                    if (cmdView != null)
                                    {

                                        OdbcDataReader viewReader = viewCmd.ExecuteReader();
                                        tbContentSQLView.Columns.Add("SOURCE", System.Type.GetType("System.String"));
                                        string s_str = "";

                                        //
                                        // в некоторых БД источником является * записи в таблице
                                        // Для большинства от одной
                                        //
                                        if (forConcat == false)
                                        {
                                            // Each row read becomes its own row: for rows "a" and
                                            // "b" this adds "a" and then "b".
                                            while (viewReader.Read())
                                            {
                                                s_str = "";
                                                // Binary source is turned into text byte by byte,
                                                // and a zero byte becomes a line break: bytes 65, 0,
                                                // 66 give "A", NewLine, "B". Convert.ToChar maps
                                                // each byte to the character with the same code.
                                                if (viewReader.GetFieldType(0).FullName.ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    byte[] byteArray = (byte[])viewReader.GetValue(0);
                                                    for (int i = 0; i < byteArray.Length; i++)
                                                    {
                                                        if (Convert.ToChar(byteArray[i]) == 0)
                                                            s_str += System.Environment.NewLine;
                                                        else
                                                            s_str += Convert.ToChar(byteArray[i]);
                                                    }
                                                }
                                                else
                                                {
                                                    // Other types are appended through their string
                                                    // form, and a DBNull adds an empty string.
                                                    s_str += viewReader.GetValue(0);
                                                }
                                                tbContentSQLView.Rows.Add(new object[] {
                                  s_str
                                 }
                                    );
                                            }
                                        }
                                        else
                                        {
                                            // Concatenated mode: the pieces are joined with no
                                            // separator, so rows "selec" and "t 1" give "select
                                            // 1". The single row is added only when the result is
                                            // not empty.
                                            s_str = "";
                                            while (viewReader.Read())
                                            {
                                                if (viewReader.GetFieldType(0).FullName.ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    byte[] byteArray = (byte[])viewReader.GetValue(0);
                                                    for (int i = 0; i < byteArray.Length; i++)
                                                    {
                                                        if (Convert.ToChar(byteArray[i]) == 0)
                                                            s_str += System.Environment.NewLine;
                                                        else
                                                            s_str += Convert.ToChar(byteArray[i]);
                                                    }
                                                }
                                                else
                                                {
                                                    s_str += viewReader.GetValue(0);
                                                }

                                            }
                                            if (s_str != "")
                                            {
                                                tbContentSQLView.Rows.Add(new object[] {
                                   s_str
                                  }
                                     );
                                            }
                                        }

                                        viewCmd.Dispose(); viewReader.Close();

                                    }
                                }
                                catch (System.Threading.ThreadAbortException)
                                {
                                }
                                catch (Exception e)
                                {
                                    OnWindow(this, delegate { MessageBox.Show(e.Message); });
                                }
                                finally
                                {
                                    // The finally closes the connection whether the read
                                    // succeeded, failed, or never had a query.
                                    if (o_connection != null)
                                        if (o_connection.State != System.Data.ConnectionState.Closed)
                                            o_connection.Close();
                                }

                                // View source is shown only when at least one row was read.
                                // DisplayProcContent is called directly here, not through
                                // OnWindow.
                                if (tbContentSQLView != null && tbContentSQLView.Rows.Count > 0)
                                {
                                    DisplayProcContent(tbContentSQLView, args.Node);
                                }

                                break;


                            // Показать процедуру
                            case "Procedures":

                                // Procedure source follows the same connect steps as views, but
                                // every returned row is always joined into one text.
                                string procLogin = "";
                                string procPwd = "";
                                s = args.Node.Parent.Parent.Text;
                                SeekDsn(s, ref procLogin, ref procPwd);
                                strOdbcCon = "pwd=" + procPwd + ";UID=" + procLogin + ";DSN=" + s;
                                OdbcConnection procConnection = new OdbcConnection(strOdbcCon);
                                try
                                {
                                    procConnection.Open();
                                }
                                catch (System.Threading.ThreadAbortException)
                                {
                                }
                                catch (OdbcException procExc)
                                {
                                    OnWindow(this, delegate { args.Node.Collapse(); });
                                    OnWindow(this, delegate { MessageBox.Show(procExc.Message); });
                                    OnWindow(this, delegate { this.toolStripButton8.Enabled = true; });

                                    return;
                                }

                                DataTable tbContent = new DataTable();
                                tbContent.Columns.Add("SOURCE", System.Type.GetType("System.String"));

                                // Query for "storeproceduresource"; when it is null nothing runs,
                                // and only the connection is closed.
                                string cmdProc = ReadFromXML.ReadXMLOdbcTuning(readDsnValue(args.Node.Parent.Parent.Text.Trim()),
                                                                   procConnection.ServerVersion, "storeproceduresource");
                                try
                                {
                                    if (cmdProc != null)
                                    {
                                        OdbcCommand procCmd = null;
                                        // The procedure name is appended as a quoted literal with
                                        // single quotes doubled, just as for views.
                                        procCmd = new OdbcCommand(cmdProc + "'" +
                                                   args.Node.Text.Trim().Replace("'", "''") + "'", procConnection);

                                        OdbcDataReader procReader = procCmd.ExecuteReader();
                                        string procStr = "";
                                        while (procReader.Read())
                                        {
                                            if (procReader.GetFieldType(0).FullName.ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                byte[] byteArray = null;
                                                try
                                                {
                                                    // If the binary value cannot be read, byteArray
                                                    // stays null and the loop stops, so rows joined up
                                                    // to that point are still shown.
                                                    byteArray = (byte[])procReader.GetValue(0);
                                                }
                                                catch
                                                {
                                                    if (byteArray == null) break;
                                                }

                                                for (int i = 0; i < byteArray.Length; i++)
                                                {
                                                    if (Convert.ToChar(byteArray[i]) == 0)
                                                        procStr += System.Environment.NewLine;
                                                    else
                                                        procStr += Convert.ToChar(byteArray[i]);
                                                }
                                            }
                                            else
                                            {
                                                procStr += procReader.GetValue(0);
                                            }
                                        }

                                        // An empty result adds no row, so DisplayProcContent is
                                        // then skipped.
                                        if (procStr != "")
                                        {
                                            tbContent.Rows.Add(new object[] {
                                       procStr
                                       }
                                         );
                                        }

                                        procCmd.Dispose(); procReader.Close();
                                    }

                                    // tbContent is never null at this point; only its row count
                                    // decides whether the source is shown.
                                    if (tbContent != null && tbContent.Rows.Count > 0)
                                    {
                                        DisplayProcContent(tbContent, args.Node);
                                    }

                                    // The connection is closed here, and by the catch below when an
                                    // error occurs.
                                    tbContent.Dispose();

                                    procConnection.Close();
                                }
                                catch (System.Threading.ThreadAbortException)
                                {
                                }
                                catch (Exception e)
                                {
                                    OnWindow(this, delegate { MessageBox.Show(e.Message); });
                                    // On error the connection is closed here, because the Close in
                                    // the try above was skipped.
                                    procConnection.Close();
                                }

                                break;

                            // показать таблицу
                            default:

                                // Any other category is treated as a table: its columns and
                                // indexes are read and passed to DisplayDataCI.
                                s = null;
                                s = args.Node.Parent.Parent.Text;
                                string strLogin = "";
                                string strPwd = "";
                                s = args.Node.Parent.Parent.Text;
                                SeekDsn(s, ref strLogin, ref strPwd);
                                strOdbcCon = "pwd=" + strPwd + ";UID=" + strLogin + ";DSN=" + s;
                                OdbcConnection connection = new OdbcConnection(strOdbcCon);
                                try
                                {
                                    connection.Open();
                                }
                                catch (System.Threading.ThreadAbortException)
                                {
                                }
                                catch (OdbcException exc)
                                {
                                    OnWindow(this, delegate { args.Node.Collapse(); });
                                    OnWindow(this, delegate { MessageBox.Show(exc.Message); });
                                    OnWindow(this, delegate { this.toolStripButton8.Enabled = true; });

                                    return;
                                }

                                DataTable columns = null;
                                string[] restrictionsCols = new string[3];
                                // Column restrictions are catalog, schema and table, and only the
                                // table name, untrimmed, is set.
                                restrictionsCols[2] = args.Node.Text;                      // Имя таблицы
                                try
                                {
                                    // If GetSchema fails, columns stays null and DisplayDataCI
                                    // receives null.
                                    columns = connection.GetSchema("Columns", restrictionsCols);
                                }
                                catch (System.Threading.ThreadAbortException)
                                {
                                }
                                catch (Exception e2)
                                {
                                    OnWindow(this, delegate { MessageBox.Show(e2.Message); });
                                }

                                //
                                // Индексы
                                //
                                DataTable index = null;
                                try
                                {
                                    // Index restrictions have four entries, with the trimmed table
                                    // name in the third.
                                    string[] restrictionsInd = new string[4];
                                    restrictionsInd[2] = args.Node.Text.Trim();
                                    index = connection.GetSchema("Indexes", restrictionsInd);
                                }
                                catch
                                {
                                    // Для некоторых кодвов и бд не поддержвается коллекция Indexes

                                    // Заполняем таблицу из настроечного файла иначе создаем структуру таблицы
                                    try
                                    {
                                        // Fallback for drivers without an Indexes collection: a
                                        // configured "index" query, with the table name appended
                                        // in double quotes and embedded double quotes doubled, so
                                        // my"t becomes "my""t".
                                        index = new DataTable();
                                        try
                                        {
                                            OdbcCommand indexCom = null;
                                            string result3 = ReadFromXML.ReadXMLOdbcTuning(readDsnValue(args.Node.Parent.Parent.Text.Trim()),
                                                                      connection.ServerVersion, "index");
                                            // The command is built before the null check on
                                            // result3, but it runs only when that query exists.
                                            // Otherwise index keeps just its INDEX_NAME and
                                            // COLUMN_NAME columns, with no rows.
                                            indexCom = new OdbcCommand(result3 + '\"' + args.Node.Text.Trim().Replace("\"", "\"\"") + '\"', connection);
                                            index.Columns.Add("INDEX_NAME");
                                            index.Columns.Add("COLUMN_NAME");
                                            if (result3 != null)
                                            {
                                                OdbcDataReader indexReader = indexCom.ExecuteReader();
                                                while (indexReader.Read())
                                                {
                                                    // The first two result columns are read as index and
                                                    // column name, and GetString throws on NULL, which
                                                    // the catch below reports.
                                                    index.Rows.Add(new object[] {
                                  indexReader.GetString(0),indexReader.GetString(1)});
                                                }
                                                indexCom.Dispose();
                                                indexReader.Close();
                                            }
                                        }
                                        catch (System.Threading.ThreadAbortException)
                                        {
                                        }
                                        catch (Exception e3)
                                        {
                                            OnWindow(this, delegate { MessageBox.Show(e3.Message); });
                                        }
                                    }
                                    catch
                                    {
                                        index.Columns.Add("INDEX_NAME");
                                        index.Columns.Add("COLUMN_NAME");
                                    }

                                }
                                // DisplayDataCI gets the columns (possibly null), the index table
                                // and the table node.
                                OnWindow(this, delegate { this.DisplayDataCI(columns, index, args.Node); });
                                // index is disposed and the connection closed after OnWindow has
                                // been called with DisplayDataCI.
                                index.Dispose();
                                connection.Close();

                                break;


                        }

                    }

                    catch (System.Threading.ThreadAbortException)
                    {
                    }
                    catch (Exception e2)
                    {
                        OnWindow(this, delegate { MessageBox.Show(e2.Message); });
                    }

                    break;

                // показать детали триггера
                case (int)TreeDepthLevel.DetailNodeLevel:

                    // Detail nodes are matched on the grandparent's text without trimming, unlike
                    // the Trim at the fields depth; only "Triggers" is handled.
                    switch (args.Node.Parent.Parent.Text)
                    {
                        // Trigger detail: the node's great-grandparent is the DSN node, and the
                        // node text is the trigger name.
                        case "Triggers":
                            {
                                s = null;
                                s = args.Node.Parent.Parent.Parent.Text;
                                string strLogin = "";
                                string strPwd = "";
                                s = args.Node.Parent.Parent.Parent.Text;
                                SeekDsn(s, ref strLogin, ref strPwd);
                                strOdbcCon = "pwd=" + strPwd + ";UID=" + strLogin + ";DSN=" + s;
                                OdbcConnection connection = new OdbcConnection(strOdbcCon);
                                try
                                {
                                    connection.Open();
                                }
                                catch (System.Threading.ThreadAbortException)
                                {
                                }
                                catch (OdbcException exc)
                                {
                                    OnWindow(this, delegate { args.Node.Collapse(); });
                                    OnWindow(this, delegate { MessageBox.Show(exc.Message); });
                                    OnWindow(this, delegate { this.toolStripButton8.Enabled = true; });

                                    return;
                                }
                                DataTable tbContentTrigger = null;

                                try
                                {

                                    tbContentTrigger = new DataTable();
                                    OdbcCommand triggerCmd = null;

                                    //
                                    // Для некоторых БД источником являются * записи.
                                    // Если forConcatenation порт. как 1 - то значения
                                    // склеиваем
                                    //
                                    bool forConcat = true;
                                    string cmd_trigger;
                                    // "triggersource" query with the trigger name appended as a
                                    // quoted literal with single quotes doubled; when it is null
                                    // nothing runs.
                                    cmd_trigger = ReadFromXML.ReadXMLOdbcTuning(readDsnValue(args.Node.Parent.Parent.Parent.Text.Trim()),
                                                                              connection.ServerVersion, "triggersource");
                                    if (cmd_trigger != null) cmd_trigger += "'" + args.Node.Text.Trim().Replace("'", "''") + "'";
                                    // As with views, a concatenation value of "1" joins the rows;
                                    // otherwise each row read stays separate.
                                    object concat = ReadFromXML.ReadConcatenationXMLOdbcTuning(readDsnValue(args.Node.Parent.Parent.Parent.Text.Trim()),
                                                                              connection.ServerVersion, "triggersource");
                                    if (concat == null || concat.ToString().Trim() != "1")
                                    {
                                        forConcat = false;
                                    }

                                    // Command is built before the null check on cmd_trigger but
                                    // runs only inside it.
                                    triggerCmd = new OdbcCommand(cmd_trigger, connection);
                                    if (cmd_trigger != null)
                                    {
                                        OdbcDataReader triggerReader = triggerCmd.ExecuteReader();
                                        tbContentTrigger.Columns.Add("SOURCE", System.Type.GetType("System.String"));

                                        //
                                        // схема триггера может содержаться в *, упакованных в 
                                        // виде бинарных данных
                                        //
                                        string s1;
                                        // Without concatenation, each row read becomes its own
                                        // row.
                                        if (forConcat == false)
                                        {
                                            s1 = "";
                                            while (triggerReader.Read())
                                            {
                                                s1 = "";
                                                // Binary trigger source is decoded byte by byte,
                                                // with a zero byte becoming a line break, the same
                                                // as for views.
                                                if (triggerReader.GetFieldType(0).FullName.ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    byte[] byteArray = (byte[])triggerReader.GetValue(0);
                                                    for (int i = 0; i < byteArray.Length; i++)
                                                    {
                                                        if (Convert.ToChar(byteArray[i]) == 0)
                                                            s1 += System.Environment.NewLine;
                                                        else
                                                            s1 += Convert.ToChar(byteArray[i]);
                                                    }
                                                }
                                                else
                                                {
                                                    s1 += triggerReader.GetValue(0);
                                                }

                                                tbContentTrigger.Rows.Add(new object[] {
                                        s1}
                                        );
                                            }
                                        }
                                        else
                                        {
                                            // Concatenated mode joins every row with no separator
                                            // and adds one row only if the text is not empty.
                                            s1 = "";
                                            while (triggerReader.Read())
                                            {
                                                if (triggerReader.GetFieldType(0).FullName.ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    byte[] byteArray = (byte[])triggerReader.GetValue(0);
                                                    for (int i = 0; i < byteArray.Length; i++)
                                                    {
                                                        if (Convert.ToChar(byteArray[i]) == 0)
                                                            s1 += System.Environment.NewLine;
                                                        else
                                                            s1 += Convert.ToChar(byteArray[i]);
                                                    }
                                                }
                                                else
                                                {
                                                    s1 += triggerReader.GetValue(0);
                                                }

                                            }
                                            if (s1 != "")
                                            {
                                                tbContentTrigger.Rows.Add(new object[] {
                                                   s1
                                                  }
                                                     );
                                            }
                                        }
                                        // Cleanup on success; on error the finally below still
                                        // closes the connection.
                                        triggerCmd.Dispose(); triggerReader.Close();

                                    }
                                }
                                catch (System.Threading.ThreadAbortException)
                                {
                                }
                                catch (Exception e)
                                {
                                    OnWindow(this, delegate { MessageBox.Show(e.Message); });
                                }
                                finally
                                {
                                    if (connection != null)
                                        if (connection.State != System.Data.ConnectionState.Closed)
                                            connection.Close();
                                }

                                // DisplayDataLevel3 runs even when no source came back, with a
                                // table that may have no columns or rows.
                                OnWindow(this, delegate { DisplayDataLevel3(tbContentTrigger, args.Node); });
                            }
                            break;

                        // Detail nodes under any other category load nothing.
                        default:
                            break;
                    }
                    break;
            }
        }

        //
        // Возвращает логин и пароль указанной базы
        //
        private void SeekDsn(string localDsn, ref string localLogin, ref string localPwd)
        {
            // Инициализация
            localLogin = null;
            // SeekDsn scans arrDsn rows in order and copies login (column 1) and password (column
            // 2) from the first row whose column 0 equals the DSN name exactly, case included.
            // Both outputs are reset to null first, so an unknown DSN returns nulls rather than
            // the caller's values.
            localPwd = null;

            // Цикл проверки наличия источника
            for (int i = 0; i < arrDsn.GetLongLength(0); i++)
            {
                //  Если найден - получить логин и пароль
                if (arrDsn[i, 0] == localDsn)
                {
                    // The break keeps the first match when a DSN name appears in more than one
                    // row.
                    localLogin = arrDsn[i, 1];
                    localPwd = arrDsn[i, 2];
                    break;
                }

            }
        }

        //
        // Содержание отображается в той таблице, с источником данных
        // которой осуществляется соединение.
        // При смене источника данных, для доступа к любой таблице
        // вводится требование ввести пароль. Этот признак запоминается 
        // в элементе отображения
        //
        // пароль записывается при соединении для того, чтобы при отображении
        // содержимого запрос на пароль не выдавался
        //
        private void SetPwdForDsn(string dsn, string login, string pwd)
        {
            // SetPwdForDsn overwrites login and password in the first row matching the DSN name
            // and does nothing when arrDsn is null or has no such row. Passing nulls, as the
            // failed-connection path does, makes SeekDsn return nulls for that DSN.
            if (arrDsn != null)
            {
                for (int i = 0; i < arrDsn.GetLongLength(0); i++)
                {
                    if (arrDsn[i, 0] == dsn)
                    {
                        //  Если найден - записать логин и пароль
                        arrDsn[i, 1] = login;
                        arrDsn[i, 2] = pwd;
                        break;
                    }
                }
            }
        }


        #endregion  // Read data from database, display in tablesView


        #region For Test Yet

        /// <summary>
        /// Fills a DataTable from a fixed query on the active connection and prints the schema of
        /// its first column to the console, then waits for Enter.
        /// </summary>
        private void TestGetSchemaTable()
        {
            OdbcDataAdapter da = SetupDataAdapter("SELECT * FROM r_vklad");
            // AddWithKey makes Fill also bring in primary key information, which shows up in the
            // schema table.
            da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
            DataTable table = new DataTable();
            try
            {
                // A failed Fill only shows a message, so table may be empty and the schema lookup
                // then takes its catch path.
                da.Fill(table);
            }
            catch (Exception e2)
            {
                MessageBox.Show(e2.Message);
            }

            using (DataTableReader tbReader = new DataTableReader(table))
            {
                // Ordinal 0 asks for the first column; with no columns the catch prints "0 is an
                // invalid column number."
                DisplaySchemaTableInfo(tbReader, 0);
            }

            Console.WriteLine();
            Console.WriteLine("Press Enter to finish.");
            Console.ReadLine();
        }

        /// <summary>
        /// GetSchemaTable has one row per column of the reader; the row at ordinal is printed as
        /// pairs of schema attribute name and value. An ordinal outside that range makes
        /// Rows[ordinal] throw, which prints the invalid-column line.
        /// </summary>
        private void DisplaySchemaTableInfo(System.Data.DataTableReader reader, int ordinal)
        {
            try
            {
                DataTable schemaTable = reader.GetSchemaTable();
                DataRow row = schemaTable.Rows[ordinal];

                foreach (DataColumn column in schemaTable.Columns)
                {
                    Console.WriteLine("{0}: {1}", column.ColumnName, row[column.Ordinal]);
                }
            }
            catch
            {
                Console.WriteLine("{0} is an invalid column number.", ordinal);
            }
        }

        /// <summary>
        /// The adapter gets a connection string, not a connection, so it opens and closes its own
        /// connection during Fill.
        /// </summary>
        private OdbcDataAdapter SetupDataAdapter(string sqlString)
        {
            string odbcCon;
            // Uses the form's dsn, login and pwd, which the DSN expansion sets after a successful
            // connection.
            odbcCon = "pwd=" + pwd + ";UID=" + login + ";DSN=" + dsn;
            return new OdbcDataAdapter(sqlString, odbcCon);
        }

        #endregion  // Тест

        /// <summary>
        /// seekNode always returns null; its result is the set of matching nodes it appends to
        /// alFoundNode. The pattern is trimmed, upper-cased and split on '%', so "%AB%D" gives the
        /// pieces "", "AB" and "D".
        /// </summary>
        private TreeNode seekNode(TreeNodeCollection nodes, string seekText)
        {
            string[] mass = seekText.Trim().ToUpper().Split('%');

            foreach (TreeNode node in nodes)
            {
                // Node text is also trimmed and upper-cased, so matching ignores case and outer
                // spaces.
                string s = node.Text.Trim().ToUpper();
                int startSeek = 0;

                int noFind = 0;
                int curPoz = 0;

                for (int i = 0; i < mass.Length; i++)
                {
                    // Without a leading '%' the first piece must start the text; every later
                    // piece may appear anywhere after the previous one, and without a trailing '%'
                    // the last piece must end the text. So "%AB%D" matches "XABCD", and "AB%D"
                    // matches "ABCD" and "ABXD".
                    if (i == 0)
                    {
                        // поиск начальной точки поиска в строке
                        if (mass[i] == "") startSeek = 0;
                        else startSeek = 1;
                    }

                    // Empty pieces, which come from leading, trailing or doubled '%', are skipped.
                    // An empty pattern therefore matches every node at an allowed depth.
                    if (mass[i] != "")
                    {
                        // поиск слов
                        if (startSeek == 0 || i > 0) curPoz = i == mass.Length - 1 ? s.LastIndexOf(mass[i]) : s.IndexOf(mass[i]);
                        else
                        {
                            // No leading '%' means the first piece must start the text; "AB"
                            // matches "ABX" here, but the end check later rejects it unless a '%'
                            // follows.
                            if (s.StartsWith(mass[i])) curPoz = 0;
                            else curPoz = -1;
                        }

                        // если не найдено - считаем не кэндидат
                        //
                        if (curPoz == -1)
                        {
                            // A piece that is missing rules the node out at once.
                            noFind = 1;
                            break;
                        }
                        try
                        {
                            // Text already matched is cut off, so the next piece is searched only
                            // after it.
                            s = s.Substring(curPoz + mass[i].Length);

                            // в случае большего остатка, не кандидат
                            //
                            if (s.Length > 0 && i == mass.Length - 1) noFind = 1;
                        }
                        catch
                        {
                            break;
                        }
                    }

                }
                // Nodes at depths 1, 3 and 5 are never added, even when they match.
                if (noFind == 0 && (node.Level != 1 && node.Level != 3 && node.Level != 5))
                {
                    alFoundNode.Add(node);
                }
            }


            return null;
        }

        /// <summary>
        /// Runs seekNode over nodes and every collection below them. The list starts afresh when
        /// nodes is the top collection of tablesView.
        /// </summary>
        internal System.Collections.ArrayList findNodes(TreeNodeCollection nodes, string seekText)
        {
            // Comparing with tablesView.Nodes is what marks a fresh search; a call starting below
            // the top appends to the previous list.
            if (nodes == tablesView.Nodes) alFoundNode = new System.Collections.ArrayList();
            seekNode(nodes, seekText);
            // Matches in one collection are added before any of their children's, so with top
            // nodes A and B and A's child A1 all matching, the order is A, B, A1.
            foreach (TreeNode node in nodes) findNodes(node.Nodes, seekText);
            // The same shared list object is returned from every level of the recursion.
            return alFoundNode;
        }

        #region Events

        /// <summary>
        /// No action before a node is selected; selection is never cancelled.
        /// </summary>
        private void tablesView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
        }

        #endregion  // Events

        #region Menu

        private void aboutOnSqlToolsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The About form is shown modally.
            new About().ShowDialog();
        }

        private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only constructs Help with this form as its argument; the instance is not kept.
            new Help(this);
        }
        #endregion  // Menu

        #region ToolBar button
        private void btViewFindNode_Click(object sender, EventArgs e)
        {

            // The find form receives tablesView by reference.
            FormFindNode frm = new FormFindNode(ref tablesView);

            // A nonzero handle means a window with the find form's title already exists, so the
            // new form is disposed and only one find window stays open.
            int hwnd = Win32.FindWindow(null, frm.Text);
            if (hwnd != 0)
            {
                frm.Dispose();
                return;
            }
            // The first tab is selected before the find form appears.
            this.tabControl1.Focus();
            tabControl1.SelectTab(0);
            Point p = this.Location;
            // The find form is placed at the main form's top-left corner; Manual start position
            // keeps Show from moving it.
            frm.Location = new Point(p.X, this.Location.Y);
            frm.StartPosition = FormStartPosition.Manual;
            // Show with an owner keeps the find form modeless and tied to this form.
            frm.Show(this);
        }

        #endregion // ToolBar button

        /// <summary>
        /// Inserts a "select * from &lt;name&gt; where " line into tbQuery at the caret for a
        /// selected table or view node.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // An empty tree skips both the insert and the message.
            if (this.tablesView.Nodes.Count == 0)
                return;
            // Only nodes at the fields level, whose parent is "Tables" or "Views", can be inserted.
            // Anything else falls through to the message below.
            if (this.tablesView.SelectedNode.Parent != null)
                if (this.tablesView.SelectedNode.Level == (int)TreeDepthLevel.FieldsNodeLevel)
                    if (this.tablesView.SelectedNode.Parent.Text == "Tables" ||
                                  this.tablesView.SelectedNode.Parent.Text == "Views")
                    {
                        // The caret position is saved because replacing tbQuery.Text moves it.
                        int sPosTmp = tbQuery.SelectionStart;
                        // Если "курсор" в начале
                        if (tbQuery.SelectionStart == 0)
                            tbQuery.Text = '\r'.ToString() + '\n'.ToString() + "select * from " + this.tablesView.SelectedNode.Text.Trim() +
                                                           " where " + tbQuery.Text;
                        else
                            tbQuery.Text = tbQuery.Text.Substring(0, tbQuery.SelectionStart) +
                                           '\r'.ToString() + '\n'.ToString() + "select * from " + this.tablesView.SelectedNode.Text.Trim() +
                                          " where " + tbQuery.Text.Substring(tbQuery.SelectionStart);
                        // The caret moves 14 characters, the length of "select * from ", past its
                        // saved position.
                        tbQuery.SelectionStart = sPosTmp + ("select * from ").Length;
                        tbQuery.ScrollToCaret();
                        tbQuery.Update();
                        return;
                    }
            // Reached for any other node, including nodes at other depths.
            MessageBox.Show("Only for tables and views!");
        }

        private void findInQueryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu command runs findText.
            findText();
        }

        private void btFindInResult_Click(object sender, EventArgs e)
        {
            // The toolbar button runs findTextInResult.
            findTextInResult();
        }

        private void listboxResult_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A double-click in the result list runs readSelectItems.
            readSelectItems();
        }

    }   // class MainForm

}   // namespace SqlTools

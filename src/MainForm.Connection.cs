/*
 * Runs the main window's connection, tree and query-editor handlers. A background loop in
 * OnTimedEvent polls readDsnName every 3.5 seconds and keeps the top-level nodes of tablesView in
 * step with the returned DSN names. It adds each new name with four child nodes (Tables, Views,
 * Procedures, Triggers) and turns the menus on or off to match. The test-connection button starts
 * or aborts a worker thread that retries an ODBC open until it succeeds. Worker threads reach
 * controls through OnWindow or Invoke. On close the workers are aborted and any query text is
 * written to saveFile.
 */
namespace SqlTools
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Text;
	using System.Data;
	using System.Data.Odbc;
	using System.Threading;

	public partial class MainForm : System.Windows.Forms.Form
	{
		private delegate void TablesView_AfterExpand(object sender, TreeViewEventArgs e);
        private delegate void ViewDsnName();
        private delegate void setTab();

		enum typeIcon {disable, enable, error, run}

        private void tbQuery_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
        }

        private void tbQuery_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Taking whatever effect the drag source allows lets text be dropped onto the query
            // box.
            e.Effect = e.AllowedEffect;
        }

        private void tbQuery_DragLeave(object sender, EventArgs e)
        {

        }


		private void startSplesh()
		{
			new Classes.MoveSplash(new WindowsForms.Splash(), this);
		}

		private void MainForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			Mail.CreateCopyMessage("smtp.example");
		}

		private void tstbMaxCountRecord_TextChanged(object sender, System.EventArgs e)
		{
			// The parsed value is discarded; this only checks that the text is an Int32. Empty,
			// non-numeric or out-of-range text resets the box to "0", which then parses fine on
			// the resulting TextChanged.
			try
			{
				Convert.ToInt32(tstbMaxCountRecord.Text);
			}
			catch
			{
				((System.Windows.Forms.ToolStripTextBox)sender).Text = "0";
			}
		}

		private void createTableToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
		}

		private void compareToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
		}

		private void tsbTestConnect_Click(object sender, System.EventArgs e)
		{
			// The same button both starts and stops the test. Stopping runs on its own thread so
			// the up-to-2-second Join in stopTestConnect does not block the UI thread.
			if(testConnect == null  || !testConnect.IsAlive)
			{
				testConnect = new Thread(new ThreadStart(this.startTestConnect));
				testConnect.Start();
			}
			else
			{
				try
				{
					new Thread(new ThreadStart(this.stopTestConnect)).Start();
				}
				catch{}
			}			
		}

		private void startTestConnect()
		{
			// With no DSN chosen, changeSystemDSNToolStripMenuItem_Click is given a chance to set one; if it is still empty
			// the test is skipped.
			if(dsn == null || dsn.Trim() == "")  OnWindow(this, delegate { changeSystemDSNToolStripMenuItem_Click(null, null); });

			if(dsn == null || dsn.Trim() == "") return;
			
			// The original colour is kept so the button can be restored after the pink/red
			// flashing.
			Color tbTestConnectBackColor = tsbTestConnect.BackColor;
			
			bool FlagConnect = true;
			OdbcConnection conn = null;
			// Copying the settings into locals means every retry uses the values from when the
			// test began.
			string tbDsn		= dsn;
			string tbLogin	= login;
			string tbPasswd = pwd;
			// Keeps trying until Open succeeds. Each failed attempt shows pink for 500 ms, then
			// red for 500 ms, so it retries about once a second. Only stopTestConnect's abort ends
			// a failing loop.
			while(FlagConnect)
			{
				OnWindow(this, delegate { tsbTestConnect.BackColor = Color.HotPink; });
				Thread.Sleep(500);
				// For example, with DSN "Sales", login "sa" and password "x" this gives
				// "pwd=x;UID=sa;DSN=Sales".
				string sConnect = "pwd=" + tbPasswd + ";UID=" + tbLogin + ";DSN=" + tbDsn;
				conn = new OdbcConnection(sConnect);
				FlagConnect = false;
				try{conn.Open();}
				catch
				{
					FlagConnect = true;
					OnWindow(this, delegate { tsbTestConnect.BackColor = Color.Red; });
					Thread.Sleep(500);
				}
				if(!FlagConnect)
				{
					OnWindow(this, delegate { tsbTestConnect.BackColor = tbTestConnectBackColor; });
					OnWindow(this, delegate { MessageBox.Show("Connect to "+ tbDsn +" (server version "+ conn.ServerVersion.Trim() +") Ok"); });
				}
			}
			// Closes the connection that opened, once the loop has ended.
			if(conn != null && conn.State == ConnectionState.Open) conn.Close();
			OnWindow(this, delegate { tsbTestConnect.BackColor = tbTestConnectBackColor; });
		}
		
		/// <summary>
		/// Aborts a running test thread, waits up to two seconds for it to end and marks the button
		/// green. With no thread ever started it returns at once, and errors are swallowed.
		/// </summary>
		private void stopTestConnect()
		{
			try
			{
				if(testConnect == null)
				{
					return;
				}
			
				if(testConnect.IsAlive)
				{
					testConnect.Abort();
					testConnect.Join(TimeSpan.FromSeconds(2));
					OnWindow(this, delegate { tsbTestConnect.BackColor = Color.Green; });
				}
			}
			catch{}
		}

		/// <summary>
		/// Stops background work in a fixed order, showing each step in the status bar. It stops
		/// DSN polling, the connection test, questioning, the schedulers, compare, the running
		/// query, then the DSN-expansion threads. Last, it saves the query text. Because the whole
		/// body sits in one catch, an exception in an earlier step skips the remaining steps,
		/// including the save.
		/// </summary>
		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				stbMain.Text = "Stop odbc renovation ...";	
				timerDSNList.Abort();
				stbMain.Text = "Stop test connection ...";
				this.stopTestConnect();
				stbMain.Text = "Stop scheduler questioning ...";
				if(tquestioning != null){tquestioning.Abort();}
				stbMain.Text = "Stop scheduler ...";
				this.stopScheduler();
				stbMain.Text = "Stop compare ...";
				stopCompare();
				if(tQuery != null) 
				stbMain.Text = "Stop query ...";
				if(tQuery != null && tQuery.IsAlive)
				{
					try
					{
						// Stop runs on a separate thread, so closing does not wait for the query
						// to end.
						new Thread(new ThreadStart(this.Stop)).Start();
					}
					catch{}
				}
				if(newThreadArr != null)
				{
					stbMain.Text = "Stop DSN expansion ...";
					for(int i = 0; i < newThreadArr.Count; i++)
					{
						try
						{
							// Each abort has its own catch so that one failure does not leave the
							// later threads running.
							if(newThreadArr[i] != null) ((Thread)newThreadArr[i]).Abort();
						}
						catch{}
					}
				}
				if(tbQuery.Text.Trim() != "")
				{
					stbMain.Text = "Save query ...";
					try
					{
           			    // The false argument overwrites the previous saved query instead of
           			    // appending to it.
           			    StreamWriter sw = new StreamWriter(saveFile, false, Encoding.Default);
       				    sw.WriteLine(tbQuery.Text);
	        		    sw.Close();
					}
					catch{}
				}
			}
			catch
			{
			}
		}

		private void stopScheduler()
		{
			// Calls stop on every element, so scheduler and each of its entries must be non-null
			// here.
			for(int i = 0; i < scheduler.Length; i++)
			{		
				scheduler[i].stop();
			}
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// When ErrorClose is set, no confirmation is asked. Answering No cancels the close, so
			// the FormClosed shutdown does not run.
			if(!ErrorClose && MessageBox.Show("Do you want to quit?", "odbcPlus",
				MessageBoxButtons.YesNo) == DialogResult.No)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Selects the SQL statement under the mouse. It walks back to the line where the statement
		/// begins, moves that start forward past any later ';' or keyword, walks forward to a blank
		/// line, and cuts the end at the next ';' or keyword.
		/// </summary>
		private void tbQuery_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int charIndex   = tbQuery.GetCharIndexFromPosition(new Point(e.X, e.Y));
			if(tbQuery.Text.Length == 0) return;
			tbQuery.SelectionLength = 0;
			char[]  charArr = {'\n', '\r'};
			int start = 0;
			int loc = charIndex;
			// Each pass takes the start of the line holding loc-1. It stops when that line opens
			// with a keyword. It also stops when the character four places back is a line break,
			// which with \r\n endings means a blank line above. For example, in "select *\r\nfrom
			// t", a click in "from" gives start 10. Index 6 is a space, so loc becomes 7, start
			// becomes 0, and "select" matches.
			while(true)
			{
				if(charIndex == 0)
				{
					start = 0;
					break;
				}
				start   = tbQuery.Text.LastIndexOfAny(charArr, loc - 1) + 1;
				if(
					tbQuery.Text.Substring(start).ToLower().StartsWith("select") ||
					tbQuery.Text.Substring(start).ToLower().StartsWith("update") ||
					tbQuery.Text.Substring(start).ToLower().StartsWith("insert") ||
					tbQuery.Text.Substring(start).ToLower().StartsWith("delete") ||
					tbQuery.Text.Substring(start).ToLower().StartsWith("truncate")
					)
				{
					charIndex = start;
					break;
				}
				else if(start >= 4 && (tbQuery.Text[start - 4] != '\n' && tbQuery.Text[start - 4] != '\r'))
				{
					loc = start - 3;
				}
				else break;
			}

			// Second pass: if a ';' or a keyword occurs after start and before the click, the
			// start moves to it, so the statement before it is not included. Keywords match as
			// plain substrings, even inside longer words.
			charArr[0] = ';';
			charArr[1] = '\x0' ;
			loc = charIndex;
			if(charIndex > 0) 
			{
				int temp = tbQuery.Text.LastIndexOfAny(charArr, charIndex - 1) + 1;
				if(temp > start) start = temp;

				temp = tbQuery.Text.ToLower().LastIndexOf("select", charIndex - 1);
				if(temp > start) start = temp;
				temp = tbQuery.Text.ToLower().LastIndexOf("delete", charIndex - 1);
				if(temp > start) start = temp;
				temp = tbQuery.Text.ToLower().LastIndexOf("insert", charIndex - 1);
				if(temp > start) start = temp;
				temp = tbQuery.Text.ToLower().LastIndexOf("update", charIndex - 1);
				if(temp > start) start = temp;
				temp = tbQuery.Text.ToLower().LastIndexOf("truncate", charIndex - 1);
				if(temp > start) start = temp;
			}
				charArr[0] = '\r';
				charArr[1] = '\x0' ;
				int end = 0;
				loc = charIndex;
				// Scans each \r after loc. end lands on the following \n, and Text[end+2] being
				// '\n' means the next line is empty. With no further \r, the selection runs to the
				// end of the text.
				while(true)
				{
					end = tbQuery.Text.IndexOfAny(charArr, loc + 1) + 1;
					if(end == 0) { end = tbQuery.Text.Length; break;}
					else if(end > tbQuery.Text.Length - 4 || tbQuery.Text[end + 2] == '\n') break;
					else loc = end + 1;;
				}

				charArr[0] = ';';
				charArr[1] = '\x0' ;
				// The +1 keeps the ';' inside the selection. A result of 0 means no ';' was found,
				// and that case is excluded by ini > 0.
				int ini = tbQuery.Text.IndexOfAny(charArr, charIndex + 1) + 1;
				if(ini > 0 && ini < end) end = ini;

				// Cuts the end at the first keyword after the click, so the next statement is not
				// selected.
				ini = tbQuery.Text.ToLower().IndexOf("select", charIndex + 1);
				if(ini > 0 && ini < end) end = ini;
				ini = tbQuery.Text.ToLower().IndexOf("delete", charIndex + 1);
				if(ini > 0 && ini < end) end = ini;
				ini = tbQuery.Text.ToLower().IndexOf("update", charIndex + 1);
				if(ini > 0 && ini < end) end = ini;
				ini = tbQuery.Text.ToLower().IndexOf("insert", charIndex + 1);
				if(ini > 0 && ini < end) end = ini;
				ini = tbQuery.Text.ToLower().IndexOf("truncate", charIndex + 1);
				if(ini > 0 && ini < end) end = ini;

				if(start < 0) start = 0;
				if(end < 0) end = tbQuery.Text.Length;
				tbQuery.SelectionStart = start;
				tbQuery.SelectionLength = end - start;
		}

		private void tbQuery_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Writes the text of each visible node below the selected one and deeper than it, one per
		/// line, to dv.txt, then opens that file in DViewer. Walking moves the tree's selection,
		/// which ends on the last node written. A selected node must exist.
		/// </summary>
		private void toolStripMenuItem6_Click(object sender, System.EventArgs e)
		{
			if(tablesView.Nodes.Count == 0){return;}

			StreamWriter swDV = new
				StreamWriter("dv.txt", false, Encoding.Default);

			TreeNode node = tablesView.SelectedNode.NextVisibleNode;
			int fistNodePos = tablesView.SelectedNode.Level;
			while((node = tablesView.SelectedNode.NextVisibleNode) != null)
			{
				if(node.Level <= fistNodePos) break;
				swDV.WriteLine(node.Text);
				tablesView.SelectedNode = tablesView.SelectedNode.NextVisibleNode;
			}
			swDV.Close();
			// The viewer is shown only when DV.boolYes is true, and is disposed either way.
			SqlTools.WindowsForms.DViewer DV = new SqlTools.WindowsForms.DViewer("dv.txt", SMTPServer, mailAddress);
			if(DV.boolYes) DV.ShowDialog();
			DV.Dispose();
		}

		private void editingExtetionODBCToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			SqlTools.WindowsForms.DViewer DV = new SqlTools.WindowsForms.DViewer(".\\Settings\\ExtentionTunningODBC.xml", SMTPServer, mailAddress);
			if(DV.boolYes) DV.ShowDialog();
			DV.Dispose();
		}

		private void editScenarioExportToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			SqlTools.WindowsForms.DViewer DV = new SqlTools.WindowsForms.DViewer(".\\Settings\\ScenarioExport.xml", SMTPServer, mailAddress);
			if(DV.boolYes) DV.ShowDialog();
			DV.Dispose();
		}

		private void MainForm_Activated(object sender, System.EventArgs e)
		{
		}

		private void p(object sender, EventArgs e)
		{
		}

		
		/// <summary>
		/// Picks text from the active tab: the selection in a text box, or the selected result row.
		/// It writes that text to a numbered file and opens it in DViewer. Other tabs return
		/// without doing anything, and empty text does nothing.
		/// </summary>
		private void btToEMail_Click(object sender, System.EventArgs e)
		{
			int fileNumber = 0;
			string textForView = "";
			switch(tabControl1.SelectedTab.Name)
			{
				case "tpQuery":
					textForView = tbQuery.SelectedText;
					break;

				case "tpResult":
					if(listboxResult.SelectedItem == null) break;
					textForView = listboxResult.SelectedItem.ToString();
					break;

				case "Warehouse":
					textForView = textBoxTR.SelectedText;
					break;

				case "compareResult":
					textForView = textBoxCR.SelectedText;
					break;
				default:
					return;
			}
			if(textForView != "")
			{
				while(true)
				{
				try
				{
					// PadLeft gives names like 000.txt or 007.txt. Numbers of 1000 and up keep all
					// their digits.
					string f = fileNumber.ToString().PadLeft(3, '0') + ".txt";
					StreamWriter sw = new StreamWriter(f, false);
					sw.WriteLine(textForView);
					sw.Close();
					SqlTools.WindowsForms.DViewer DV = new SqlTools.WindowsForms.DViewer(f, SMTPServer, mailAddress);
					if(DV.boolYes) DV.ShowDialog();
					DV.Dispose();
				}
				catch(IOException)
				{
					// Any IOException in the block moves on to the next file name. For example, if
					// 000.txt cannot be written, 001.txt is tried. Other errors are shown once and
					// end the loop.
					fileNumber ++;
					continue;
				}
				catch(Exception ex){MessageBox.Show(ex.Message);}
				break;
				}
			}
		}

		private void toolStripMenuItem7_Click(object sender, System.EventArgs e)
		{
			// Acts only on a top-level DSN node. Indexes 0-3 are the Tables, Views, Procedures and
			// Triggers children created by addNode.
			if(tablesView.Nodes != null && tablesView.Nodes.Count != 0 && tablesView.SelectedNode != null
				&& tablesView.SelectedNode.Level == (int)TreeDepthLevel.DsnNodeLevel)
			{
				if(MessageBox.Show("Close DSN " + tablesView.SelectedNode.Text + " ?", "", MessageBoxButtons.YesNo) == DialogResult.No) return;
				tablesView.SelectedNode.Nodes[0].Nodes.Clear();
				tablesView.SelectedNode.Nodes[1].Nodes.Clear();
				tablesView.SelectedNode.Nodes[2].Nodes.Clear();
				tablesView.SelectedNode.Nodes[3].Nodes.Clear();
				tablesView.SelectedNode.Collapse();
				tablesView.SelectedNode.ForeColor = tablesView.ForeColor;
			}
		}

		private void delNode(int index)
		{
				tablesView.Nodes.Remove(tablesView.Nodes[index]);
		}
		
		/// <summary>
		/// Called on the UI thread through Invoke. Nodes.Count - 1 is the node just appended, which
		/// then gets its four category children.
		/// </summary>
		private void addNode(string[] dsnName, int index)
		{

				tablesView.Nodes.Add(dsnName[index]);

				tablesView.Nodes[tablesView.Nodes.Count - 1].Nodes.Add("Tables");
				tablesView.Nodes[tablesView.Nodes.Count - 1].Nodes.Add("Views");
				tablesView.Nodes[tablesView.Nodes.Count - 1].Nodes.Add("Procedures");
				tablesView.Nodes[tablesView.Nodes.Count - 1].Nodes.Add("Triggers");


		}

		private delegate void dlgAddNode(string[] dsnViewNode, int i);
		private delegate void dlgDelNode(int i);
		/// <summary>
		/// An endless polling loop meant for a worker thread. A null result from readDsnName skips
		/// the round, and an empty result clears the tree and disables the menus. Otherwise names
		/// are compared ignoring case and surrounding spaces. Missing names are added and nodes
		/// whose name has gone are removed. After each change setArrDsnPwd is rerun and the menus
		/// are updated.
		/// </summary>
		private void OnTimedEvent()
		{
			while(true)
			{
				Thread.Sleep(3500);
				string[] dsnViewNode = readDsnName();
				if(dsnViewNode == null)	continue;
				if(dsnViewNode.Length > 0)
				{
					for(int i = 0; i < dsnViewNode.Length; i++)
					{
						bool flagIF = false;
						for(int j=0; j < tablesView.Nodes.Count; j++)
						{
							if(tablesView.Nodes[j].Text.Trim().ToUpper() == dsnViewNode[i].Trim().ToUpper())
							{
								flagIF = true;
								break;
							}
						}
						if(!flagIF)
						{
							// The placeholder title shown when no DSN exists is replaced once a
							// DSN appears.
							OnWindow(this, delegate { if(this.Text == "Add system dsn (Tuning-Edit system DSN)")  this.Text = "Connect to "; });
							tablesView.Invoke(new dlgAddNode(addNode), new object[]{dsnViewNode, i});
							OnWindow(this, delegate
							{
								setArrDsnPwd();
								menuEnable(true);
							});
						}
					}
					for(int i=0; i < tablesView.Nodes.Count; i++)
					{
						bool flagIF = false;
						for(int j = 0; j < dsnViewNode.Length; j++)
						{
							if(tablesView.Nodes[i].Text.Trim().ToUpper() == dsnViewNode[j].Trim().ToUpper()) { flagIF = true; break;}
						}
						if(!flagIF)
						{
							tablesView.Invoke(new dlgDelNode(delNode), new object[]{i});
							OnWindow(this, delegate
							{
								setArrDsnPwd();
								// When the last DSN node has been removed, the placeholder title
								// returns and the menus are disabled.
								if(tablesView.Nodes.Count == 0) { this.Text = "Add system dsn (Tuning-Edit system DSN)"; menuEnable(false); }
								else menuEnable(true);
							});
						}
					}
				}
				else
				{
					OnWindow(this, delegate
					{
						tablesView.Nodes.Clear();
						InitializeMy();
						this.Text = "Add system dsn (Tuning-Edit system DSN)";
						menuEnable(false);
					});
				}
			}
		}
		
		//===============================
		private void menuEnable(bool input)
		{
			toolStrip1.Enabled = input;
			connectToolStripMenuItem.Enabled		= input;
			saveLoadToolStripMenuItem.Enabled		= input;
			resultToolStripMenuItem.Enabled			= input;
			transactionsToolStripMenuItem.Enabled	= input;
			toolStripMenuItem4.Enabled				= input;
			toolStripMenuItem5.Enabled				= input;
			ptintToolStripMenuItem.Enabled			= input;
			helpToolStripMenuItem.Enabled			= input;
		}
		//===============================

		private delegate void dlgViewNode(TreeNode node, DataRow row, int n);
		private delegate void dlgViewNodeRow(TreeNode node, DataRow row);
		private delegate void dlgViewNodeIndexFields(TreeNode node, DataRow row, DataColumn col, int n);
		private delegate void dlgViewNodeView(TreeNode node, DataRow row, DataColumn col);
		private delegate void dlgViewNodeTriggers(TreeNode node, DataRow row);

		/// <summary>
		/// Climbs from the selected node to its DSN node, empties the four category lists, and
		/// collapses then expands the node. A null selection throws inside the try and is ignored.
		/// </summary>
		private void refreshToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(tablesView.Nodes != null && tablesView.Nodes.Count != 0)
				{
					TreeNode node = tablesView.SelectedNode;
					while(node.Level != (int)TreeDepthLevel.DsnNodeLevel) node = node.Parent;
					node.Collapse();
					node.Nodes[0].Nodes.Clear();
					node.Nodes[1].Nodes.Clear();
					node.Nodes[2].Nodes.Clear();
					node.Nodes[3].Nodes.Clear();
					node.Expand();
				}
			}
			catch{}
		}

		private void tsbOptionCompare_Click(object sender, EventArgs e)
		{
			// The dialog is modal. Its five compare settings are copied back however it was
			// closed.
			SqlTools.WindowsForms.OptionsCompare OC = new SqlTools.WindowsForms.OptionsCompare(compareTables, compareFields, compareType, compareOrder, compareLength);
			OC.ShowDialog();
            compareTables = OC.compareTables;
			compareFields = OC.compareFields;
			compareType   = OC.compareType;
			compareOrder  = OC.compareOrder;
			compareLength = OC.compareLength;
			OC.Dispose();
		}

		private void menuItem10_Click_1(object sender, System.EventArgs e)
		{
			// Uses the item that is first in the selection; with none selected nothing stops.
			if(listView1.Items.Count == 0 || listView1.SelectedIndices.Count == 0) return;
			int selectItemListView = 0;
			for(int i = 0; i < listView1.Items.Count; i++) {if(listView1.SelectedIndices.IndexOf(i) == 0)	{selectItemListView = i;}}
			scheduler[selectItemListView].stop();
		}

		private void searchInQueryToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// A nonzero FindWindow result means a window with that title is already open, so only
			// one search dialog exists at a time.
			if(Win32.FindWindow(null, "Search and replace in query") != 0) return;
			tabControl1.Focus(); tabControl1.SelectTab(0);
			FormFindAndReplaceText ffrt = new FormFindAndReplaceText(ref tbQuery);
			Point newLocation;
			Point locOwner = this.Location;
			// Puts the dialog's right edge on the form's right edge. For example, a form at x 100
			// and width 800 with a 300-wide dialog gives x 600.
			newLocation = new Point(locOwner.X + this.Size.Width - ffrt.Width, this.Location.Y);
			ffrt.StartPosition = FormStartPosition.Manual;
			ffrt.Location = newLocation;
			ffrt.Show(this);
		}
	}
}

/*
 * Menu, toolbar and scheduler handlers of the main form. The Options handler copies settings from
 * the dialog into form fields, applies fonts and colours to the controls that exist, and writes
 * everything under LocalMachine Software\SqlTools through the shared rk key. Scheduler jobs are
 * kept in two parallel collections, the rows of listView1 and the scheduler array, matched by
 * index. The add, edit and remove handlers and the polling loop all rely on that match.
 * analysisOfTheLine uses seekSeparator to cut a script into single commands, skipping separators
 * inside double quotes. The DSN tree is rebuilt by a worker thread that hands the work back
 * through tablesView.Invoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Threading;
using Microsoft.Win32;

namespace SqlTools
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the Options dialog seeded with every current setting. Fields, controls and the
        /// registry change only when the dialog reports opt.save, and any exception raised along
        /// the way is shown in a message box.
        /// </summary>
        public void optionsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
			Options opt = new Options(mailAddress, SMTPServer, formatNumeric, formatText, separator, prefix, suffix, fixLength, printHeaders, beginScript, syntaxAnalysis, separatorRequest, FCQEditColor, FCQEditFont, FCQEditSize, FCQEditStyle, FCQPrintColor, FCQPrintFont, FCQPrintSize, FCQPrintStyle, FCREditColor, FCREditFont, FCREditSize, FCREditStyle, FCRPrintColor, FCRPrintFont, FCRPrintSize, FCRPrintStyle,  FCTREditColor, FCTREditFont, FCTREditSize, FCTREditStyle, FCTRPrintColor, FCTRPrintFont, FCTRPrintSize, FCTRPrintStyle,  FCCEditColor, FCCEditFont, FCCEditSize, FCCEditStyle, FCCPrintColor, FCCPrintFont, FCCPrintSize, FCCPrintStyle, FCNEditColor, FCNEditFont, FCNEditSize, FCNEditStyle);
			// ShowDialog blocks until the dialog closes, so opt.save and the other opt values are
			// final when read below.
			opt.ShowDialog();
			try
			{
				if (opt.save)
				{
					mailAddress = opt.mailAddress;
					SMTPServer = opt.SMTPServer;
					formatNumeric = opt.formatNumeric;
					formatText = opt.formatText;
					separator = opt.separator;
					prefix = opt.prefix;
					suffix = opt.suffix;
					fixLength = opt.fixLength;
					printHeaders = opt.printHeaders;
					beginScript = opt.beginScript;
					separatorRequest = opt.separatorRequest;
					syntaxAnalysis = opt.syntaxAnalysis;
					
					// Opened writable so SetValue works, and kept in the rk field that
					// button7_Click and tabControl1_DoubleClick also write through. If the key is
					// absent, OpenSubKey gives null and the first SetValue throws into the catch
					// below.
					rk = Registry.LocalMachine.OpenSubKey("Software\\SqlTools", true);
					// These general settings are stored as strings passed through
					// CP.EncryptorString. The font settings written further down are stored
					// straight from opt.
					rk.SetValue("mailAddress", CP.EncryptorString(mailAddress));
					rk.SetValue("SMTPServer", CP.EncryptorString(SMTPServer));
					rk.SetValue("formatNumeric", CP.EncryptorString(formatNumeric.ToString()));
					rk.SetValue("formatText", CP.EncryptorString(formatText.ToString()));
					rk.SetValue("separator", CP.EncryptorString(separator));
					rk.SetValue("prefix", CP.EncryptorString(prefix));
					rk.SetValue("suffix", CP.EncryptorString(suffix));
					rk.SetValue("fixLength", CP.EncryptorString(fixLength));
					rk.SetValue("printHeaders", CP.EncryptorString(printHeaders));
					rk.SetValue("beginScript", CP.EncryptorString(beginScript));
					rk.SetValue("separatorRequest", CP.EncryptorString(separatorRequest));
					rk.SetValue("syntaxAnalysis", CP.EncryptorString(syntaxAnalysis));

					FCQEditColor = opt.FCQEditColor;
					FCQEditSize = opt.FCQEditSize;
					FCQEditStyle = opt.FCQEditStyle;
					FCQEditFont = opt.FCQEditFont;
					// Colours are held as Win32 colour integers and converted with
					// ColorTranslator.FromWin32. Styles are integers cast to FontStyle flags, so a
					// stored 3 becomes Bold | Italic (Bold 1 + Italic 2).
					this.tbQuery.ForeColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(FCQEditColor));
					this.tbQuery.Font = new System.Drawing.Font(opt.FCQEditFont, Convert.ToSingle(FCQEditSize), (System.Drawing.FontStyle) Convert.ToInt16(FCQEditStyle));
					FCQPrintFont = opt.FCQPrintFont;
					FCQPrintSize = opt.FCQPrintSize;
					FCQPrintStyle = opt.FCQPrintStyle;
					FCQPrintColor = opt.FCQPrintColor;

					FCREditColor = opt.FCREditColor;
					FCREditFont = opt.FCREditFont;
					FCREditSize = opt.FCREditSize;
					FCREditStyle = opt.FCREditStyle;
					this.listboxResult.ForeColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(FCREditColor));
					this.listboxResult.Font = new System.Drawing.Font(FCREditFont, Convert.ToSingle(FCREditSize), (System.Drawing.FontStyle) Convert.ToInt16(FCREditStyle));
					FCRPrintColor = opt.FCRPrintColor;
					FCRPrintFont = opt.FCRPrintFont;
					FCRPrintSize = opt.FCRPrintSize;
					FCRPrintStyle = opt.FCRPrintStyle;

					FCTREditColor = opt.FCTREditColor;
					FCTREditFont = opt.FCTREditFont;
					FCTREditSize = opt.FCTREditSize;
					FCTREditStyle = opt.FCTREditStyle;
					// The Warehouse tab exists only after menuItem9_Click has created it. Its
					// first control is the TextBox added there, hence the cast of coll[0].
					if (tempResult != null)
					{
						Control.ControlCollection coll = this.tempResult.Controls;
						((TextBox) coll[0]).Font = new System.Drawing.Font(FCTREditFont, (System.Single) Convert.ToDouble(FCTREditSize), (System.Drawing.FontStyle) Convert.ToInt16(FCTREditStyle));
						((TextBox) coll[0]).ForeColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(FCTREditColor));
					}
					FCTRPrintColor = opt.FCTRPrintColor;
					FCTRPrintFont = opt.FCTRPrintFont;
					FCTRPrintSize = opt.FCTRPrintSize;
					FCTRPrintStyle = opt.FCTRPrintStyle;

					// Comparison settings are applied only to compareResult below, and only if
					// that page exists.
					FCCEditColor = opt.FCCEditColor;
					FCCEditFont = opt.FCCEditFont;
					FCCEditSize = opt.FCCEditSize;
					FCCEditStyle = opt.FCCEditStyle;

					// These settings style the tablesView tree. This group has no print values,
					// and only the four edit values are saved for it.
					FCNEditColor = opt.FCNEditColor;
					FCNEditFont = opt.FCNEditFont;
					FCNEditSize = opt.FCNEditSize;
					FCNEditStyle = opt.FCNEditStyle;
					this.tablesView.ForeColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(FCNEditColor));
					this.tablesView.Font = new System.Drawing.Font(FCNEditFont, Convert.ToSingle(FCNEditSize), (System.Drawing.FontStyle) Convert.ToInt16(FCNEditStyle));
					// Same pattern as the Warehouse page: the first control of compareResult is
					// taken to be a TextBox.
					if (compareResult != null)
					{
						Control.ControlCollection coll = this.compareResult.Controls;
						((TextBox) coll[0]).Font = new System.Drawing.Font(FCCEditFont, (System.Single) Convert.ToDouble(FCCEditSize), (System.Drawing.FontStyle) Convert.ToInt16(FCCEditStyle));
						((TextBox) coll[0]).ForeColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(FCCEditColor));
					}
					FCCPrintColor = opt.FCCPrintColor;
					FCCPrintFont = opt.FCCPrintFont;
					FCCPrintSize = opt.FCCPrintSize;
					FCCPrintStyle = opt.FCCPrintStyle;
				 
					rk.SetValue("FCQEditColor", opt.FCQEditColor);
					rk.SetValue("FCQEditFont", opt.FCQEditFont);
					rk.SetValue("FCQEditSize", opt.FCQEditSize);
					rk.SetValue("FCQEditStyle", opt.FCQEditStyle);
					rk.SetValue("FCQPrintColor", opt.FCQPrintColor);
					rk.SetValue("FCQPrintFont", opt.FCQPrintFont);
					rk.SetValue("FCQPrintSize", opt.FCQPrintSize);
					rk.SetValue("FCQPrintStyle", opt.FCQPrintStyle);

					rk.SetValue("FCREditColor", opt.FCREditColor);
					rk.SetValue("FCREditFont", opt.FCREditFont);
					rk.SetValue("FCREditSize", opt.FCREditSize);
					rk.SetValue("FCREditStyle", opt.FCREditStyle);
					rk.SetValue("FCRPrintColor", opt.FCRPrintColor);
					rk.SetValue("FCRPrintFont", opt.FCRPrintFont);
					rk.SetValue("FCRPrintSize", opt.FCRPrintSize);
					rk.SetValue("FCRPrintStyle", opt.FCRPrintStyle);

					rk.SetValue("FCTREditColor", opt.FCTREditColor);
					rk.SetValue("FCTREditFont", opt.FCTREditFont);
					rk.SetValue("FCTREditSize", opt.FCTREditSize);
					rk.SetValue("FCTREditStyle", opt.FCTREditStyle);
					rk.SetValue("FCTRPrintColor", opt.FCTRPrintColor);
					rk.SetValue("FCTRPrintFont", opt.FCTRPrintFont);
					rk.SetValue("FCTRPrintSize", opt.FCTRPrintSize);
					rk.SetValue("FCTRPrintStyle", opt.FCTRPrintStyle);

					rk.SetValue("FCCEditColor", opt.FCCEditColor);
					rk.SetValue("FCCEditFont", opt.FCCEditFont);
					rk.SetValue("FCCEditSize", opt.FCCEditSize);
					rk.SetValue("FCCEditStyle", opt.FCCEditStyle);
					rk.SetValue("FCCPrintColor", opt.FCCPrintColor);
					rk.SetValue("FCCPrintFont", opt.FCCPrintFont);
					rk.SetValue("FCCPrintSize", opt.FCCPrintSize);
					rk.SetValue("FCCPrintStyle", opt.FCCPrintStyle);

					rk.SetValue("FCNEditColor", opt.FCNEditColor);
					rk.SetValue("FCNEditFont", opt.FCNEditFont);
					rk.SetValue("FCNEditSize", opt.FCNEditSize);
					rk.SetValue("FCNEditStyle", opt.FCNEditStyle);

					opt.Dispose();
				}
				else opt.Dispose();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
        }

        private void contextMenu1_Popup(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Copies the selected result lines to the clipboard. Each line is followed by '\n' then
        /// '\r', in that order. With nothing selected the loop adds nothing.
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
			if (listboxResult.SelectedItems != null)
			{
				String s = "";
				for (int i = 0; i < listboxResult.SelectedIndices.Count; i++)
				{
					s = s + listboxResult.Items[listboxResult.SelectedIndices[i]] + '\n' + '\r';
				}
				Clipboard.SetDataObject(s);
			}
		}

        private void textBox1_TextChanged(object sender, System.EventArgs e)
        {
		
        }

        private void addODBCDSNToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        	new odbc();
        }

        /// <summary>
        /// Shows a colour dialog whose choice is not read, then a font dialog. Only on OK is the
        /// font applied to tbQuery and stored through rk, which must already have been opened.
        /// </summary>
        private void button7_Click(object sender, System.EventArgs e)
        {
			new ColorDialog().ShowDialog();
			FontDialog fd = new FontDialog();
			if (fd.ShowDialog() == DialogResult.OK)
			{
				this.tbQuery.Font = fd.Font;
				rk.SetValue("name", this.tbQuery.Font.Name);
				rk.SetValue("size", this.tbQuery.Font.Size);
				// The style is saved as its integer text, e.g. "1" for Bold.
				rk.SetValue("style", ((int)this.tbQuery.Font.Style).ToString());
			}
		}

        /// <summary>
        /// Each double-click moves the tabs one step round Top, Right, Bottom, Left and back to
        /// Top. The new position is saved as its enum number, e.g. 3 for Right.
        /// </summary>
        private void tabControl1_DoubleClick(object sender, System.EventArgs e)
        {
			switch (tabControl1.Alignment)
			{
				case TabAlignment.Top:
				{
					tabControl1.Alignment = TabAlignment.Right;
					break;
				}
				case TabAlignment.Right:
				{
					tabControl1.Alignment = TabAlignment.Bottom;
					break;
				}
				case TabAlignment.Bottom:
				{
					tabControl1.Alignment = TabAlignment.Left;
					break;
				}
				case TabAlignment.Left:
				{
					tabControl1.Alignment = TabAlignment.Top;
					break;
				}
			}
			rk.SetValue("Alignment", Convert.ToInt16(tabControl1.Alignment));
		}

        /// <summary>
        /// Adds a scheduled job through Form4 in mode 1. On success it appends a row whose
        /// sub-items are, in order, time, user id, script and result. Other handlers read those
        /// columns by position: [1] time, [3] script, [4] result.
        /// </summary>
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
			Form4 f = new Form4(1, 2);
			f.ShowDialog();
			if (f.sresult)
			{
				listView1.Items.Add(f.rdsn);
				listView1.Items[listView1.Items.Count - 1].SubItems.Add(f.rtime);
				listView1.Items[listView1.Items.Count - 1].SubItems.Add(f.ruid);
				listView1.Items[listView1.Items.Count - 1].SubItems.Add(f.rscript);
				listView1.Items[listView1.Items.Count - 1].SubItems.Add(f.rresult);
				listView1.Items[listView1.Items.Count - 1].Checked = f.rchecked;
				if (f.rchecked)
				{
					listView1.Items[listView1.Items.Count - 1].ImageIndex = (int)typeIcon.enable;
				}
				else
				{
					listView1.Items[listView1.Items.Count - 1].ImageIndex = (int)typeIcon.disable;
				}
				// Reads the Scheduler subkey names and opens the one at the new job's position.
				// That position must exist or the indexing throws. The key is closed again at once
				// without being read.
				RegistryKey rk1 = null;

				Scheduler[] t1 = scheduler;
				// Grows the array by copying into a new one that is one longer. The new job takes
				// slot t1.Length, the same index as the row just added, keeping the two
				// collections aligned.
				scheduler = new Scheduler[t1.Length + 1];
				t1.CopyTo(scheduler, 0);

				rk1 = Registry.LocalMachine.OpenSubKey("Software\\SqlTools\\Scheduler", true);
				string[] s = rk1.GetSubKeyNames();
				rk1.Close();
				rk1 = Registry.LocalMachine.OpenSubKey("Software\\SqlTools\\Scheduler\\" + s[t1.Length].Trim(), true);
				rk1.Close();
				
				// The time is padded and cut to exactly ten characters, so "12:30" becomes "12:30"
				// followed by five spaces.
				scheduler[t1.Length] = new Scheduler(f.rdsn, f.ruid, f.rpwd, f.rscript, f.rresult, f.rtime.PadRight(10).Substring(0, 10), beginScript, formatText, formatNumeric, prefix, suffix, separator, fixLength, printHeaders, separatorRequest, syntaxAnalysis, TIL);

				f.Dispose();
			}
		}

        /// <summary>
        /// Edits the job in the first selected row through Form4 in mode 2. IndexOf(i) == 0 is true
        /// only for the lowest selected index. With no selection, index stays 0 and the first row
        /// is edited.
        /// </summary>
        private void menuItem3_Click(object sender, System.EventArgs e)
        {
			if (listView1.Items.Count == 0)
				return;

			int index = 0;
			for (int i = 0; i < listView1.Items.Count;i++)
			{
				if (listView1.SelectedIndices.IndexOf(i) == 0)
					index = i;
			}

			Form4 f = new Form4(2, index);
			f.ShowDialog();
			if (f.sresult)
			{
				// The row is removed and reinserted at the same index, so it still lines up with
				// scheduler[index].
				listView1.Items.RemoveAt(index);
				listView1.Items.Insert(index, f.rdsn);
				listView1.Items[index].SubItems.Add(f.rtime);
				listView1.Items[index].SubItems.Add(f.ruid);
				listView1.Items[index].SubItems.Add(f.rscript);
				listView1.Items[index].SubItems.Add(f.rresult);
				listView1.Items[index].Checked = f.rchecked;
				if (listView1.Items[index].Checked)
				{
					listView1.Items[index].ImageIndex = (int)typeIcon.enable;
				}
				else
				{
					listView1.Items[index].ImageIndex = (int)typeIcon.disable;
				}
				listView1.Items[index].Selected = true;
				scheduler[index].dsn = f.rdsn;
				scheduler[index].uid = f.ruid;
				scheduler[index].time = f.rtime;
				scheduler[index].filescript = f.rscript;
				scheduler[index].outscript = f.rresult;
				scheduler[index].pwd = f.rpwd;
			}

		}

        /// <summary>
        /// After a Yes answer, deletes the first selected row, its stored entry and its scheduler
        /// slot.
        /// </summary>
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
			string message = "Confirm removing";
			string caption = "Warning";
			MessageBoxButtons buttons = MessageBoxButtons.YesNo;
			if (MessageBox.Show(this, message, caption, buttons, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0)
				== DialogResult.No)
				return;
			// Nothing is removed unless a row is selected.
			if (listView1.Items.Count == 0 || listView1.SelectedIndices.Count == 0)
				return;

			// Same first-selected-row lookup as in the edit handler.
			int index = 0;
			for (int i = 0; i < listView1.Items.Count;i++)
			{
				if (listView1.SelectedIndices.IndexOf(i) == 0)
					index = i;
			}

			listView1.Items.RemoveAt(index);
			// The form is never shown. Calling btOk_Click directly runs its mode 3 action for this
			// index.
			Form4 f = new Form4(3, index);
			f.btOk_Click(null, null);
			f.Dispose();

			// The job is stopped before its slot is dropped from the array.
			scheduler[index].stop();
			// t1 holds the slots before index, and t2 the slots after it, sized from the row count
			// already reduced by one. Example: 5 jobs, index 1 gives t1 length 1 and t2 length 3.
			// Slots 2..4 go to t2[0..2], and the new array of 4 is t1 followed by t2.
			Scheduler[] t1 = new Scheduler[index];
			Scheduler[] t2 = new Scheduler[listView1.Items.Count - index];

			for (int i = 0;i < t1.Length;i++)
			{
				t1[i] = scheduler[i];
			}
			for (int i = index + 1; i < scheduler.Length;i++)
			{
				t2[i - t1.Length-1] = scheduler[i];
			}
			scheduler = new Scheduler[(scheduler.Length - 1)];
			for (int i = 0; i < scheduler.Length;i++)
			{
				if (i < t1.Length)
				{
					scheduler[i] = t1[i];
				}
				else
				{
					scheduler[i] = t2[i-t1.Length];
				}
			}
		}

        /// <summary>
        /// On close, aborts the DSN timer, any running query and the polling threads, stops every
        /// scheduler and any comparison, then saves non-blank query text.
        /// </summary>
        private void MainForm_Closed(object sender, System.EventArgs e)
        {
			timerDSNList.Abort();

			if (tQuery != null && tQuery.IsAlive)
			{
				tQuery.Abort();
				tQuery = null;
				stbMain.Text = "Break query ...";
			}

			if (tquestioning != null)
			{
				tquestioning.Abort();
			}
			if (scheduler != null)
			{
				for (int i=0;i < scheduler.Length; i++)
				{
					scheduler[i].stop();
				}
			}
			this.stopCompare();

			if (this.tbQuery.Text.Trim() != "")
			{
				try
				{
					// false overwrites saveFile. The text uses the system default encoding, and
					// any write error is ignored.
					StreamWriter swSave = new StreamWriter(saveFile, false, System.Text.Encoding.Default);
					swSave.WriteLine(tbQuery.Text);
					swSave.Close();
				}
				catch{}
			}
		}

        /// <summary>
        /// Runs forever, passing a pass over listView1 to OnWindow every 10 seconds. A checked row
        /// runs when its time column equals the current hours and minutes.
        /// </summary>
        void questioning()
        {
			while(true)
			{
				OnWindow(this, delegate
				{
					for (int i = 0; i < listView1.Items.Count; i++)
					{
						// The first five characters of TimeOfDay give "hh:mm", e.g. 14:05:33.12
						// gives "14:05". With a 10-second sleep, one minute can match on up to six
						// passes, and the time string is handed to run each time.
						if (listView1.Items[i].SubItems[1].Text == DateTime.Now.TimeOfDay.ToString().Substring(0,5) && listView1.Items[i].Checked == true)
						{
							scheduler[i].run(DateTime.Now.TimeOfDay.ToString().Substring(0,5), ref listView1, i);
						}
					}
				});
				Thread.Sleep(10000);
			}
        }

        /// <summary>
        /// Control characters from the keyboard: 5 is Ctrl+E, which runs the script, and 6 is
        /// Ctrl+F, which opens the find window.
        /// </summary>
        private void tbQuery_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
			if (e.KeyChar == 5)
			{
				runScriptToolStripMenuItem_Click(null, null);
			}

			if (e.KeyChar == 6)
			{
				findText();
			}
		}

        /// <summary>
        /// Opens at most one "Find in query" window: a nonzero Win32.FindWindow result means one is
        /// already open, so the method returns. The query tab is selected first.
        /// </summary>
        void findText()
        {
			if (Win32.FindWindow(null, "Find in query") != 0) return;
			tabControl1.Focus();
			tabControl1.SelectTab(0);
			FormFindText formFT = new FormFindText(ref tbQuery, 1);
			Point pt;
			System.Drawing.Point Loc = this.Location;
			// Aligns the find window's right edge with the form's right edge. A form at X 100 and
			// 800 wide with a 300-wide dialog puts it at X 600.
			pt = new Point(Loc.X + this.Size.Width - formFT.Width, this.Location.Y);
			formFT.StartPosition = FormStartPosition.Manual;
			formFT.Location = pt;
			formFT.Show(this);
        }

        /// <summary>
        /// Same as findText, but for the result list on tab 1, in mode 2 and with its own window
        /// title.
        /// </summary>
        void findTextInResult()
        {
			if (Win32.FindWindow(null, "Find in result") != 0) return;
			tabControl1.Focus();
			tabControl1.SelectTab(1);
			FormFindText formFT = new FormFindText(ref listboxResult, 2);
			Point pt;
			System.Drawing.Point Loc = this.Location;
			pt = new Point(Loc.X + this.Size.Width - formFT.Width, this.Location.Y);
			formFT.StartPosition = FormStartPosition.Manual;
			formFT.Location = pt;
			formFT.Show(this);
        }

        /// <summary>
        /// Fills listView1 with three fixed sample rows and four columns. Width -2 sizes each
        /// column to its header text. The image list assigned is empty.
        /// </summary>
        void il()
        {
			ListViewItem item1 = new ListViewItem("DNS1", 0);
			item1.Checked = true;
			item1.SubItems.Add("1");
			item1.SubItems.Add("2");
			item1.SubItems.Add("3");
			ListViewItem item2 = new ListViewItem("DNS2", 1);
			item2.Checked = true;
			item2.SubItems.Add("4");
			item2.SubItems.Add("5");
			item2.SubItems.Add("6");
			ListViewItem item3 = new ListViewItem("DNS3", 0);
			item3.Checked = true;
			item3.SubItems.Add("7");
			item3.SubItems.Add("8");
			item3.SubItems.Add("9");
			listView1.Columns.Add("DNS", -2, HorizontalAlignment.Left);
			listView1.Columns.Add("Time", -2, HorizontalAlignment.Left);
			listView1.Columns.Add("Server", -2, HorizontalAlignment.Left);
			listView1.Columns.Add("Result", -2, HorizontalAlignment.Left);
			listView1.Items.AddRange(new ListViewItem[] { item1, item2, item3});
			ImageList imageList1 = new ImageList();
			listView1.SmallImageList = imageList1;
		}

        private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {

		}

        /// <summary>
        /// Runs the job in the first selected row at once, passing "-1" instead of a clock time.
        /// Unlike the edit handler, no selection leaves index at -1 and nothing runs.
        /// </summary>
        private void sRun(object sender, System.EventArgs e)
        {
			if (listView1.Items.Count == 0)
				return;

			int index = -1;
			for (int i = 0; i < listView1.Items.Count;i++)
			{
				if (listView1.SelectedIndices.IndexOf(i) == 0)
					index = i;
			}

			if (index == -1)
			{
				return;
			}

			scheduler[index].run("-1", ref listView1, index);
		}

        /// <summary>
        /// Opens the first selected job's result file, column 4, together with the mail settings.
        /// </summary>
        private void menuItem6_Click(object sender, System.EventArgs e)
        {
			if (listView1.Items.Count == 0)
				return;

			int index = -1;
			for (int i = 0; i < listView1.Items.Count;i++)
			{
				if (listView1.SelectedIndices.IndexOf(i) == 0)
					index = i;
			}

			if (index == -1)
			{
				return;
			}
			new Result(listView1.Items[index].SubItems[4].Text, SMTPServer, mailAddress);
		}

        /// <summary>
        /// Same as menuItem6_Click, but opens the script path in column 3.
        /// </summary>
        private void menuItem7_Click(object sender, System.EventArgs e)
        {
			if (listView1.Items.Count == 0)
				return;

			int index = -1;
			for (int i = 0; i < listView1.Items.Count;i++)
			{
				if (listView1.SelectedIndices.IndexOf(i) == 0)
					index = i;
			}

			if (index == -1)
			{
				return;
			}
			new Result(listView1.Items[index].SubItems[3].Text, SMTPServer, mailAddress);
		}

        /// <summary>
        /// Opens the last query's result file, but only when the result list has lines and the file
        /// fresult exists.
        /// </summary>
        private void menuItem8_Click(object sender, System.EventArgs e)
        {
			if (listboxResult.Items.Count == 0)
				return;

			if (System.IO.File.Exists(fresult))
			{
				new Result(fresult, SMTPServer, mailAddress);
			}
		}

        /// <summary>
        /// Appends the current result lines to the Warehouse tab, building that tab and its TextBox
        /// on first use. Later calls reuse them, so the text keeps growing.
        /// </summary>
        private void menuItem9_Click(object sender, System.EventArgs e)
        {

			if (listboxResult.Items.Count == 0)
				return;

			try
			{
				if (tempResult == null)
				{
					tempResult = new System.Windows.Forms.TabPage("Warehouse");
					this.tabControl1.TabPages.Add(tempResult);

					textBoxTR = new System.Windows.Forms.TextBox();
					textBoxTR.BackColor = System.Drawing.Color.White;
					textBoxTR.Dock = System.Windows.Forms.DockStyle.Fill;
					textBoxTR.Font = new System.Drawing.Font(FCTREditFont, (System.Single) Convert.ToDouble(FCTREditSize), (System.Drawing.FontStyle) Convert.ToInt16(FCTREditStyle));
					textBoxTR.ForeColor = System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(FCTREditColor));
					textBoxTR.Location = new System.Drawing.Point(0, 0);
					textBoxTR.Multiline = true;
					textBoxTR.Name = "tbTempResult";
					textBoxTR.ScrollBars = System.Windows.Forms.ScrollBars.Both;
					textBoxTR.Size = new System.Drawing.Size(664, 235);
					textBoxTR.TabIndex = 3;
					textBoxTR.Text = "";
					textBoxTR.WordWrap = false;
					tempResult.Controls.Add(textBoxTR);

					tempResult.ImeMode = System.Windows.Forms.ImeMode.NoControl;
					tempResult.Location = new System.Drawing.Point(4, 25);
					tempResult.Name = "Warehouse";
					tempResult.Size = new System.Drawing.Size(664, 235);
					tempResult.TabIndex = 2;
				}
				if (listboxResult.Items.Count > 0)
				{
					// Each block starts with a "// " header holding the selected query text. Every
					// line ends with CR LF.
					textBoxTR.Text = textBoxTR.Text + "// " + tbQuery.SelectedText.ToString() + '\r'.ToString() + '\n'.ToString();
					for (int i = 0; i < listboxResult.Items.Count; i++)
					{
						textBoxTR.Text = textBoxTR.Text + listboxResult.Items[i].ToString() + '\r'.ToString() + '\n'.ToString();
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

		}

        private void menuItem10_Click(object sender, System.EventArgs e)
        {
		}

        private void MainForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        /// <summary>
        /// Only flips the menu items and the matching toolStripButton10-12 and sets
        /// startTransaction. No connection work happens here.
        /// </summary>
        private void beginTransactionToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
			this.beginTransactionToolStripMenuItem.Enabled = false;
			this.commitToolStripMenuItem.Enabled = true;
			this.rollbackToolStripMenuItem.Enabled = true;
			this.toolStripButton10.Enabled = false;
			this.toolStripButton11.Enabled = true;
			this.toolStripButton12.Enabled = true;
			startTransaction = true;
		}

        /// <summary>
        /// Restores the button states and clears startTransaction. myTrans is committed only while
        /// sqlConnection is open, and the connection is then closed.
        /// </summary>
        private void commitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
			this.beginTransactionToolStripMenuItem.Enabled = true;
			this.commitToolStripMenuItem.Enabled = false;
			this.rollbackToolStripMenuItem.Enabled = false;
			this.toolStripButton10.Enabled = true;
			this.toolStripButton11.Enabled = false;
			this.toolStripButton12.Enabled = false;
			startTransaction = false;
			if (sqlConnection != null)
			{
				if (sqlConnection.State == ConnectionState.Open & sqlConnection.State == ConnectionState.Open)
				{
					myTrans.Commit();
				}
				sqlConnection.Close();
			}
		}

        /// <summary>
        /// Same as commit, but rolls myTrans back.
        /// </summary>
        public void rollbackToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
			this.beginTransactionToolStripMenuItem.Enabled = true;
			this.commitToolStripMenuItem.Enabled = false;
			this.rollbackToolStripMenuItem.Enabled = false;
			this.toolStripButton10.Enabled = true;
			this.toolStripButton11.Enabled = false;
			this.toolStripButton12.Enabled = false;
			startTransaction = false;
			if (sqlConnection != null)
			{
				if (sqlConnection.State == ConnectionState.Open & sqlConnection.State == ConnectionState.Open)
				{
					myTrans.Rollback();
				}
				sqlConnection.Close();
			}
		}

        /// <summary>
        /// Takes the next command off the front of the remaining script, stores it in CommandText
        /// and shortens the script by ref. It returns false only when nothing is left. Example with
        /// ";": "a;b;" gives "a" and leaves "b;", and the next call gives "b;" whole.
        /// </summary>
        public bool analysisOfTheLine(ref string tempCommandString, ref OdbcCommand myCommandSql)
        {
			if (syntaxAnalysis == "1")
			{
				int i = tempCommandString.LastIndexOf(separatorRequest);
				int seek = seekSeparator(tempCommandString, separatorRequest);
				// Equal positions mean the only unquoted separator is the last one, or there is
				// none at all (both -1); seek -1 alone means every separator left is quoted. The
				// rest of the text is then run as a single command.
				if (seek == i || seek == -1)
				{
					if (tempCommandString == "")
						return false;
					myCommandSql.CommandText = tempCommandString;
					tempCommandString = "";
					return true;
				}
				else
				{
					// Closes a still-open reader before the next command is handed back.
					if (sqlReader != null &&  ! sqlReader.IsClosed)
						sqlReader.Close();
					myCommandSql.CommandText = tempCommandString.Substring(0, seek);
					tempCommandString = tempCommandString.Substring(seek + 1);
					return true;
				}
			}
			else
			{
				// With analysis off, the whole script counts as one command. CommandText is left
				// as it is, and the script is emptied so the next call returns false.
				if (tempCommandString == "")
					return false;
				else
				{
					tempCommandString = "";
					return true;
				}
			}
		}

        /// <summary>
        /// Returns the first separator that is not inside double quotes, or -1. It counts the
        /// quotes up to and including each match: an odd part count after Split('"') means an even
        /// number of quotes, so the match is outside quotes.
        /// </summary>
        private int seekSeparator(string strSeek,string separator)
        {
			int i = 0; 
			while(true)
			{
				i = strSeek.IndexOf(separator, i);
				if (i == -1)
					break;
				else
				{
					string[] s = null;
					// Example: in a";"b;c the match at 2 splits into 2 parts and is skipped. The
					// match at 5 splits into 3 parts and is returned.
					s = strSeek.Substring(0, i + 1).Split('"');
					if (decimal.Remainder(s.Length, 2) != 0)
						return i;
					i++;
				}
			}
			return -1;
		}
        private int seekLastSeparator(string strSeek,string separator)
        {
			int i = 0;
			return i;
		}

        /// <summary>
        /// The worker thread does nothing but Invoke, so viewDsnName runs on the UI thread while
        /// this handler returns at once.
        /// </summary>
        private void dsnList_Click(object sender, System.EventArgs e)
        {
			new Thread(new ThreadStart(this.invokeViewDsnName)).Start();
		}

        void invokeViewDsnName()
        {
			tablesView.Invoke(new ViewDsnName(this.viewDsnName));
		}
        /// <summary>
        /// Rebuilds the tree with one root per DSN, each with Tables, Views, Procedures and
        /// Triggers children. arrDsn rows hold name, login, password and "0". Credentials are
        /// filled only for the current dsn. If readDsnName gives null, the tree and arrDsn are left
        /// unchanged.
        /// </summary>
        void viewDsnName()
        {
			this.InitializeMy();
			string[] arr_dsn;

			arr_dsn = this.readDsnName();
			if (arr_dsn != null)
			{
				arrDsn = new string[arr_dsn.Length, 4];
				this.tablesView.Nodes.Clear();
				// All roots are added first, so Nodes[i] in the next loop is the node for
				// arr_dsn[i].
				for (int i = 0; i < (arr_dsn.Length); i++)
				{
					this.tablesView.Nodes.Add(arr_dsn[i]);
				}
				for (int i = 0; i < (arr_dsn.Length); i++)
				{
					this.tablesView.Nodes[i].Nodes.Add("Tables");
					this.tablesView.Nodes[i].Nodes.Add("Views");
					this.tablesView.Nodes[i].Nodes.Add("Procedures");
					this.tablesView.Nodes[i].Nodes.Add("Triggers");

					arrDsn[i, 0] = arr_dsn[i];
					arrDsn[i, 3] = "0";
					if (arr_dsn[i] == dsn)
					{
						arrDsn[i, 1] = login;
						arrDsn[i, 2] = pwd;
					}
				}
				this.tablesView.Visible = true;
			}
		}

        /// <summary>
        /// Same arrDsn rebuild as viewDsnName, without touching the tree.
        /// </summary>
        void setArrDsnPwd()
        {
			this.InitializeMy();
			string[] arr_dsn;
			arr_dsn = this.readDsnName();
			if (arr_dsn != null)
			{
				arrDsn = new string[arr_dsn.Length, 4];
				for (int i = 0; i < (arr_dsn.Length); i++)
				{
					arrDsn[i, 0] = arr_dsn[i];
					arrDsn[i, 3] = "0";
					if (arr_dsn[i] == dsn)
					{
						arrDsn[i, 1] = login;
						arrDsn[i, 2] = pwd;
					}
				}
			}
		}

		/// <summary>
		/// Opens a new ODBC connection from pwd, login and dsn, reads its schema, and closes it.
		/// toolStripButton8 is disabled meanwhile and re-enabled on every exit path. The local
		/// sqlConnection hides the field of that name, so the transaction connection is untouched.
		/// </summary>
		void dbSchema()
		{
			this.toolStripButton8.Enabled = false;
			DataTable dt = null;
			string sqlconn = "pwd=" + pwd + ";" + "UID=" + login + ";" + "DSN=" + dsn;
			OdbcConnection sqlConnection = new OdbcConnection(sqlconn);
				
			try
			{
				sqlConnection.Open();
			}
			catch (OdbcException ex)
			{
				MessageBox.Show(ex.Message);
				this.toolStripButton8.Enabled = true;
				return;
			}
			try
			{
				dt = sqlConnection.GetSchema();
				DataTableReader dtr = new DataTableReader(dt);
				DataTable dtSchema = dtr.GetSchemaTable();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				this.toolStripButton8.Enabled = true;
				sqlConnection.Close();
				return;
			}
			sqlConnection.Close();
			this.toolStripButton8.Enabled = true;
		}

        /// <summary>
        /// Adds a table under the node's first child, the Tables folder in viewDsnName, with
        /// Columns and Indexes beneath it. n must be the new node's position, so it equals the
        /// number of tables added before.
        /// </summary>
        void TABLE_NAME(TreeNode node, DataRow row, int n)
        {
			node.Nodes[0].Nodes.Add(row["TABLE_NAME"].ToString());
			node.Nodes[0].Nodes[n].Nodes.Add("Columns");
			node.Nodes[0].Nodes[n].Nodes.Add("Indexes");

		}
        /// <summary>
        /// Same as TABLE_NAME, but reads the name from the lower-case column table_name.
        /// </summary>
        void table_name(TreeNode node, DataRow row, int n)
        {
			node.Nodes[0].Nodes.Add(row["table_name"].ToString());
			node.Nodes[0].Nodes[n].Nodes.Add("Columns");
			node.Nodes[0].Nodes[n].Nodes.Add("Indexes");

		}
        /// <summary>
        /// Same again, but reads the name from the column Table_name.
        /// </summary>
        void Table_name(TreeNode node, DataRow row, int n)
        {
			node.Nodes[0].Nodes.Add(row["Table_name"].ToString());
			node.Nodes[0].Nodes[n].Nodes.Add("Columns");
			node.Nodes[0].Nodes[n].Nodes.Add("Indexes");

		}
	}
}

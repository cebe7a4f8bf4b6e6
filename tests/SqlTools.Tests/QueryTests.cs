/*
 * Exercises MainForm's query editor and result list through its private handlers and fields.
 * Ui.Run takes a query and hands back the lines of the result list. Handlers that work on the
 * tQuery thread are followed by Ui.Join. Results are checked both as the fixed-width lines on
 * screen and as the copy written to the file named by the fresult field. Rows a test adds to t2
 * are deleted in finally blocks, while t1 serves as read-only data with 25 rows.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SqlTools.Tests
{
	public class QueryTests
	{
		/// <summary>
		/// The count line that follows each statement's rows; on screen a line holding a single
		/// space comes after it.
		/// </summary>
		const string Changed = " records was change,inserted,deleted";

		[Fact]
		public void SelectAndUpdateShowTheirLinesAndWriteResultTxt()
		{
			MainForm form = Ui.Start();
			List<string> lines = Ui.Run(form, "select id, name, data from t1 where id < 3");
			// The rule is as wide as the three padded cells with their leading spaces: 11 + 31 +
			// 14 = 56. Null shows as the text null.
			string[] rows = { Cells("id", "name", "data"), new string('-', 56), Cells("1", "name1", "null"), Cells("2", "name2", "null") };
			Assert.Equal(rows.Concat(new[] { "2" + Changed, " " }), lines);
			string result = Ui.Field<string>(form, "fresult");
			// The file holds the same rows, but its count line begins with a space and it has no
			// closing blank line.
			Assert.Equal(rows.Concat(new[] { " 2" + Changed }), File.ReadAllLines(result));

			Ui.Sql(Ui.Dsn, "insert into t2 values (420, 'a')");
			try
			{
				Ui.Field<TextBox>(form, "tbQuery").Text = "update t2 set note = 'b' where id = 420";
				// A key press with code 5 sent to the editor starts the run on tQuery, which is
				// joined next.
				Ui.Call(form, "tbQuery_KeyPress", null, new KeyPressEventArgs((char)5));
				Ui.Join(form, "tQuery");
				// An update yields only its count line and the blank line, with no header.
				Assert.Equal(new[] { "1" + Changed, " " }, Ui.Lines(form));
				// The result file is overwritten, not appended.
				Assert.Equal(new[] { " 1" + Changed }, File.ReadAllLines(result));
			}
			finally { Ui.Sql(Ui.Dsn, "delete from t2 where id = 420"); }
			Ui.Stop(form);
		}

		[Fact]
		public void ConnectToDsnTitlesTheWindowAndTheNextQueryRunsOnThatDataSource()
		{
			MainForm form = Ui.Start();
			Ui.OnDialog<LoginScreen>(f =>
			{
				f.cbDsn.Text = "sqltools_test2";
				Ui.Field<TextBox>(f, "tbUser").Text = Ui.Login;
				Ui.Field<TextBox>(f, "tbPwd").Text = Ui.Pwd;
				Ui.Call(f, "btOk_Click");
				f.Close();
			});
			Ui.Call(form, "changeSystemDSNToolStripMenuItem_Click");
			Assert.Equal("Connect to sqltools_test2", form.Text);
			// sqltools_test2's t1 is expected to be empty, unlike the 25 rows at the first source,
			// so 0 proves the query ran on the new data source.
			Assert.Equal("0", Ui.Run(form, "select count(*) from t1")[2].Trim());
			Ui.Stop(form);
		}

		[Fact]
		public void TestReportsAGoodLoginAndKeepsTryingAWrongPasswordUntilClickedAgain()
		{
			MainForm form = Ui.Start();
			Ui.Call(form, "tsbTestConnect_Click");
			Ui.Join(form, "testConnect");
			Assert.Contains(Ui.Messages(), m => m.StartsWith("Connect to " + Ui.Dsn + " (server version ") && m.EndsWith(") Ok"));

			Ui.Set(form, "pwd", "wrong");
			Ui.Call(form, "tsbTestConnect_Click");
			// Pumps messages for three seconds while the wrong login is retried; the thread must
			// still be running.
			for (DateTime end = DateTime.Now.AddSeconds(3); DateTime.Now < end; ) Ui.Pump();
			Assert.True(Ui.Field<System.Threading.Thread>(form, "testConnect").IsAlive);
			// A second click ends the retrying thread, and no message is left behind.
			Ui.Call(form, "tsbTestConnect_Click");
			Ui.Join(form, "testConnect");
			Assert.Empty(Ui.Messages());
			Ui.Stop(form);
		}

		[Fact]
		public void SaveWritesTheQueryLoadAppendsItAndSaveResultWritesTheLines()
		{
			string dir = Path.Combine(Path.GetTempPath(), "sqltools-save-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string script = Path.Combine(dir, "q.sql"), result = Path.Combine(dir, "r.txt");
			MainForm form = Ui.Start();
			TextBox query = Ui.Field<TextBox>(form, "tbQuery");
			List<string> lines = Ui.Run(form, "select id from t1 where id < 3");
			// Tab 0 is the query tab, so the save writes the query text.
			Ui.Field<TabControl>(form, "tabControl1").SelectedIndex = 0;
			Ui.OnFileDialog(script);
			Ui.Call(form, "saveQueryOrResult_Click");
			Assert.Equal(new[] { "select id from t1 where id < 3" }, File.ReadAllLines(script));
			Ui.OnFileDialog(script);
			Ui.Call(form, "btLoadQuery");
			// Load appends the file to the current text with no separator; the line break comes
			// from the saved file.
			Assert.Equal("select id from t1 where id < 3select id from t1 where id < 3\r\n", query.Text);
			Ui.OnFileDialog(result);
			Ui.Call(form, "btsaveResult");
			Assert.Equal(lines, File.ReadAllLines(result));
			Ui.Stop(form);
			Directory.Delete(dir, true);
		}

		[Fact]
		public void ScriptSplitsOnUnquotedSeparatorsAndAClickRunsOnlyTheStatementUnderIt()
		{
			MainForm form = Ui.Start();
			// The ; inside double quotes does not split, so this is three statements.
			List<string> lines = Ui.Run(form, "select 1;\r\nupdate t2 set note = \"x;y\" where id = -1;\r\nselect \"a;b\" as s");
			// Index 2 is select 1's row. Index 3 is its count. Index 5 is the update's count, 0
			// because no id is -1. Index 9 is the quoted cell padded to 30, and index 10 is its
			// count.
			Assert.Equal(new[] { " 1         ", "1" + Changed, "0" + Changed, " " + "a;b".PadRight(30), "1" + Changed },
				new[] { lines[2], lines[3], lines[5], lines[9], lines[10] });

			TextBox query = Ui.Field<TextBox>(form, "tbQuery");
			query.Text = "select 1 from t1;\r\nselect name from t1\r\nwhere id = 5;\r\n\r\nselect 3";
			// One pixel inside the first character of "id = 5", on the statement's second line.
			System.Drawing.Point at = query.GetPositionFromCharIndex(query.Text.IndexOf("id = 5"));
			Ui.Call(form, "tbQuery_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, at.X + 1, at.Y + 1, 0));
			// The selection starts after the previous statement's ; and line break and ends at
			// this statement's own ;.
			Assert.Equal("select name from t1\r\nwhere id = 5;", query.SelectedText);
			// Only the selected statement runs, so its first row is name5.
			Ui.Call(form, "runScriptToolStripMenuItem_Click");
			Ui.Join(form, "tQuery");
			Assert.Equal(" name5", Ui.Lines(form)[2].TrimEnd());
			Ui.Stop(form);
		}

		[Fact]
		public void AClickInAnEmptyEditorOrBelowTheTextSelectsWithoutThrowing()
		{
			MainForm form = Ui.Start();
			TextBox query = Ui.Field<TextBox>(form, "tbQuery");
			query.Text = "";
			// An empty editor gives no statement to pick; the click must simply not throw.
			Ui.Call(form, "tbQuery_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			query.Text = "select 1;\r\nselect 2;\r\nselect 3";
			// A click below the last line selects the last statement, which has no closing ;.
			Ui.Call(form, "tbQuery_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 5, query.Height - 5, 0));
			Assert.Equal("select 3", query.SelectedText);
			Ui.Stop(form);
		}

		[Fact]
		public void ATableDroppedIntoTheEmptyEditorIsInserted()
		{
			MainForm form = Ui.Start();
			TextBox query = Ui.Field<TextBox>(form, "tbQuery");
			query.Text = "";
			// DragEventArgs carries screen coordinates, so the point is converted from the
			// editor's.
			Point drop = query.PointToScreen(new Point(5, 5));
			Ui.Call(form, "tbQuery_DragDrop", null, new DragEventArgs(new DataObject("t1"), 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move));
			Assert.Equal("t1", query.Text);
			Ui.Stop(form);
		}

		[Fact]
		public void RollbackLeavesNoRowAndCommitKeepsIt()
		{
			MainForm form = Ui.Start();
			try
			{
				Ui.Field<ToolStripButton>(form, "toolStripButton10").PerformClick();
				Ui.Run(form, "insert into t2 (id) values (410)");
				Assert.Equal("none", Ui.Run(form, "select note from t2 where id = 410")[2].Trim());
				Ui.Field<ToolStripButton>(form, "toolStripButton12").PerformClick();
				// The count of 0 after toolStripButton12 shows the insert made after
				// toolStripButton10 was undone.
				Assert.Equal("0", Ui.Run(form, "select count(*) from t2 where id = 410")[2].Trim());

				Ui.Field<ToolStripMenuItem>(form, "beginTransactionToolStripMenuItem").PerformClick();
				Ui.Run(form, "insert into t2 (id) values (410)");
				Ui.Field<ToolStripMenuItem>(form, "commitToolStripMenuItem").PerformClick();
				Assert.Equal("1", Ui.Run(form, "select count(*) from t2 where id = 410")[2].Trim());
			}
			finally { Ui.Sql(Ui.Dsn, "delete from t2 where id = 410"); }
			Ui.Stop(form);
		}

		[Fact]
		public void EveryRunOfARepeatableReadTransactionRunsInItAfterTheBeginScript()
		{
			MainForm form = Ui.Start();
			try
			{
				// The isolation value and begin script are set before the transaction begins.
				Ui.Set(form, "TIL", "65536");
				Ui.Set(form, "beginScript", "set @x = 'begun'");
				Ui.Call(form, "beginTransactionToolStripMenuItem_Click");
				Ui.Run(form, "insert into t2 (id) values (412)");
				List<string> lines = Ui.Run(form, "select concat(count(*), ' ', @x) from t2 where id = 412");
				Ui.Call(form, "rollbackToolStripMenuItem_Click");
				// @x shows that the begin script ran in the same session as the insert; the count
				// of 0 afterwards shows the rollback.
				Assert.Equal("1 begun", lines[2].Trim());
				Assert.Equal(0, Convert.ToInt32(Ui.Sql(Ui.Dsn, "select count(*) from t2 where id = 412")));
			}
			finally { Ui.Sql(Ui.Dsn, "delete from t2 where id = 412"); }
			Ui.Stop(form);
		}

		[Fact]
		public void AFailingStatementEndsTheRunRollsBackAndResetsTheTransactionButtons()
		{
			MainForm form = Ui.Start();
			try
			{
				Ui.Call(form, "beginTransactionToolStripMenuItem_Click");
				// The second statement fails, so the third must never run.
				Ui.Run(form, "insert into t2 values (403, 'f');\r\nselect * from nosuch;\r\ninsert into t2 values (404, 'g');");
				Assert.Contains(Ui.Messages(), m => m.EndsWith("Table 'sqltools_test.nosuch' doesn't exist, can not run query"));
				Assert.False(Ui.Field<bool>(form, "startTransaction"));
				// Transaction buttons back to their start state: 10 enabled, 11 and 12 disabled.
				Assert.Equal(new[] { true, false, false }, new[] { "toolStripButton10", "toolStripButton11", "toolStripButton12" }.Select(b => Ui.Field<ToolStripButton>(form, b).Enabled));
				// A count of 0 for all of t2 shows the first insert was rolled back.
				Assert.Equal("0", Ui.Run(form, "select count(*) from t2")[2].Trim());

				// A query of only spaces is refused with a message instead of being run.
				Ui.Run(form, "  ");
				Assert.Contains("Empty query", Ui.Messages());
			}
			finally { Ui.Sql(Ui.Dsn, "delete from t2 where id in (403, 404)"); }
			Ui.Stop(form);
		}

		[Fact]
		public void RunButtonStopsARunningQuery()
		{
			MainForm form = Ui.Start();
			Ui.Field<TextBox>(form, "tbQuery").Text = "select sleep(2)";
			Ui.Call(form, "runScriptToolStripMenuItem_Click");
			// Waits until the connection is open, so the second click lands while the query is
			// running.
			Ui.Until(() => Ui.Field<OdbcConnection>(form, "sqlConnection")?.State == System.Data.ConnectionState.Open);
			// The same handler, clicked again during a run, stops it.
			Ui.Call(form, "runScriptToolStripMenuItem_Click");
			Ui.Join(form, "tQuery");
			Ui.Until(() => Ui.Field<StatusBar>(form, "stbMain").Text == "Break query ...");
			Assert.DoesNotContain(Ui.Lines(form), l => l.Contains("records was"));
			Assert.True(Ui.Field<ToolStripButton>(form, "toolStripButton2").Enabled);
			Ui.Stop(form);
		}

		[Fact]
		public void MaxRecordsAndTrialCapTheRows()
		{
			MainForm form = Ui.Start();
			ToolStripTextBox max = Ui.Field<ToolStripTextBox>(form, "tstbMaxCountRecord");
			// Text that is not a number is replaced by 0.
			max.Text = "abc";
			Assert.Equal("0", max.Text);
			max.Text = "3";
			// Skip(2) passes the header and rule. Rows stop at 3, but the count line still reports
			// all 25.
			Assert.Equal(new[] { "1", "2", "3", "25" + Changed }, Ui.Run(form, "select id from t1 order by id").Skip(2).Take(4).Select(l => l.Trim()));

			max.Text = "0";
			// With 0 the trial cap of 20 applies. Skip(21) passes the header, the rule and rows 1
			// to 19, then come row 20, the trial notice and the count of 25.
			Assert.Equal(new[] { "20", "Trial Version, viewing only 20 records", "25" + Changed }, Ui.Run(form, "select id from t1 order by id").Skip(21).Take(3).Select(l => l.Trim()));
			Ui.Stop(form);
		}

		[Fact]
		public void OptionsOutputWithoutFixedWidthAndTheBeginScriptShapeTheRun()
		{
			MainForm form = Ui.Start();
			Ui.Set(form, "fixLength", "0");
			Ui.Set(form, "prefix", "<");
			Ui.Set(form, "suffix", ">");
			Ui.Set(form, "separator", "|");
			Ui.Set(form, "beginScript", "set @x = 'begun'");
			// Without fixed width there is no header or rule, and @x comes from the begin script.
			Assert.Equal(new[] { "<1>|<begun>|<name1>", "1" + Changed, " " }, Ui.Run(form, "select id, @x, name from t1 where id = 1"));
			Ui.Stop(form);
		}

		[Fact]
		public void EnterOrDoubleClickOnARowOpensOneRecordViewerWithItsFields()
		{
			MainForm form = Ui.Start();
			ListBox list = Ui.Field<ListBox>(form, "listboxResult");
			Ui.Run(form, "select id, name, amount, data from t1 where id < 4");
			// Index 3 is id 2's row: header, rule, id 1, id 2.
			list.SelectedIndex = 3;
			Ui.Call(form, "listboxResult_KeyPress", null, new KeyPressEventArgs((char)13));
			// The viewer numbers each field from 1; amount keeps two decimals and null shows as
			// null.
			Assert.Equal(new[] { "1: 2", "2: name2", "3: 3.00", "4: null" }, Viewer());
			list.SelectedIndex = 2;
			Ui.Call(form, "listboxResult_MouseDoubleClick", null, null);
			Assert.Equal("2: name1", Viewer()[1]);
			// The double click refills the same viewer instead of opening a second one.
			Assert.Single(Application.OpenForms.Cast<Form>(), f => f.Text == "Viewing record");

			Ui.Field<ToolStripMenuItem>(form, "showBlobFieldToolStripMenuItem").Checked = true;
			Ui.Run(form, "select id, cast(concat('blob', id) as binary) as b from t1 where id < 9");
			// Turning blob display on leaves the row limit at 5.
			Assert.Equal("5", Ui.Field<ToolStripTextBox>(form, "tstbMaxCountRecord").Text);
			list.SelectedIndex = 3;
			Ui.Call(form, "listboxResult_KeyPress", null, new KeyPressEventArgs((char)13));
			Assert.Equal(new[] { "1: 2", "2: blob2" }, Viewer());
			Application.OpenForms.Cast<Form>().First(f => f.Text == "Viewing record").Close();
			Ui.Stop(form);
		}

		[Fact]
		public void CopySelectedLinesPutsThemOnTheClipboardAndOpenAllShowsTheResultFile()
		{
			MainForm form = Ui.Start();
			List<string> lines = Ui.Run(form, "select id from t1 where id < 3");
			ListBox result = Ui.Field<ListBox>(form, "listboxResult");
			result.SelectedIndices.Add(2);
			result.SelectedIndices.Add(3);
			Ui.Call(form, "menuItem1_Click");
			// Each copied line is followed by \n\r, in that order.
			Assert.Equal(lines[2] + "\n\r" + lines[3] + "\n\r", Clipboard.GetText());
			// "Open all" shows exactly the text of the result file.
			Assert.Equal(File.ReadAllText(Ui.Field<string>(form, "fresult")), Ui.Viewed(form, "menuItem8_Click"));
			Ui.Stop(form);
		}

		[Fact]
		public void SearchAndReplaceChangesTheQueryOrOnlyItsSelectedBlock()
		{
			MainForm form = Ui.Start();
			TextBox query = Ui.Field<TextBox>(form, "tbQuery");
			query.Text = "select name from t1 where name = 'a'";
			query.Select(0, 0);
			// With no selection, every match in the query is replaced.
			Replace(form, "name", "note");
			Assert.Equal("select note from t1 where note = 'a'", query.Text);
			// Characters 0 to 11 are "select note", so only that occurrence changes.
			query.Select(0, 11);
			Replace(form, "note", "id");
			Assert.Equal("select id from t1 where note = 'a'", query.Text);
			// An empty search text changes nothing.
			Replace(form, "", "x");
			Assert.Equal("select id from t1 where note = 'a'", query.Text);
			Ui.Stop(form);
		}

		/// <summary>
		/// Opens Find > Search and replace in query and clicks its Replace button.
		/// </summary>
		static void Replace(MainForm form, string find, string with)
		{
			Ui.Call(form, "searchInQueryToolStripMenuItem_Click");
			// Single() holds because each call closes its dialog before returning.
			FormFindAndReplaceText replace = Application.OpenForms.OfType<FormFindAndReplaceText>().Single();
			Ui.Field<TextBox>(replace, "tbFind").Text = find;
			Ui.Field<TextBox>(replace, "tbReplace").Text = with;
			Ui.Field<Button>(replace, "btFind").PerformClick();
			replace.Close();
		}

		[Fact]
		public void FindNextGoesThroughTheQueryAndTheResult()
		{
			MainForm form = Ui.Start();
			TextBox query = Ui.Field<TextBox>(form, "tbQuery");
			query.Text = "select 1;\r\nselect 2;\r\nSELECT 3";
			query.Select(0, 0);
			Ui.Call(form, "findInQueryToolStripMenuItem_Click");
			Ui.Call(form, "tbQuery_KeyPress", null, new KeyPressEventArgs((char)6));
			Form find = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Find in query");
			Ui.Field<TextBox>(find, "tbFind").Text = "select";
			// Offsets of each "select". The match at 22 is upper case, so the search ignores case,
			// and the fifth search wraps back to 0.
			foreach (int at in new[] { 0, 11, 22, 0 })
			{
				Ui.Call(find, "btFind_Click");
				Assert.Equal(at, query.SelectionStart);
				Assert.Equal(6, query.SelectedText.Length);
			}
			Ui.Field<TextBox>(find, "tbFind").Text = "zzz";
			Ui.Call(find, "btFind_Click");
			Assert.Contains("Not found", Ui.Messages());
			find.Close();

			Ui.Run(form, "select id from t1 where id < 4");
			Ui.Call(form, "btFindInResult_Click");
			find = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Find in result");
			Ui.Field<TextBox>(find, "tbFind").Text = "2";
			Ui.Call(find, "btFind_Click");
			// Index 3 is the row for id 2.
			Assert.Equal(3, Ui.Field<ListBox>(form, "listboxResult").SelectedIndex);
			find.Close();
			Ui.Stop(form);
		}

		[Fact]
		public void WarehouseCollectsEachCopiedResultUnderItsQuery()
		{
			MainForm form = Ui.Start();
			Ui.Run(form, "select id from t1 where id < 3");
			Ui.Field<TextBox>(form, "tbQuery").SelectAll();
			Ui.Call(form, "menuItem9_Click");
			Ui.Call(form, "menuItem9_Click");
			// Each copy appends the query as a // line followed by every result line ending in
			// CRLF; copying twice gives the block twice but only one Warehouse tab.
			string block = "// select id from t1 where id < 3\r\n" + string.Concat(Ui.Lines(form).Select(l => l + "\r\n"));
			Assert.Equal(block + block, Ui.Field<TextBox>(form, "textBoxTR").Text);
			Assert.Single(Ui.Field<TabControl>(form, "tabControl1").TabPages.Cast<TabPage>(), p => p.Name == "Warehouse");
			Ui.Stop(form);
		}

		[Fact]
		public void EMailButtonMailsTheSelectedTextThroughTheSmtpServer()
		{
			MainForm form = Ui.Start();
			Ui.Set(form, "SMTPServer", "127.0.0.1");
			Ui.Set(form, "mailAddress", "tester@localhost");
			string mark = "select '" + Guid.NewGuid() + "'";
			TextBox query = Ui.Field<TextBox>(form, "tbQuery");
			query.Text = mark + ";\r\nselect 2";
			query.Select(0, mark.Length);
			Ui.OnDialog<WindowsForms.DViewer>(viewer => { Ui.Call(viewer, "btMail_Click"); viewer.Close(); });
			Ui.Call(form, "btToEMail_Click");
			Assert.Contains("Message sent to tester@localhost", Ui.Messages());
			// The mail is checked by its unique marker among the files the local SMTP server left
			// in that directory.
			Assert.Contains(Directory.GetFiles("/tmp/sqltools-mail/new"), f => File.ReadAllText(f).Contains(mark));
			Ui.Stop(form);
		}

		/// <summary>
		/// A fixed-width row of id (numeric, 10), name (text, 30) and data (blob, 13).
		/// </summary>
		static string Cells(string id, string name, string data)
		{
			// Each cell has a leading space and is left-aligned to its width, giving 56 characters
			// in all.
			return string.Format(" {0,-10} {1,-30} {2,-13}", id, name, data);
		}

		static string[] Viewer()
		{
			Form viewer = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Viewing record");
			// Splits on both CRLF and LF and drops empty lines, so a trailing break adds no field.
			return Ui.Field<TextBox>(viewer, "tbFields").Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}

/*
 * Drives MainForm's Scheduler page. Jobs are added and edited through the modal Form4, stored as
 * subkeys of HKLM\Software\SqlTools\Scheduler, and mirrored in listView1 and the scheduler array.
 * They run on demand through sRun, on a thread that the job holds in currencySch. Each test gets
 * its own temp directory holding a two-statement script; Dispose deletes it and the whole
 * Scheduler key, so no job carries into the next test. Jobs that must not fire on their own are
 * timed twelve hours ahead.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using EncryptProvider;
using Microsoft.Win32;
using Xunit;

namespace SqlTools.Tests
{
	public class SchedulerTests : IDisposable
	{
		const string Jobs = "Software\\SqlTools\\Scheduler";
		readonly string dir = Path.Combine(Path.GetTempPath(), "sqltools-scheduler-" + Guid.NewGuid().ToString("N"));
		// A time the polling thread will not reach while a test runs.
		readonly string later = DateTime.Now.AddHours(12).ToString("HH:mm");

		public SchedulerTests()
		{
			Directory.CreateDirectory(dir);
			// In the second statement the only ; sits inside double quotes.
			File.WriteAllText(Path.Combine(dir, "two.sql"), "select id, name from t1 where id <= 2;\nselect \"a;b\" as s, id from t1 where id = 3\n");
		}

		public void Dispose()
		{
			// With false, a missing key does not throw.
			Registry.LocalMachine.DeleteSubKeyTree(Jobs, false);
			Directory.Delete(dir, true);
		}

		[Fact]
		public void AddedAndEditedJobsAreStoredAndReadBackAfterRestart()
		{
			MainForm form = Ui.Start();
			Add(form, later, "two.sql", "a.txt", true, "secret");
			Add(form, "04:00", "two.sql", "b.txt", false);
			ListView rows = Page(form);
			Assert.True(rows.Items[0].Checked);
			// On adding, an enabled job shows image 1 and a disabled one image 0.
			Assert.Equal(1, rows.Items[0].ImageIndex);
			Assert.False(rows.Items[1].Checked);
			Assert.Equal(0, rows.Items[1].ImageIndex);

			rows.Items[1].Selected = true;
			string shown = null;
			// The edit dialog opens holding the job's result path, and is then refilled with a new
			// time and a script that does not exist.
			Ui.OnDialog<Form4>(f => { shown = Ui.Field<TextBox>(f, "tbResult").Text; Fill(f, "05:00", "missing.sql", "b.txt", false); });
			Ui.Call(form, "menuItem3_Click");
			Assert.Equal(Path.Combine(dir, "b.txt"), shown);
			Ui.Stop(form);

			form = Ui.Open();
			rows = Page(form);
			// Columns: DSN, time, login, script, result, all read back from the registry after the
			// restart.
			Assert.Equal(new[] { Ui.Dsn, later, Ui.Login, Path.Combine(dir, "two.sql"), Path.Combine(dir, "a.txt") }, Texts(rows.Items[0]));
			Assert.Equal(new[] { Ui.Dsn, "05:00", Ui.Login, Path.Combine(dir, "missing.sql"), Path.Combine(dir, "b.txt") }, Texts(rows.Items[1]));
			Assert.True(rows.Items[0].Checked);
			Assert.Equal(1, rows.Items[0].ImageIndex);
			Assert.False(rows.Items[1].Checked);
			Assert.Equal(0, rows.Items[1].ImageIndex);
			Scheduler job = Ui.Field<Scheduler[]>(form, "scheduler")[0];
			// The password survives the restart as plain text in the loaded job.
			Assert.Equal("secret", job.pwd);
			Assert.Equal(later, job.time.Trim());
			Ui.Stop(form);
		}

		[Fact]
		public void RunWritesTheFixedWidthResultsOfBothStatements()
		{
			MainForm form = Ui.Start();
			Add(form, later, "two.sql", "out.txt", false);
			ListView rows = Run(form, 0);
			string[] lines = File.ReadAllLines(Path.Combine(dir, "out.txt"));
			// A fixed-width layout with id 10 wide and name 30 wide, so the rule is 1 + 10 + 1 +
			// 30 = 42.
			Assert.Equal(" id         name                          ", lines[0]);
			Assert.Equal(new string('-', 42), lines[1]);
			Assert.Equal(" 1          name1                         ", lines[2]);
			Assert.Equal(" 2          name2                         ", lines[3]);
			// The second statement, whose only separator is quoted, has columns of its own.
			Assert.Equal(" s                              id        ", lines[5]);
			// The quoted cell is padded to 30 and id to 10, which again makes 42 characters.
			Assert.Equal(" a;b                            3         ", lines[7]);
			// Image 0 after a run that succeeded.
			Assert.Equal(0, rows.Items[0].ImageIndex);
			Ui.Stop(form);
		}

		[Fact]
		public void TheBeginScriptRunsOnceBeforeTheScriptInARepeatableReadTransaction()
		{
			File.WriteAllText(Path.Combine(dir, "n.sql"), "select @n as n");
			MainForm form = Ui.Start();
			// coalesce makes @n count how often the begin script ran in the session; reading 1
			// shows it ran once.
			Ui.Set(form, "beginScript", "set @n = coalesce(@n, 0) + 1");
			Ui.Set(form, "TIL", "65536");
			Add(form, later, "n.sql", "n.txt", false);
			ListView rows = Run(form, 0);
			Assert.Equal(" 1         ", File.ReadAllLines(Path.Combine(dir, "n.txt"))[2]);
			Assert.Equal(0, rows.Items[0].ImageIndex);
			Ui.Stop(form);
		}

		[Fact]
		public void MissingScriptWritesTheErrorAndShowsTheErrorIcon()
		{
			MainForm form = Ui.Start();
			Add(form, later, "two.sql", "ok.txt", false);
			Add(form, later, "missing.sql", "err.txt", false);
			ListView rows = Run(form, 1);
			Assert.Contains(Path.Combine(dir, "missing.sql"), File.ReadAllText(Path.Combine(dir, "err.txt")));
			// Image 2 marks the failed job; the job that ran before keeps 0.
			Assert.Equal(2, rows.Items[1].ImageIndex);
			Assert.Equal(0, rows.Items[0].ImageIndex);

			// So does a failing begin script, and an error in a later result set, which also
			// rolls back what the script changed.
			File.WriteAllText(Path.Combine(dir, "call.sql"), "call p2()");
			// The procedure inserts a row and returns one good result set, then one that fails.
			Ui.Sql(Ui.Dsn, "create procedure p2() begin insert into t2 (id) values (440); select 1; select * from nosuch; end");
			try
			{
				Add(form, later, "call.sql", "read.txt", false);
				// Set after the call.sql job was added and before the next one; read.txt reports
				// the script's own error, not this one, so the begin script is taken when a job is
				// added.
				Ui.Set(form, "beginScript", "set @x = nosuch");
				Add(form, later, "two.sql", "begin.txt", false);
				Run(form, 2);
				Assert.Contains("Table 'sqltools_test.nosuch' doesn't exist", File.ReadAllText(Path.Combine(dir, "read.txt")));
				Assert.Equal(2, rows.Items[2].ImageIndex);
				// The failing later result set rolled back the procedure's insert.
				Assert.Equal(0, Convert.ToInt32(Ui.Sql(Ui.Dsn, "select count(*) from t2 where id = 440")));
				Run(form, 3);
				Assert.Contains("Unknown column 'nosuch'", File.ReadAllText(Path.Combine(dir, "begin.txt")));
				Assert.Equal(2, rows.Items[3].ImageIndex);
			}
			finally
			{
				Ui.Sql(Ui.Dsn, "drop procedure p2");
				Ui.Sql(Ui.Dsn, "delete from t2 where id = 440");
			}
			Ui.Stop(form);
		}

		[Fact]
		public void StopWritesTheAbortAndTheErrorIconAndViewShowsTheResultAndTheScript()
		{
			File.WriteAllText(Path.Combine(dir, "slow.sql"), "select sleep(2)");
			MainForm form = Ui.Start();
			Add(form, later, "slow.sql", "slow.txt", false);
			ListView rows = Page(form);
			rows.Items[0].Selected = true;
			Ui.Call(form, "sRun");
			// Polls the server's process list until the sleep is actually running.
			Ui.Until(() => Convert.ToInt32(Ui.Sql(Ui.Dsn, "select count(*) from information_schema.processlist where info = 'select sleep(2)'")) == 1);
			Scheduler job = Ui.Field<Scheduler[]>(form, "scheduler")[0];
			// The running thread is kept, so it can be compared after the stop that does nothing.
			Thread run = Ui.Field<Thread>(job, "currencySch");
			// Stop with no row selected stops nothing.
			rows.Items[0].Selected = false;
			Ui.Call(form, "menuItem10_Click_1");
			// Gives an unwanted stop time to happen before the thread field is checked.
			Thread.Sleep(500);
			Assert.Same(run, Ui.Field(job, "currencySch"));
			rows.Items[0].Selected = true;
			Ui.Call(form, "menuItem10_Click_1");
			Ui.Until(() => !run.IsAlive);
			string result = File.ReadAllText(Path.Combine(dir, "slow.txt"));
			// The thread was aborted, and the abort message is written as the result.
			Assert.Contains("Thread was being aborted", result);
			Assert.Equal(2, rows.Items[0].ImageIndex);

			// View shows the result file's text and the script's text.
			Assert.Equal(result, Ui.Viewed(form, "menuItem6_Click"));
			Assert.Equal("select sleep(2)", Ui.Viewed(form, "menuItem7_Click"));
			Ui.Stop(form);
		}

		[Fact]
		public void DeleteRemovesTheSelectedJobAndKeepsTheOthersInOrder()
		{
			MainForm form = Ui.Start();
			Add(form, "01:00", "two.sql", "1.txt", false);
			Add(form, "02:00", "two.sql", "2.txt", false);
			Add(form, "03:00", "two.sql", "3.txt", false);
			// Sorted names before the delete, to compare with what remains.
			string[] keys = Keys();
			ListView rows = Page(form);
			// With no row selected, nothing is removed.
			Ui.Call(form, "menuItem4_Click");
			Assert.Equal(keys, Keys());
			rows.Items[1].Selected = true;
			Ui.Call(form, "menuItem4_Click");
			Assert.Contains("Confirm removing", Ui.Messages());

			// The remaining subkeys keep their names; nothing is renumbered.
			Assert.Equal(new[] { keys[0], keys[2] }, Keys());
			Assert.Equal(new[] { "01:00", "03:00" }, new[] { rows.Items[0].SubItems[1].Text, rows.Items[1].SubItems[1].Text });
			RegistryKey last = Registry.LocalMachine.OpenSubKey(Jobs + "\\" + keys[2]);
			Assert.Equal("03:00", CP.DescriptorString((byte[])last.GetValue("time")));
			last.Close();
			Scheduler[] jobs = Ui.Field<Scheduler[]>(form, "scheduler");
			// The scheduler array drops the deleted job and keeps the others in order.
			Assert.Equal(new[] { "1.txt", "3.txt" }, new[] { Path.GetFileName(jobs[0].outscript), Path.GetFileName(jobs[1].outscript) });
			Ui.Stop(form);
		}

		// Adds a job through the Scheduler page's Add item, filling the modal Form4 it opens.
		void Add(MainForm form, string time, string script, string result, bool enabled, string pwd = Ui.Pwd)
		{
			Ui.OnDialog<Form4>(f => Fill(f, time, script, result, enabled, pwd));
			Ui.Call(form, "menuItem2_Click");
		}

		void Fill(Form4 f, string time, string script, string result, bool enabled, string pwd = Ui.Pwd)
		{
			Ui.Field<ComboBox>(f, "cbDsn").Text = Ui.Dsn;
			// Today's date plus the given clock time.
			Ui.Field<DateTimePicker>(f, "dtpTime").Value = DateTime.Today.Add(TimeSpan.Parse(time));
			Ui.Field<TextBox>(f, "tbUser").Text = Ui.Login;
			Ui.Field<TextBox>(f, "tbPwd").Text = pwd;
			Ui.Field<TextBox>(f, "tbScript").Text = Path.Combine(dir, script);
			Ui.Field<TextBox>(f, "tbResult").Text = Path.Combine(dir, result);
			Ui.Field<CheckBox>(f, "cbEnabled").Checked = enabled;
			// btOk_Click is public and is called directly to confirm the dialog.
			f.btOk_Click(null, EventArgs.Empty);
		}

		// Selects the row alone, runs it now (sRun) and waits for the run to end.
		static ListView Run(MainForm form, int row)
		{
			ListView rows = Page(form);
			// Selects only the given row, so sRun picks that job alone.
			foreach (ListViewItem item in rows.Items) item.Selected = item.Index == row;
			Ui.Call(form, "sRun");
			Scheduler job = Ui.Field<Scheduler[]>(form, "scheduler")[row];
			// sRun starts the thread, so its field is waited on before joining.
			Ui.Until(() => Ui.Field(job, "currencySch") != null);
			Ui.Join(job, "currencySch");
			return rows;
		}

		// Opens the Scheduler page, as the user does to pick a row (its list sees a selection only
		// once shown).
		static ListView Page(MainForm form)
		{
			Ui.Field<TabControl>(form, "tabControl1").SelectedTab = Ui.Field<TabPage>(form, "tpScheduler");
			return Ui.Field<ListView>(form, "listView1");
		}

		static string[] Keys()
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(Jobs);
			string[] names = key.GetSubKeyNames();
			key.Close();
			// Sorted so that comparisons do not depend on the order the registry returns.
			Array.Sort(names);
			return names;
		}

		static string[] Texts(ListViewItem row)
		{
			string[] texts = new string[row.SubItems.Count];
			for (int i = 0; i < texts.Length; i++) texts[i] = row.SubItems[i].Text;
			return texts;
		}
	}
}

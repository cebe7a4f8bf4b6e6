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
			File.WriteAllText(Path.Combine(dir, "two.sql"), "select id, name from t1 where id <= 2;\nselect count(*) from t2;\n");
		}

		public void Dispose()
		{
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
			Assert.Equal(1, rows.Items[0].ImageIndex);
			Assert.False(rows.Items[1].Checked);
			Assert.Equal(0, rows.Items[1].ImageIndex);

			rows.Items[1].Selected = true;
			string shown = null;
			Ui.OnDialog<Form4>(f => { shown = Ui.Field<TextBox>(f, "tbResult").Text; Fill(f, "05:00", "missing.sql", "b.txt", false); });
			Ui.Call(form, "menuItem3_Click");
			Assert.Equal(Path.Combine(dir, "b.txt"), shown);
			Ui.Stop(form);

			form = Ui.Open();
			rows = Page(form);
			Assert.Equal(new[] { Ui.Dsn, later, Ui.Login, Path.Combine(dir, "two.sql"), Path.Combine(dir, "a.txt") }, Texts(rows.Items[0]));
			Assert.Equal(new[] { Ui.Dsn, "05:00", Ui.Login, Path.Combine(dir, "missing.sql"), Path.Combine(dir, "b.txt") }, Texts(rows.Items[1]));
			Assert.True(rows.Items[0].Checked);
			Assert.Equal(1, rows.Items[0].ImageIndex);
			Assert.False(rows.Items[1].Checked);
			Assert.Equal(0, rows.Items[1].ImageIndex);
			Scheduler job = Ui.Field<Scheduler[]>(form, "scheduler")[0];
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
			Assert.Equal(" id         name                          ", lines[0]);
			Assert.Equal(new string('-', 42), lines[1]);
			Assert.Equal(" 1          name1                         ", lines[2]);
			Assert.Equal(" 2          name2                         ", lines[3]);
			Assert.Equal(" count(*)  ", lines[5]);
			Assert.Equal(" 0         ", lines[7]);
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
			Assert.Equal(2, rows.Items[1].ImageIndex);
			Assert.Equal(0, rows.Items[0].ImageIndex);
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
			Ui.Until(() => Convert.ToInt32(Ui.Sql(Ui.Dsn, "select count(*) from information_schema.processlist where info = 'select sleep(2)'")) == 1);
			Thread run = Ui.Field<Thread>(Ui.Field<Scheduler[]>(form, "scheduler")[0], "currencySch");
			Ui.Call(form, "menuItem10_Click_1");
			Ui.Until(() => !run.IsAlive);
			string result = File.ReadAllText(Path.Combine(dir, "slow.txt"));
			Assert.Contains("Thread was being aborted", result);
			Assert.Equal(2, rows.Items[0].ImageIndex);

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
			string[] keys = Keys();
			ListView rows = Page(form);
			rows.Items[1].Selected = true;
			Ui.Call(form, "menuItem4_Click");
			Assert.Contains("Confirm removing", Ui.Messages());

			Assert.Equal(new[] { keys[0], keys[2] }, Keys());
			Assert.Equal(new[] { "01:00", "03:00" }, new[] { rows.Items[0].SubItems[1].Text, rows.Items[1].SubItems[1].Text });
			RegistryKey last = Registry.LocalMachine.OpenSubKey(Jobs + "\\" + keys[2]);
			Assert.Equal("03:00", CP.DescriptorString((byte[])last.GetValue("time")));
			last.Close();
			Scheduler[] jobs = Ui.Field<Scheduler[]>(form, "scheduler");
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
			Ui.Field<DateTimePicker>(f, "dtpTime").Value = DateTime.Today.Add(TimeSpan.Parse(time));
			Ui.Field<TextBox>(f, "tbUser").Text = Ui.Login;
			Ui.Field<TextBox>(f, "tbPwd").Text = pwd;
			Ui.Field<TextBox>(f, "tbScript").Text = Path.Combine(dir, script);
			Ui.Field<TextBox>(f, "tbResult").Text = Path.Combine(dir, result);
			Ui.Field<CheckBox>(f, "cbEnabled").Checked = enabled;
			f.button1_Click(null, EventArgs.Empty);
		}

		// Selects the row, runs it now (sRun) and waits for the run to end.
		static ListView Run(MainForm form, int row)
		{
			ListView rows = Page(form);
			rows.Items[row].Selected = true;
			Ui.Call(form, "sRun");
			Scheduler job = Ui.Field<Scheduler[]>(form, "scheduler")[row];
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

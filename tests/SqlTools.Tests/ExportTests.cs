/*
 * Drives FormExport end to end between two ODBC data sources. Open builds and shows the dialog
 * with t1 as both source and target table, and Run clears the log, calls a click handler by name
 * and passes thrExport to Ui.Join before anything is checked. The assertions read the log text and
 * count rows in the target. The shared form field is closed by Dispose, which then empties the
 * target's t1 and t2 for the next test. Tests that change the source data, the culture or the
 * scenario file put them back in finally blocks.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SqlTools.Tests
{
	/// <summary>
	/// Export from sqltools_test to sqltools_test2 through FormExport's own handlers; the target's
	/// tables are emptied after each test.
	/// </summary>
	public class ExportTests : IDisposable
	{
		/// <summary>
		/// The tests rely on the source's t1 holding 25 rows with ids 1 to 25, as the logged counts
		/// and the later cleanup show.
		/// </summary>
		const string From = "sqltools_test", To = "sqltools_test2";
		FormExport form;

		[Fact]
		public void ExportingATableCommitsEveryRowAndTheWhereClauseLimitsThem()
		{
			Open();
			Run("btExport_Click");
			Assert.Contains("25 records Ok!", Log());
			Assert.Equal(25, Count("t1"));
			Assert.Equal("name3 4.50", Ui.Sql(To, "select concat(name, ' ', amount) from t1 where id = 3"));

			// Clears the target between the two exports; otherwise the second run would hit
			// duplicate ids, as the failing-insert test shows.
			Empty();
			// The where field limits the source rows: id <= 5 keeps ids 1 to 5, so 5 rows are
			// logged and counted.
			Ui.Field<TextBox>(form, "tbWhereForTable").Text = "id <= 5";
			Run("btExport_Click");
			Assert.Contains("5 records Ok!", Log());
			Assert.Equal(5, Count("t1"));
		}

		[Fact]
		public void DatesAndDecimalsArriveAsTheyWereUnderACommaDecimalCulture()
		{
			foreach (string dsn in new[] { From, To }) Ui.Sql(dsn, "create table d1 (id int, at datetime, amount decimal(10,2))");
			try
			{
				Ui.Sql(From, "insert into d1 values (1, '2026-12-14 10:30:00', 4.5)");
				// de-DE writes 4.5 as 4,5 and puts the day before the month in dates, so
				// culture-dependent formatting in the export would change or reject the values.
				// The process default is set rather than this thread's culture so that other
				// threads use it as well.
				System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("de-DE");
				Open();
				Ui.Field<ComboBox>(form, "cboxTableFrom").Text = "d1";
				Ui.Field<ComboBox>(form, "cboxToTable").Text = "d1";
				Run("btExport_Click");
				Assert.Contains("1 records Ok!", Log());
				Assert.Equal("2026-12-14 10:30:00 4.50", Ui.Sql(To, "select concat(at, ' ', amount) from d1"));
			}
			finally
			{
				// Null hands culture back to the system default for the tests that follow.
				System.Globalization.CultureInfo.DefaultThreadCurrentCulture = null;
				foreach (string dsn in new[] { From, To }) Ui.Sql(dsn, "drop table d1");
			}
		}

		[Fact]
		public void ClosingTheFormDuringAnExportStopsItAndRollsBackItsRows()
		{
			// Enough rows that the export still runs when the form closes.
			Ui.Sql(From, "insert into t1 select seq, concat('name', seq), seq * 1.5, null from seq_26_to_5000");
			try
			{
				Open();
				Ui.Field<TextBox>(form, "tbLog").Text = "";
				// Called directly rather than through Run, because Run would join the export
				// thread and never reach the close.
				Ui.Call(form, "btExport_Click", Ui.Field<Button>(form, "btExport"), EventArgs.Empty);
				// The progress text shows the export is under way.
				Ui.Until(() => Log().Contains(" inserting 3"));
				form.Close();
				// Close must have stopped the export thread by the time it returns.
				Assert.False(Ui.Field<System.Threading.Thread>(form, "thrExport").IsAlive);
				// Nulled so that Dispose does not close this form a second time.
				form = null;
				Assert.Equal(0, Count("t1"));
			}
			finally
			{
				// Puts the source back to its 25 rows.
				Ui.Sql(From, "delete from t1 where id > 25");
			}
		}

		[Fact]
		public void TestInsertsOneRowAndRollsItBack()
		{
			Open();
			Run("btTest_Click");
			Assert.Contains(" inserting 1", Log());
			Assert.Contains("rollback...", Log());
			Assert.Equal(0, Count("t1"));
			Assert.Equal("Test", Ui.Field<Button>(form, "btTest").Text);
			Assert.True(Ui.Field<Button>(form, "btExport").Enabled);
		}

		[Fact]
		public void AFailingInsertRollsBackTheRowsBeforeIt()
		{
			// A target row with id 3 makes the third insert fail with a duplicate key.
			Ui.Sql(To, "insert into t1 (id, name) values (3, 'there')");
			Open();
			Run("btExport_Click");
			Assert.Contains("Duplicate entry '3'", Log());
			// Only the row that was already there remains, because rows 1 and 2 were rolled back.
			Assert.Equal(1, Count("t1"));
			Assert.Equal("Export", Ui.Field<Button>(form, "btExport").Text);
		}

		[Fact]
		public void AScenarioOfTwoPairsRunsInOneTransaction()
		{
			string file = Path.Combine("Settings", "ScenarioExport.xml"), shipped = File.ReadAllText(file);
			try
			{
				// First pair: ids 21 to 25 of t1 go into t2, which makes 5 rows. Second pair: ids
				// 1 to 4 are copied whole, which makes 4. &gt; and &lt; are XML escapes for > and
				// <.
				File.WriteAllText(file, "<ScenarioExport>\n" +
					"<table><insert values=\"insert into t2 (id, note)\" /><from values=\"select id, name from t1 where id &gt; 20\" /></table>\n" +
					"<table><insert values=\"insert into t1\" /><from values=\"select * from t1 where id &lt;= 4\" /></table>\n" +
					"</ScenarioExport>\n");
				// "1" as useScenario makes this run follow the file instead of the table fields.
				Open("1");
				Run("btExport_Click");
				Assert.Contains("5 records Ok!", Log());
				Assert.Contains("4 records Ok!", Log());
				Assert.Equal(5, Count("t2"));
				Assert.Equal(4, Count("t1"));

				// The second pair fails on id 3: the first pair's rows go too, and the statement is logged.
				Empty();
				Ui.Sql(To, "insert into t1 (id) values (3)");
				Run("btExport_Click");
				// The failing statement is logged with text quoted, the decimal as 4.50 and null
				// unquoted.
				Assert.Contains("insert into t1 values (3,'name3',4.50,null)", Log());
				Assert.Equal(0, Count("t2"));
				Assert.Equal(1, Count("t1"));
			}
			finally
			{
				File.WriteAllText(file, shipped);
			}
		}

		public void Dispose()
		{
			if (form != null)
			{
				form.Close();
				form.Dispose();
			}
			Empty();
		}

		/// <summary>
		/// Shows the dialog as the Export menu does, source and target t1, logins filled in.
		/// </summary>
		void Open(string useScenario = "0")
		{
			string[,] dsns = { { From, null, null, "0" }, { To, null, null, "0" } };
			form = new FormExport(dsns, From, To, Ui.Login, Ui.Login, Ui.Pwd, Ui.Pwd, useScenario, "", "t1", "t1", "", "");
			form.Show();
			// Lets the shown form handle its pending messages before any handler is called.
			Ui.Pump();
		}

		void Run(string handler)
		{
			Ui.Field<TextBox>(form, "tbLog").Text = "";
			// btExport is passed as the sender even for btTest_Click.
			Ui.Call(form, handler, Ui.Field<Button>(form, "btExport"), EventArgs.Empty);
			Ui.Join(form, "thrExport");
		}

		string Log()
		{
			return Ui.Field<TextBox>(form, "tbLog").Text;
		}

		static int Count(string table)
		{
			return Convert.ToInt32(Ui.Sql(To, "select count(*) from " + table));
		}

		/// <summary>
		/// Only the target is emptied; the source keeps its rows.
		/// </summary>
		static void Empty()
		{
			Ui.Sql(To, "delete from t1");
			Ui.Sql(To, "delete from t2");
		}
	}
}

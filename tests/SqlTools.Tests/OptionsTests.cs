/*
 * Tests the Options, OptionsCompare, About and Help dialogs, and the compare guard, through
 * MainForm's own handlers. Ui.OnDialog sets what to do with the next modal dialog, and the
 * following Ui.Call opens that dialog. Saved options are checked under HKLM\Software\SqlTools,
 * where each value is a byte array that CP.DescriptorString turns into text. Their effect on query
 * output is then checked after the form is stopped and opened again.
 */
using System.Drawing;
using System.Windows.Forms;
using EncryptProvider;
using Microsoft.Win32;
using Xunit;

namespace SqlTools.Tests
{
	public class OptionsTests
	{
		[Fact]
		public void SavedOptionsAreStoredEncryptedAndShapeTheResultAfterARestart()
		{
			MainForm form = Ui.Start();
			Ui.OnDialog<Options>(f =>
			{
				Ui.Field<NumericUpDown>(f, "nudFormatText").Value = 7;
				Ui.Field<CheckBox>(f, "cbFixLength").Checked = false;
				Ui.Field<TextBox>(f, "tbPrefix").Text = "<";
				Ui.Field<TextBox>(f, "tbSuffix").Text = ">";
				Ui.Field<TextBox>(f, "tbSeparator").Text = "|";
				Ui.Call(f, "btSave_Click");
			});
			Ui.Call(form, "optionsToolStripMenuItem_Click");
			RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\SqlTools");
			// The numeric box is stored as "7" and the unchecked box as "0".
			Assert.Equal("7", CP.DescriptorString((byte[])key.GetValue("formatText")));
			Assert.Equal("0", CP.DescriptorString((byte[])key.GetValue("fixLength")));
			Assert.Equal("<", CP.DescriptorString((byte[])key.GetValue("prefix")));
			key.Close();
			Ui.Stop(form);

			form = Ui.Open();
			// With fixed width off, each cell is wrapped in the prefix and suffix and the cells
			// are joined by the separator: id 1 and name1 give <1>|<name1>.
			Assert.Equal("<1>|<name1>", Ui.Run(form, "select id, name from t1 where id = 1")[0]);

			// Fixed width back on: the text width read at the restart cuts the name column; the
			// query font changes at once.
			Ui.OnDialog<Options>(f =>
			{
				Ui.Field<CheckBox>(f, "cbFixLength").Checked = true;
				// Index [0, 1] of groups is the query font size, read back from tbQuery below.
				Ui.Field<string[,]>(f, "groups")[0, 1] = "14";
				Ui.Call(f, "btSave_Click");
			});
			Ui.Call(form, "optionsToolStripMenuItem_Click");
			Assert.Equal(14f, Ui.Field<TextBox>(form, "tbQuery").Font.Size);
			// The third line is the first row. The id cell is 10 wide. The name column is cut to
			// the 7 saved earlier, so "name12" is padded with one space. That gives " 12" plus 8
			// spaces, a separator space, then "name12 ".
			Assert.Equal(" 12         name12 ", Ui.Run(form, "select id, name from t1 where id = 12")[2]);
			Ui.Stop(form);
		}

		[Fact]
		public void CancelLeavesTheOptionsAsTheyWere()
		{
			MainForm form = Ui.Start();
			Ui.OnDialog<Options>(f =>
			{
				Ui.Field<NumericUpDown>(f, "nudFormatText").Value = 5;
				Ui.Field<CheckBox>(f, "cbFixLength").Checked = false;
				Ui.Call(f, "btCancel_Click");
			});
			Ui.Call(form, "optionsToolStripMenuItem_Click");
			// 30 and "1" are the values from before the dialog opened; Cancel changes neither the
			// field nor the registry.
			Assert.Equal(30, Ui.Field<int>(form, "formatText"));
			Assert.Equal("1", Ui.Field<string>(form, "fixLength"));
			RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\SqlTools");
			Assert.Equal("30", CP.DescriptorString((byte[])key.GetValue("formatText")));
			key.Close();
			Ui.Stop(form);
		}

		[Fact]
		public void CompareOptionsKeepWhatOkSetAndCancelLeaves()
		{
			MainForm form = Ui.Start();
			Ui.OnDialog<WindowsForms.OptionsCompare>(f =>
			{
				Ui.Field<CheckBox>(f, "cbTables").Checked = false;
				Ui.Call(f, "btOk_Click");
			});
			Ui.Call(form, "tsbOptionCompare_Click");
			Assert.False(Ui.Field<bool>(form, "compareTables"));

			// Set opposite to the expected values, so the asserts prove the dialog filled them in.
			bool handedTables = true, handedLength = false;
			Ui.OnDialog<WindowsForms.OptionsCompare>(f =>
			{
				handedTables = Ui.Field<CheckBox>(f, "cbTables").Checked;
				handedLength = Ui.Field<CheckBox>(f, "cbLength").Checked;
				Ui.Field<CheckBox>(f, "cbTables").Checked = true;
				Ui.Field<CheckBox>(f, "cbLength").Checked = false;
				Ui.Call(f, "btCancel_Click");
			});
			Ui.Call(form, "tsbOptionCompare_Click");
			// The dialog opens with the form's current flags: tables off from the OK above, length
			// on.
			Assert.False(handedTables);
			Assert.True(handedLength);
			// Cancel drops the changes made inside the dialog.
			Assert.False(Ui.Field<bool>(form, "compareTables"));
			Assert.True(Ui.Field<bool>(form, "compareLength"));
			Ui.Stop(form);
		}

		[Fact]
		public void CompareWithOneSourceAsksForBothAndResetsTheControls()
		{
			MainForm form = Ui.Start();
			ToolStripComboBox that = Ui.Field<ToolStripComboBox>(form, "tscbThat");
			// Only one side gets a source; the empty tscbWithThan is what the handler rejects.
			that.SelectedItem = Ui.Dsn;
			Ui.Call(form, "tsbtCompare_Click");
			Ui.Join(form, "tCompare");
			Ui.Until(() => Ui.Messages().Contains("Chose a source"));
			Assert.Equal("CompareResult", Ui.Field<TabControl>(form, "tabControl1").SelectedTab.Text);
			Assert.True(that.Enabled);
			Assert.True(Ui.Field<ToolStripComboBox>(form, "tscbWithThan").Enabled);
			// Green back color, together with the re-enabled combo boxes, is the reset state
			// checked after the rejection.
			Assert.Equal(Color.Green, Ui.Field<ToolStripButton>(form, "tsbtCompare").BackColor);
			Ui.Stop(form);
		}

		[Fact]
		public void AboutAndHelpOpen()
		{
			MainForm form = Ui.Start();
			string about = null;
			Ui.OnDialog<About>(f =>
			{
				about = Ui.Field<Label>(f, "lbName").Text;
				f.Close();
			});
			Ui.Call(form, "aboutOnSqlToolsToolStripMenuItem_Click");
			Assert.StartsWith("SqlTools", about);
			Assert.Matches(@"Version \d+\.\d+", about);

			Ui.Call(form, "contentsToolStripMenuItem_Click");
			// Help is found by its form name; it is shown without a modal loop, with MainForm as
			// its owner.
			Form help = Application.OpenForms["Help"];
			Assert.Same(form, help.Owner);
			Assert.True(help.Visible);
			Assert.StartsWith("SqlTools runs SQL", Ui.Field<TextBox>(help, "tbHelp").Text);
			help.Close();
			Ui.Stop(form);
		}
	}
}

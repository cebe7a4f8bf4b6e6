/*
 * Checks that settings survive a restart of the main window. A fresh start shows the trial notice
 * and writes encrypted defaults to the registry, and the next start reads a changed value back. A
 * query typed before closing is saved to saveFile.txt and restored on reopening.
 */
using System.IO;
using System.Windows.Forms;
using EncryptProvider;
using Microsoft.Win32;
using Xunit;

namespace SqlTools.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartWritesEncryptedDefaultsThatTheNextStartReads()
		{
			MainForm form = Ui.Start();
			Assert.Contains("Trial version, registered please", Ui.Messages());
			Assert.Equal(Constant.enVersion.Trial, Constant.Version);
			RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\SqlTools", true);
			Assert.Equal("30", CP.DescriptorString((byte[])key.GetValue("formatText")));
			Assert.Equal(";", CP.DescriptorString((byte[])key.GetValue("separatorRequest")));
			Ui.Stop(form);

			// Open keeps the registry the first start left, so formatText is written encrypted, as
			// the program stored it, while FCQEditSize is a plain string.
			key.SetValue("formatText", CP.EncryptorString("44"));
			key.SetValue("FCQEditSize", "12");
			key.Close();
			form = Ui.Open();
			Assert.Equal(44, Ui.Field<int>(form, "formatText"));
			Assert.Equal(12f, Ui.Field<TextBox>(form, "tbQuery").Font.Size);
			Ui.Stop(form);
		}

		[Fact]
		public void ClosingSavesTheQueryThatTheNextStartRestores()
		{
			MainForm form = Ui.Start();
			Ui.Field<TextBox>(form, "tbQuery").Text = "select name from t1";
			Ui.Stop(form);
			Assert.Contains("Do you want to quit?", Ui.Messages());
			Assert.Equal("select name from t1", File.ReadAllText("saveFile.txt").Trim());

			form = Ui.Open();
			Assert.Equal("select name from t1", Ui.Field<TextBox>(form, "tbQuery").Text.Trim());
			Ui.Stop(form);
		}
	}
}

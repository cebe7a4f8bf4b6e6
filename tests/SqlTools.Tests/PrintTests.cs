/*
 * Tests printing from start to finish. Each test drives the main form through Ui, prints a view
 * through its menu handler to the PDF printer that writes into /root/PDF, and then checks the file
 * with pdfinfo, pdftotext and pdftoppm. Print lists that folder beforehand so that only the new
 * file counts. It then waits for the file to stop growing and deletes it once checked.
 */
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SqlTools.Tests
{
	public class PrintTests
	{
		[Fact]
		public void ResultLongerThanAPagePrintsOnTwoPagesWithAllItsLines()
		{
			MainForm form = Ui.Start();
			Assert.Equal(25, Ui.Run(form, "select id from t1").Count);	// header, rule, 20 rows (Trial), 3 closing lines
			Ui.Set(form, "FCRPrintSize", "36");	// a 36-point font fits 17 lines on an A4 page
			// This Regular-weight ink count is the baseline for the bold print below.
			long regular = Print(form, "Result").ink;
			Ui.Set(form, "FCRPrintStyle", "1");	// Bold, while the query's print style stays Regular

			var (pages, text, _, ink) = Print(form, "Result");
			// Integer arithmetic: a regular count of 1000 needs bold ink above 1500.
			Assert.True(ink > regular * 3 / 2, "bold: " + ink + ", regular: " + regular);
			Assert.Equal(2, pages);
			// Keeping only all-digit lines drops the header, rule and closing lines from both
			// sides, so the ids must match in number and order.
			string[] ids = Ui.Lines(form).Select(l => l.Trim()).Where(IsNumber).ToArray();
			Assert.Equal(20, ids.Length);
			Assert.Equal(ids, text.Split('\n').Select(l => l.Trim()).Where(IsNumber));
			Ui.Stop(form);
		}

		[Fact]
		public void WarehousePrintsAfterItsPreviewAndASecondPreviewHasItsPage()
		{
			MainForm form = Ui.Start();
			Ui.Run(form, "select name from t1 where id = 7");
			Ui.Call(form, "menuItem9_Click");
			Ui.Field<ToolStripComboBox>(form, "toolStripComboBox1").Text = "Warehouse";
			// OnDialog's watcher starts before the handler opens the modal preview, then closes it
			// a second after it appears.
			Ui.OnDialog<PrintPreviewDialog>(f => f.Close(), 1000);	// once the preview has drawn
			Ui.Call(form, "printPreviewToolStripMenuItem_Click");
			int pages = -1;
			// page_infos holds the pages Mono's preview control rendered.
			Ui.OnDialog<PrintPreviewDialog>(f => { pages = Ui.Field<PreviewPageInfo[]>(f.PrintPreviewControl, "page_infos").Length; f.Close(); }, 1000);
			Ui.Call(form, "printPreviewToolStripMenuItem_Click");
			Assert.Equal(1, pages);

			string text = Print(form, "Warehouse").text;
			Assert.StartsWith("//", text);
			Assert.Contains("name7", text);
			Ui.Stop(form);
		}

		[Fact]
		public void LandscapeChosenInPageSetupPrintsAPageWiderThanItIsHigh()
		{
			MainForm form = Ui.Start();
			Ui.Field<TextBox>(form, "tbQuery").Text = "select 1";
			Ui.Field<ToolStripComboBox>(form, "toolStripComboBox1").Text = "Query";
			Ui.OnCommonDialog<PageSetupDialog>(d =>
			{
				Ui.Field<RadioButton>(d, "radio_landscape").Checked = true;
				Ui.Field<Button>(d, "button_ok").PerformClick();
			});
			Ui.Call(form, "pageSetupToolStripMenuItem_Click");

			string size = Print(form, "Query").info.Split('\n').First(l => l.StartsWith("Page size:"));
			Match points = Regex.Match(size, @"([\d.]+) x ([\d.]+)");
			// pdfinfo gives width before height, so a larger first number means landscape.
			Assert.True(double.Parse(points.Groups[1].Value) > double.Parse(points.Groups[2].Value), size);
			Ui.Stop(form);
		}

		static bool IsNumber(string line)
		{
			// An empty line does not count as a number.
			return line.Length > 0 && line.All(char.IsDigit);
		}

		/// <summary>
		/// Prints the view through the Print menu item, waits for the PDF printer's file to
		/// appear and stop growing, and returns its page count, text, pdfinfo's report and the ink of its
		/// first page (the darkness summed over a 20 dpi grey rendering), deleting it.
		/// </summary>
		static (int pages, string text, string info, long ink) Print(MainForm form, string view)
		{
			string[] before = Directory.GetFiles("/root/PDF");
			Ui.Field<ToolStripComboBox>(form, "toolStripComboBox1").Text = view;
			Ui.Call(form, "printToolStripMenuItem_Click");
			string pdf = null;
			long size = -1;
			Ui.Until(() =>
			{
				pdf = Directory.GetFiles("/root/PDF").Except(before).FirstOrDefault();
				if (pdf == null) return false;
				long now = new FileInfo(pdf).Length;
				// Done only when two polls, 300 ms apart, see the same nonzero size; a file still
				// being written fails this.
				bool done = now > 0 && now == size;
				size = now;
				Thread.Sleep(300);
				return done;
			});
			try
			{
				string info = Run("pdfinfo", pdf);
				Run("pdftoppm", "-f 1 -l 1 -r 20 -gray -singlefile " + pdf + " /tmp/sqltools-ink");
				byte[] grey = File.ReadAllBytes("/tmp/sqltools-ink.pgm");	// P5, width height, 255, then a byte a pixel
				// The second header line holds "width height".
				string[] pixels = Encoding.ASCII.GetString(grey, 0, 20).Split('\n')[1].Split(' ');
				// The pixel bytes are the last width × height bytes, and each one adds 255 minus
				// its grey value, so white adds nothing.
				long ink = grey.Skip(grey.Length - int.Parse(pixels[0]) * int.Parse(pixels[1])).Sum(b => 255L - b);
				// Substring(6) leaves the padded count, and int.Parse accepts its surrounding
				// spaces.
				return (int.Parse(info.Split('\n').First(l => l.StartsWith("Pages:")).Substring(6)), Run("pdftotext", "-layout " + pdf + " -"), info, ink);
			}
			finally
			{
				File.Delete(pdf);
			}
		}

		static string Run(string tool, string args)
		{
			Process p = Process.Start(new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true });
			// Reading the output to the end before WaitForExit keeps a full pipe from stalling
			// both processes.
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}
}

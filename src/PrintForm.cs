using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace SqlTools
{
	/// <summary>
	/// Prints the text, or the list box items one per line, on pd, laid out as PreviewForm lays
	/// them out. strColor is a Win32 color number written as decimal text.
	/// </summary>
	class PrintForm
	{
		private SolidBrush shadowBrush;
		private string[] strLocalText;
		private Font fntLocalFont;
		private int intCurrString;

		public PrintForm(string strText, System.Windows.Forms.ListBox.ObjectCollection straText, System.Drawing.Font fntFont, string strColor, System.Drawing.Printing.PrintDocument pd)
		{
			try
			{
				if (strText != null)
				{
					strLocalText = strText.Split('\n');
				}
				else
				{
					strLocalText = new string[straText.Count];
					for (int i = 0; i < straText.Count; i++)
					{
						strLocalText[i] = straText[i].ToString();
					}
				}
				fntLocalFont = fntFont;
				shadowBrush = new SolidBrush(System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(strColor)));
				// Mono's print preview leaves its preview controller on pd: print through the printer.
				pd.PrintController = new StandardPrintController();
				pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
				try
				{
					pd.Print();
				}
				finally
				{
					pd.PrintPage -= new PrintPageEventHandler(this.pd_PrintPage);
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.ToString(), "An error occurred while printing");
			}
		}

		private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
		{
			// Laid out in points (the margins are in hundredths of an inch): Mono's PostScript
			// graphics draws every coordinate as points, whatever the page unit.
			ev.Graphics.PageUnit = GraphicsUnit.Point;
			float lineHeight = fntLocalFont.GetHeight(ev.Graphics);
			float linesPerPage = ev.MarginBounds.Height * 0.72f / lineHeight;
			int count = 0;
			while (count < linesPerPage && intCurrString < strLocalText.Length)
			{
				ev.Graphics.DrawString(strLocalText[intCurrString], fntLocalFont, shadowBrush, ev.MarginBounds.Left * 0.72f, ev.MarginBounds.Top * 0.72f + count * lineHeight, new StringFormat());
				count++;
				intCurrString++;
			}
			ev.HasMorePages = intCurrString < strLocalText.Length;
		}
	}
}

/*
 * Turns either a string or list-box items into lines, stores the font and colour, and shows a page
 * setup dialog for the given document. pd_PrintPage then draws the lines page after page.
 */
namespace SqlTools
{
	using System;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Windows.Forms;

	internal class PageSetupForm
	{
		System.Drawing.SolidBrush shadowBrush;
		string[] strLocalText;
		System.Drawing.Font fntLocalFont;
		int intCurrString;
		public PageSetupForm(string strText, ListBox.ObjectCollection straText, System.Drawing.Font fntFont, string strColor, System.Drawing.Printing.PrintDocument pd)
		{
			try
			{
				// Splitting only on line feed leaves any '\r' at the end of each line.
				if(strText != null) strLocalText = strText.Split('\x0A');
				else
				{
					strLocalText = new string[straText.Count];
					for(int i = 0; i < straText.Count; i++) strLocalText[i] = straText[i].ToString();
				}
				fntLocalFont = fntFont;
				// strColor must be a Win32 colour integer. A failure to parse it, or any error
				// from the dialog, is reported in the message box below.
				shadowBrush = new SolidBrush(ColorTranslator.FromWin32(Convert.ToInt32(strColor)));

				PageSetupDialog pageSetupDialog1 = new PageSetupDialog();

				pageSetupDialog1.Document = pd;
				pageSetupDialog1.ShowDialog();
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.ToString(),"An error occurred while printing");
			}
		}

		private void pd_Print(object sender, PrintEventArgs ev)
		{
		}
		private void pd_PrintPage(object sender, PrintPageEventArgs ev)
		{
			float fltHeight  = 0;
			float fltLinesPerPage  = 0;
			float fltYPosition     = 0;
			int   intCount         = 0;
			float fltLeftMargin = ev.MarginBounds.Left;
			float fltTopMargin = ev.MarginBounds.Top;

			// For example, a 900-unit margin height with a 15-unit line gives 60 lines per page.
			fltLinesPerPage = ev.MarginBounds.Height / fntLocalFont.GetHeight(ev.Graphics);

			while(intCount < fltLinesPerPage && intCurrString < strLocalText.Length)
			{
				fltYPosition = fltTopMargin + (intCount * fntLocalFont.GetHeight(ev.Graphics));

				ev.Graphics.DrawString(strLocalText[intCurrString], 
					fntLocalFont, shadowBrush,
					fltLeftMargin, 
					fltYPosition, 
					new StringFormat());
				intCount ++;
				// intCurrString lives across calls, so each page picks up where the last one
				// ended.
				intCurrString ++;
			}


			if(intCurrString < strLocalText.Length)
			{
				ev.HasMorePages = true;
			}
			else
			{
				ev.HasMorePages = false;
			}                                    
		}
	}
}

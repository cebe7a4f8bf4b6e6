/*
 * Prints text or ListBox items through a print preview. The constructor does all the work: it
 * builds an array of lines, makes a brush from a Win32 colour number given as a string, hooks the
 * page handler onto the supplied PrintDocument and shows the preview modally. Any failure along
 * the way is shown in a message box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace SqlTools
{
	/// <summary>
	/// Summary description for PreviewForm.
	/// </summary>
	class PreviewForm
	{
		private SolidBrush shadowBrush;
		private string[] strLocalText;
		private Font fntLocalFont;
		private int intCurrString;
		
		public PreviewForm( string strText, System.Windows.Forms.ListBox.ObjectCollection straText, System.Drawing.Font fntFont, string strColor, System.Drawing.Printing.PrintDocument pd)
		{
			try {
			int i;
			//ПРИГОТОВЛЕНИЕ К ПЕЧАТИ
			if(strText != null)
			{
				// Splitting on '\n' alone leaves a trailing '\r' on each line of CRLF text.
				strLocalText = strText.Split('\n');
			}
			else
			{
				strLocalText = new string[straText.Count];
				for(i=0;i<straText.Count;i++)
				{
					strLocalText[i] = straText[i].ToString();
				}
			}
			
			fntLocalFont = fntFont;
			
			PrintPreviewDialog objPDialog = new  PrintPreviewDialog();
			// strColor must parse as an Int32 Win32 colour value. A non-numeric string throws, and
			// the catch below reports it.
			shadowBrush = new SolidBrush(System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(strColor)));
			pd.BeginPrint +=  new PrintEventHandler(this.pd_BeginPrint);
			pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
			objPDialog.Document = pd;
			// StandardPrintController prints without the page-progress status dialog.
			pd.PrintController = new StandardPrintController();
			objPDialog.ShowDialog();
			objPDialog.Dispose();
			
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.ToString(), "An error occurred while printing");
			}
		}
		
		private void pd_BeginPrint(Object sender, System.Drawing.Printing.PrintEventArgs ev) 
		{

		}
		
		private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
		{
			float linesPerPage = 0;
			float yPos = 0;
			int count = 0;
			float leftMargin = ev.MarginBounds.Left;
			float topMargin = ev.MarginBounds.Top;
		
			// For example, a margin height of 960 and a font height of 16 give 60 lines per page.
			linesPerPage = ev.MarginBounds.Height / fntLocalFont.GetHeight( ev.Graphics );
			
			while(count < linesPerPage && intCurrString < strLocalText.Length )
			{
				yPos = topMargin + count * fntLocalFont.GetHeight(ev.Graphics);
				ev.Graphics.DrawString( strLocalText[intCurrString] ,fntLocalFont,shadowBrush,leftMargin,yPos,new StringFormat());
				count ++;
				intCurrString ++;
			}
			// intCurrString carries over between calls, so each page starts where the last one
			// stopped. With 130 lines and 60 per page, the pages get 60, 60 and 10 lines.
			if(intCurrString < strLocalText.Length)
				ev.HasMorePages = true;
			else
				ev.HasMorePages = false;
			
		}
	}
}

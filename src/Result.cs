/*
 * Shows a DViewer for a result file, mail server and address only when its boolYes is true, then
 * disposes it.
 */
namespace SqlTools
{
	/// <summary>
	/// Summary description for Result.
	/// </summary>
	public class Result
	{
	
		public Result(string fileResult, string SMTPServer, string mailAddress)
		{
			
			SqlTools.WindowsForms.DViewer result = new  SqlTools.WindowsForms.DViewer(fileResult, SMTPServer, mailAddress);
			if(result.boolYes==true)
				result.ShowDialog();
			result.Dispose();
			
		}

	}
}

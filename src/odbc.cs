/*
 * Starts odbcad32.exe, the Windows ODBC data source administrator, without waiting for it, and
 * writes any start failure to the console.
 */
using System;

namespace SqlTools
{
	/// <summary>
	/// Summary description for odbc.
	/// </summary>
	public class odbc
	{
		public odbc()
		{
			try
			{
				System.Diagnostics.Process proc = new System.Diagnostics.Process();
				proc.StartInfo.FileName = "odbcad32.exe";
                proc.StartInfo.CreateNoWindow = true;
				proc.StartInfo.RedirectStandardOutput = false;
				proc.StartInfo.UseShellExecute = false;
                  
				//Launch the process immediately
				proc.Start();
				// Dispose frees only the Process object; the started program keeps running.
				proc.Dispose();
			}
			catch(Exception e)
			{
				Console.WriteLine("Caught unexpected " + e.ToString());
			}

		}
	}
}

// Stand-in for the ODBC Data Source Administrator (odbcad32.exe), which on Windows keeps the
// list of data sources in the registry. Here unixODBC keeps them in /etc/odbc.ini: this copies
// each data source's name and Driver into HKLM\SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources, where
// the program reads them, and removes the names unixODBC no longer has.
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

class odbcad32
{
	static void Main()
	{
		Dictionary<string, string> drivers = new Dictionary<string, string>();
		string section = null;
		foreach (string line in File.ReadAllLines("/etc/odbc.ini"))
		{
			string text = line.Trim();
			if (text.StartsWith("[") && text.EndsWith("]")) section = text.Substring(1, text.Length - 2);
			else if (section != null && text.Split('=')[0].Trim().ToLower() == "driver") drivers[section] = text.Substring(text.IndexOf('=') + 1).Trim();
		}
		RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources");
		foreach (string name in key.GetValueNames())
		{
			if (!drivers.ContainsKey(name)) key.DeleteValue(name);
		}
		foreach (KeyValuePair<string, string> dsn in drivers) key.SetValue(dsn.Key, dsn.Value);
		key.Close();
	}
}

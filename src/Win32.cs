using System.Windows.Forms;

namespace SqlTools
{
	/// <summary>
	/// Window lookups by caption. user32.dll does not exist under Mono, so only the windows of
	/// this program are seen, through Application.OpenForms.
	/// </summary>
	public class Win32
	{
		/// <summary>
		/// Returns the handle of the open form with that caption, or 0 when there is none.
		/// </summary>
		public static int FindWindow(string className, string windowName)
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form.Text == windowName) return form.Handle.ToInt32();
			}
			return 0;
		}

		public static bool DestroyWindow(int handle)
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form.Handle.ToInt32() == handle)
				{
					form.Close();
					return true;
				}
			}
			return false;
		}
	}
}

/*
 * Keeps a MainForm reference passed in; Run does nothing.
 */
namespace SqlTools
{
	using System.Windows.Forms;

	public class MyThreadClass
	{
		MainForm myFormControl1;
		public MyThreadClass(MainForm myForm)
		{
			myFormControl1 = myForm;
		}
		public void Run()
		{
		}
	}
}

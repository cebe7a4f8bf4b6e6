/*
 * Opens a modeless, read-only help window at the owner's position, filled from a relative path
 * resolved against the current directory.
 */
using System.IO;
using System.Windows.Forms;

namespace SqlTools
{
	/// <summary>
	/// Shows the help contents (Settings\Help.txt, beside the program) over the main window.
	/// </summary>
	public class Help : Form
	{
		private TextBox tbHelp;

		public Help(MainForm owner)
		{
			InitializeComponent();
			tbHelp.Text = File.ReadAllText("Settings\\Help.txt");
			Location = owner.Location;
			// The constructor shows the window itself, so callers only need to create it.
			Show(owner);
		}

		private void InitializeComponent()
		{
			this.tbHelp = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// tbHelp
			// 
			this.tbHelp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbHelp.Multiline = true;
			this.tbHelp.Name = "tbHelp";
			this.tbHelp.ReadOnly = true;
			this.tbHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// Help
			// 
			this.ClientSize = new System.Drawing.Size(560, 420);
			this.Controls.Add(this.tbHelp);
			this.Name = "Help";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "SqlTools help";
			this.ResumeLayout(false);
		}
	}
}

/*
 * Builds a borderless, topmost 200 by 50 window showing the name; the caller sets its position.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SqlTools.WindowsForms
{
	/// <summary>
	/// Small borderless window with the program's name, shown once as the main window loads.
	/// </summary>
	public class Splash : Form
	{
		private Label lbName;

		public Splash()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lbName = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbName
			// 
			this.lbName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14f, System.Drawing.FontStyle.Bold);
			this.lbName.ForeColor = System.Drawing.Color.White;
			this.lbName.Name = "lbName";
			this.lbName.Text = "SqlTools";
			this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Splash
			// 
			this.BackColor = System.Drawing.Color.SteelBlue;
			this.ClientSize = new System.Drawing.Size(200, 50);
			this.Controls.Add(this.lbName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Splash";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}

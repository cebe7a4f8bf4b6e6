/*
 * A fixed-size dialog that shows the program name and the running assembly's version; its Ok
 * button closes it with DialogResult.OK.
 */
using System.Windows.Forms;

namespace SqlTools
{
	/// <summary>
	/// The program's name and version.
	/// </summary>
	public class About : Form
	{
		private Label lbName;
		private Button btOk;

		public About()
		{
			InitializeComponent();
			// The version number is read from the assembly's metadata.
			lbName.Text = "SqlTools" + System.Environment.NewLine + "ODBC SQL tool" + System.Environment.NewLine + "Version " + typeof(About).Assembly.GetName().Version;
		}

		private void InitializeComponent()
		{
			this.lbName = new System.Windows.Forms.Label();
			this.btOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbName
			// 
			this.lbName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10f, System.Drawing.FontStyle.Bold);
			this.lbName.Location = new System.Drawing.Point(16, 16);
			this.lbName.Name = "lbName";
			this.lbName.Size = new System.Drawing.Size(232, 64);
			this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btOk
			// 
			this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOk.Location = new System.Drawing.Point(92, 92);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(80, 24);
			this.btOk.Text = "Ok";
			// 
			// About
			// 
			this.AcceptButton = this.btOk;
			this.ClientSize = new System.Drawing.Size(264, 130);
			this.Controls.Add(this.lbName);
			this.Controls.Add(this.btOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About SqlTools";
			this.ResumeLayout(false);
		}
	}
}

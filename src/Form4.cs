/*
 * Edits one scheduler job, kept as encrypted values under a registry subkey of HKLM. The
 * constructor fills the DSN choices from the machine and user ODBC source lists. Unless it is
 * adding, it resolves the job's subkey from the index, and when editing it loads all seven values
 * through read. OK then either deletes that subkey, or writes all seven values back through CP and
 * copies them into the public r* fields.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SqlTools
{
	/// <summary>
	/// Adds (mode 1), edits (mode 2) or deletes (mode 3) one scheduler job. A job is a subkey of
	/// HKLM\Software\SqlTools\Scheduler; row index of the job list is GetSubKeyNames()[index].
	/// </summary>
	public class Form4 : Form
	{
		const string schedulerKey = "Software\\SqlTools\\Scheduler";

		/// <summary>
		/// 1 adds, 2 edits and 3 deletes; any other value takes the edit path.
		/// </summary>
		private int mode;
		private string subKey;

		private Label lbDsn;
		private ComboBox cbDsn;
		private Label lbTime;
		private DateTimePicker dtpTime;
		private Label lbUser;
		private TextBox tbUser;
		private Label lbPwd;
		private TextBox tbPwd;
		private Label lbScript;
		private TextBox tbScript;
		private Button btScript;
		private Label lbResult;
		private TextBox tbResult;
		private Button btResult;
		private CheckBox cbEnabled;
		private Button btOk;
		private Button btCancel;

		/// <summary>
		/// sresult turns true only after a job is written, and the r* fields then hold what was
		/// written; mode 3 leaves them unset.
		/// </summary>
		public bool sresult, rchecked;
		public string rdsn, rtime, ruid, rpwd, rscript, rresult;

		public Form4(int mode, int index)
		{
			InitializeComponent();
			this.mode = mode;

			// Names from both the machine and the current-user lists are added, so a name present
			// in both appears twice.
			foreach (RegistryKey rk in new RegistryKey[] {
				Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources"),
				Registry.CurrentUser.OpenSubKey("Software\\ODBC\\ODBC.INI\\ODBC Data Sources") })
			{
				if (rk == null) continue;
				cbDsn.Items.AddRange(rk.GetValueNames());
				rk.Close();
			}

			if (mode == 1) return;
			string[] names = Registry.LocalMachine.OpenSubKey(schedulerKey).GetSubKeyNames();
			// index counts into the sorted names, so the job list it came from must use the same
			// sorted order.
			Array.Sort(names);
			subKey = schedulerKey + "\\" + names[index];
			if (mode == 3) return;

			RegistryKey job = Registry.LocalMachine.OpenSubKey(subKey);
			cbDsn.Text = read(job, "dsn");
			// The stored "HH:mm" text, for example "07:30", becomes today at 07:30, so the picker
			// shows that time.
			dtpTime.Value = DateTime.Today.Add(TimeSpan.Parse(read(job, "time")));
			tbUser.Text = read(job, "uid");
			tbPwd.Text = read(job, "pwd");
			tbScript.Text = read(job, "filescript");
			tbResult.Text = read(job, "outscript");
			cbEnabled.Checked = read(job, "enable") == "1";
			job.Close();
		}

		/// <summary>
		/// Each value is stored as the bytes from CP.EncryptorString; a missing value reads back as
		/// null.
		/// </summary>
		private static string read(RegistryKey job, string name)
		{
			return CP.DescriptorString((byte[])job.GetValue(name));
		}

		private void InitializeComponent()
		{
			this.lbDsn = new System.Windows.Forms.Label();
			this.cbDsn = new System.Windows.Forms.ComboBox();
			this.lbTime = new System.Windows.Forms.Label();
			this.dtpTime = new System.Windows.Forms.DateTimePicker();
			this.lbUser = new System.Windows.Forms.Label();
			this.tbUser = new System.Windows.Forms.TextBox();
			this.lbPwd = new System.Windows.Forms.Label();
			this.tbPwd = new System.Windows.Forms.TextBox();
			this.lbScript = new System.Windows.Forms.Label();
			this.tbScript = new System.Windows.Forms.TextBox();
			this.btScript = new System.Windows.Forms.Button();
			this.lbResult = new System.Windows.Forms.Label();
			this.tbResult = new System.Windows.Forms.TextBox();
			this.btResult = new System.Windows.Forms.Button();
			this.cbEnabled = new System.Windows.Forms.CheckBox();
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbDsn
			// 
			this.lbDsn.Location = new System.Drawing.Point(12, 15);
			this.lbDsn.Name = "lbDsn";
			this.lbDsn.Size = new System.Drawing.Size(80, 20);
			this.lbDsn.Text = "DSN";
			// 
			// cbDsn
			// 
			this.cbDsn.Location = new System.Drawing.Point(100, 12);
			this.cbDsn.Name = "cbDsn";
			this.cbDsn.Size = new System.Drawing.Size(260, 24);
			this.cbDsn.TabIndex = 0;
			// 
			// lbTime
			// 
			this.lbTime.Location = new System.Drawing.Point(12, 45);
			this.lbTime.Name = "lbTime";
			this.lbTime.Size = new System.Drawing.Size(80, 20);
			this.lbTime.Text = "Time";
			// 
			// dtpTime
			// 
			this.dtpTime.CustomFormat = "HH:mm";
			this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpTime.Location = new System.Drawing.Point(100, 42);
			this.dtpTime.Name = "dtpTime";
			this.dtpTime.ShowUpDown = true;
			this.dtpTime.Size = new System.Drawing.Size(80, 22);
			this.dtpTime.TabIndex = 1;
			// 
			// lbUser
			// 
			this.lbUser.Location = new System.Drawing.Point(12, 75);
			this.lbUser.Name = "lbUser";
			this.lbUser.Size = new System.Drawing.Size(80, 20);
			this.lbUser.Text = "User";
			// 
			// tbUser
			// 
			this.tbUser.Location = new System.Drawing.Point(100, 72);
			this.tbUser.Name = "tbUser";
			this.tbUser.Size = new System.Drawing.Size(260, 22);
			this.tbUser.TabIndex = 2;
			// 
			// lbPwd
			// 
			this.lbPwd.Location = new System.Drawing.Point(12, 105);
			this.lbPwd.Name = "lbPwd";
			this.lbPwd.Size = new System.Drawing.Size(80, 20);
			this.lbPwd.Text = "Password";
			// 
			// tbPwd
			// 
			this.tbPwd.Location = new System.Drawing.Point(100, 102);
			this.tbPwd.Name = "tbPwd";
			this.tbPwd.PasswordChar = '*';
			this.tbPwd.Size = new System.Drawing.Size(260, 22);
			this.tbPwd.TabIndex = 3;
			// 
			// lbScript
			// 
			this.lbScript.Location = new System.Drawing.Point(12, 135);
			this.lbScript.Name = "lbScript";
			this.lbScript.Size = new System.Drawing.Size(80, 20);
			this.lbScript.Text = "Script file";
			// 
			// tbScript
			// 
			this.tbScript.Location = new System.Drawing.Point(100, 132);
			this.tbScript.Name = "tbScript";
			this.tbScript.Size = new System.Drawing.Size(225, 22);
			this.tbScript.TabIndex = 4;
			// 
			// btScript
			// 
			this.btScript.Location = new System.Drawing.Point(330, 131);
			this.btScript.Name = "btScript";
			this.btScript.Size = new System.Drawing.Size(30, 24);
			this.btScript.TabIndex = 5;
			this.btScript.Text = "...";
			this.btScript.Click += new System.EventHandler(this.btScript_Click);
			// 
			// lbResult
			// 
			this.lbResult.Location = new System.Drawing.Point(12, 165);
			this.lbResult.Name = "lbResult";
			this.lbResult.Size = new System.Drawing.Size(80, 20);
			this.lbResult.Text = "Result file";
			// 
			// tbResult
			// 
			this.tbResult.Location = new System.Drawing.Point(100, 162);
			this.tbResult.Name = "tbResult";
			this.tbResult.Size = new System.Drawing.Size(225, 22);
			this.tbResult.TabIndex = 6;
			// 
			// btResult
			// 
			this.btResult.Location = new System.Drawing.Point(330, 161);
			this.btResult.Name = "btResult";
			this.btResult.Size = new System.Drawing.Size(30, 24);
			this.btResult.TabIndex = 7;
			this.btResult.Text = "...";
			this.btResult.Click += new System.EventHandler(this.btResult_Click);
			// 
			// cbEnabled
			// 
			this.cbEnabled.Location = new System.Drawing.Point(100, 192);
			this.cbEnabled.Name = "cbEnabled";
			this.cbEnabled.Size = new System.Drawing.Size(120, 22);
			this.cbEnabled.TabIndex = 8;
			this.cbEnabled.Text = "Enabled";
			// 
			// btOk
			// 
			this.btOk.Location = new System.Drawing.Point(200, 225);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(75, 25);
			this.btOk.TabIndex = 9;
			this.btOk.Text = "OK";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(285, 225);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 25);
			this.btCancel.TabIndex = 10;
			this.btCancel.Text = "Cancel";
			// 
			// Form4
			// 
			this.AcceptButton = this.btOk;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(374, 262);
			this.Controls.Add(this.lbDsn);
			this.Controls.Add(this.cbDsn);
			this.Controls.Add(this.lbTime);
			this.Controls.Add(this.dtpTime);
			this.Controls.Add(this.lbUser);
			this.Controls.Add(this.tbUser);
			this.Controls.Add(this.lbPwd);
			this.Controls.Add(this.tbPwd);
			this.Controls.Add(this.lbScript);
			this.Controls.Add(this.tbScript);
			this.Controls.Add(this.btScript);
			this.Controls.Add(this.lbResult);
			this.Controls.Add(this.tbResult);
			this.Controls.Add(this.btResult);
			this.Controls.Add(this.cbEnabled);
			this.Controls.Add(this.btOk);
			this.Controls.Add(this.btCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form4";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Scheduler job";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Mode 3 only deletes the job's subkey. Modes 1 and 2 write the job (mode 1 under a new
		/// timestamp-named subkey, which sorts after the older ones), fill the r* fields and close.
		/// </summary>
		public void btOk_Click(object sender, EventArgs e)
		{
			if (mode == 3)
			{
				Registry.LocalMachine.DeleteSubKeyTree(subKey);
				return;
			}

			rdsn = cbDsn.Text;
			rtime = dtpTime.Value.ToString("HH:mm");
			ruid = tbUser.Text;
			rpwd = tbPwd.Text;
			rscript = tbScript.Text;
			rresult = tbResult.Text;
			rchecked = cbEnabled.Checked;

			// A new job gets a 17-digit yyyyMMddHHmmssfff name, so the names compare in creation
			// order.
			if (mode == 1) subKey = schedulerKey + "\\" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
			RegistryKey job = Registry.LocalMachine.CreateSubKey(subKey);
			job.SetValue("dsn", CP.EncryptorString(rdsn));
			job.SetValue("uid", CP.EncryptorString(ruid));
			job.SetValue("pwd", CP.EncryptorString(rpwd));
			job.SetValue("time", CP.EncryptorString(rtime));
			job.SetValue("filescript", CP.EncryptorString(rscript));
			job.SetValue("outscript", CP.EncryptorString(rresult));
			job.SetValue("enable", CP.EncryptorString(rchecked ? "1" : "0"));
			job.Close();

			sresult = true;
			this.Close();
		}

		private void btScript_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			if (dlg.ShowDialog(this) == DialogResult.OK) tbScript.Text = dlg.FileName;
		}

		private void btResult_Click(object sender, EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			if (dlg.ShowDialog(this) == DialogResult.OK) tbResult.Text = dlg.FileName;
		}
	}
}

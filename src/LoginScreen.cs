/*
 * A login dialog that gathers a DSN, a user and a password and leaves them in public fields for
 * the caller to read after it closes, together with the exit flag. Picking a DSN in the combo box
 * looks it up in arrDsn and fills the user and password boxes from the matching row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.Odbc;

namespace SqlTools
{
	/// <summary>
	/// Summary description for LoginScreen.
	/// </summary>
	public class LoginScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox tbUser;
		private System.Windows.Forms.Button btOk;
		public bool exit = true;

		private System.Windows.Forms.TextBox tbPwd;
		private System.Windows.Forms.Label lbDsn;
		private System.Windows.Forms.Label lbUser;
		private System.Windows.Forms.Label lbPwd;
		private System.Windows.Forms.Button btCancel;
		/// <summary>
		/// Each row holds a DSN name in column 0, a user in column 1 and a password in column 2;
		/// GetPwdForDsn reads it that way.
		/// </summary>
		public string[,] arrDsn;
		public System.Windows.Forms.ComboBox cbDsn;
		//variable

		public string dsn = "";
		public string login = "";
		public string pwd = "";
		private System.ComponentModel.Container components;

		public LoginScreen()
		{
			InitializeComponent();
		}
		public LoginScreen(string dsn, string login,string pwd, string[] listDSN, string[,] arrDsn)
		{
			InitializeComponent();

			tbUser.Text = login;
			tbPwd.Text = pwd;
			cbDsn.DataSource = listDSN ;
			cbDsn.Text = dsn;
			this.dsn = dsn;
			this.pwd = pwd;
			this.login = login;
			// arrDsn is assigned last. Any SelectedIndexChanged raised while the list and text are
			// being set therefore finds it null, and the login and password passed in stay in
			// place.
			this.arrDsn = arrDsn;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginScreen));
			this.tbUser = new System.Windows.Forms.TextBox();
			this.btOk = new System.Windows.Forms.Button();
			this.tbPwd = new System.Windows.Forms.TextBox();
			this.lbDsn = new System.Windows.Forms.Label();
			this.lbUser = new System.Windows.Forms.Label();
			this.lbPwd = new System.Windows.Forms.Label();
			this.btCancel = new System.Windows.Forms.Button();
			this.cbDsn = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// tbUser
			// 
			this.tbUser.Location = new System.Drawing.Point(136, 40);
			this.tbUser.Name = "tbUser";
			this.tbUser.Size = new System.Drawing.Size(120, 22);
			this.tbUser.TabIndex = 1;
			// 
			// btOk
			// 
			this.btOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.btOk.Location = new System.Drawing.Point(16, 112);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(104, 24);
			this.btOk.TabIndex = 3;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// tbPwd
			// 
			this.tbPwd.Location = new System.Drawing.Point(136, 72);
			this.tbPwd.Name = "tbPwd";
			this.tbPwd.PasswordChar = '*';
			this.tbPwd.Size = new System.Drawing.Size(120, 22);
			this.tbPwd.TabIndex = 2;
			// 
			// lbDsn
			// 
			this.lbDsn.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbDsn.Location = new System.Drawing.Point(16, 16);
			this.lbDsn.Name = "lbDsn";
			this.lbDsn.Size = new System.Drawing.Size(112, 16);
			this.lbDsn.TabIndex = 4;
			this.lbDsn.Text = "DSN";
			// 
			// lbUser
			// 
			this.lbUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbUser.Location = new System.Drawing.Point(16, 48);
			this.lbUser.Name = "lbUser";
			this.lbUser.Size = new System.Drawing.Size(104, 16);
			this.lbUser.TabIndex = 5;
			this.lbUser.Text = "User";
			// 
			// lbPwd
			// 
			this.lbPwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbPwd.Location = new System.Drawing.Point(16, 80);
			this.lbPwd.Name = "lbPwd";
			this.lbPwd.Size = new System.Drawing.Size(104, 16);
			this.lbPwd.TabIndex = 6;
			this.lbPwd.Text = "Password";
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.btCancel.Location = new System.Drawing.Point(136, 112);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(104, 24);
			this.btCancel.TabIndex = 4;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// cbDsn
			// 
			this.cbDsn.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.cbDsn.Location = new System.Drawing.Point(136, 8);
			this.cbDsn.Name = "cbDsn";
			this.cbDsn.Size = new System.Drawing.Size(120, 24);
			this.cbDsn.TabIndex = 8;
			this.cbDsn.SelectedIndexChanged += new System.EventHandler(this.cbDsn_SelectedIndexChanged);
			// 
			// LoginScreen
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(264, 151);
			this.Controls.Add(this.cbDsn);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.lbPwd);
			this.Controls.Add(this.lbUser);
			this.Controls.Add(this.lbDsn);
			this.Controls.Add(this.tbPwd);
			this.Controls.Add(this.tbUser);
			this.Controls.Add(this.btOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "LoginScreen";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region Evenments
		/// <summary>
		/// Both buttons close with DialogResult.Cancel. The exit flag, which only Ok clears, is
		/// what tells the two apart, so closing the window by its title bar cancels too.
		/// </summary>
		private void btOk_Click(object sender, System.EventArgs e)
		{
			// The values are trimmed, so leading or trailing spaces typed into any of the three
			// boxes are dropped.
			dsn = cbDsn.Text.Trim();
			login = tbUser.Text.Trim();
			pwd = tbPwd.Text.Trim();
			exit = false;

		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			exit = true;

		}
		#endregion

		#region Methods
		void GetPwdForDsn(string dsn, string[,] arrDsn)
		{
			for(int i = 0; i < arrDsn.GetLongLength(0); i++)
			{
				if(arrDsn[i,0] == dsn)
				{
					// With the non-short-circuit | both sides are evaluated. A row fills the boxes
					// when its user cell is not null or its password differs from the pwd field.
					// The scan stops at the first row that fills them.
					if(arrDsn[i,1] != null | pwd != arrDsn[i,2])
					{
						tbUser.Text = arrDsn[i,1];
						tbPwd.Text = arrDsn[i,2];
						break;
					}
				}
			}


		}

		#endregion

		private void cbDsn_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(arrDsn != null)
			{
				GetPwdForDsn(cbDsn.Text, arrDsn);
			}
		}
	}
}

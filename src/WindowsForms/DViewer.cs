/*
 * Loads a text file into a multiline box using Encoding.Default, lets the user edit it, writes it
 * back with the same encoding, and mails the current text through the given SMTP server. The
 * constructor reads the file and sets boolYes only when that read succeeds. Errors from reading,
 * saving or sending appear in a message box and are not thrown to the caller.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;

namespace SqlTools.WindowsForms
{
	/// <summary>
	/// Views and edits a text file, saves it back and mails it.
	/// boolYes is true when the file was read; callers show the form only then.
	/// </summary>
	public class DViewer : Form
	{
		public bool boolYes = false;

		private string fileName;
		private string SMTPServer;
		private string mailAddress;

		private TextBox tbText;
		private Panel panelButtons;
		private Button btSave;
		private Button btMail;
		private Button btClose;

		public DViewer(string fileName, string SMTPServer, string mailAddress)
		{
			this.fileName = fileName;
			this.SMTPServer = SMTPServer;
			this.mailAddress = mailAddress;
			InitializeComponent();
			this.Text = fileName;
			try
			{
				tbText.Text = File.ReadAllText(fileName, Encoding.Default);
				// Select(0, 0) leaves the caret at the start with nothing selected, so the loaded
				// text is not shown highlighted.
				tbText.Select(0, 0);
				boolYes = true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// MaxLength 0 lifts the default length limit on the text box, so large files are not cut
		/// short when loaded.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbText = new System.Windows.Forms.TextBox();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.btSave = new System.Windows.Forms.Button();
			this.btMail = new System.Windows.Forms.Button();
			this.btClose = new System.Windows.Forms.Button();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbText
			// 
			this.tbText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbText.Font = new System.Drawing.Font("Courier New", 9f);
			this.tbText.MaxLength = 0;
			this.tbText.Multiline = true;
			this.tbText.Name = "tbText";
			this.tbText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbText.TabIndex = 0;
			this.tbText.WordWrap = false;
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.btSave);
			this.panelButtons.Controls.Add(this.btMail);
			this.panelButtons.Controls.Add(this.btClose);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(600, 36);
			// 
			// btSave
			// 
			this.btSave.Location = new System.Drawing.Point(8, 6);
			this.btSave.Name = "btSave";
			this.btSave.Size = new System.Drawing.Size(75, 23);
			this.btSave.TabIndex = 1;
			this.btSave.Text = "Save";
			this.btSave.Click += new System.EventHandler(this.btSave_Click);
			// 
			// btMail
			// 
			this.btMail.Location = new System.Drawing.Point(91, 6);
			this.btMail.Name = "btMail";
			this.btMail.Size = new System.Drawing.Size(75, 23);
			this.btMail.TabIndex = 2;
			this.btMail.Text = "E-mail";
			this.btMail.Click += new System.EventHandler(this.btMail_Click);
			// 
			// btClose
			// 
			this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btClose.Location = new System.Drawing.Point(174, 6);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(75, 23);
			this.btClose.TabIndex = 3;
			this.btClose.Text = "Close";
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// 
			// DViewer
			// 
			this.CancelButton = this.btClose;
			this.ClientSize = new System.Drawing.Size(600, 450);
			this.Controls.Add(this.tbText);
			this.Controls.Add(this.panelButtons);
			this.Name = "DViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Writes the text back to the file in the encoding it was read with.
		/// </summary>
		private void btSave_Click(object sender, EventArgs e)
		{
			try
			{
				File.WriteAllText(fileName, tbText.Text, Encoding.Default);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Mails the text to mailAddress, from mailAddress, with the file name as subject.
		/// </summary>
		private void btMail_Click(object sender, EventArgs e)
		{
			try
			{
				MailMessage msg = new MailMessage(mailAddress, mailAddress, fileName, tbText.Text);
				new SmtpClient(SMTPServer).Send(msg);
				MessageBox.Show("Message sent to " + mailAddress);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}

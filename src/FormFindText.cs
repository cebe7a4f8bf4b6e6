using System;
using System.Windows.Forms;

namespace SqlTools
{
	/// <summary>
	/// Finds the next occurrence of a text, ignoring case, in the query (mode 1) or in the result
	/// list (mode 2), wrapping once to the start.
	/// </summary>
	public class FormFindText : Form
	{
		TextBox sourceTB;
		ListBox sourceLB;

		protected Label lbWhat;
		protected TextBox tbFind;
		protected Button btFind;
		private Button btClose;

		/// <summary>
		/// The query keeps its selection visible while this window has the focus.
		/// </summary>
		public FormFindText(ref TextBox input, int mode)
		{
			InitializeComponent();
			this.Text = "Find in query";
			sourceTB = input;
			sourceTB.HideSelection = false;
		}

		public FormFindText(ref ListBox input, int mode)
		{
			InitializeComponent();
			this.Text = "Find in result";
			sourceLB = input;
		}

		/// <summary>
		/// The same window, for a find of another kind (FormFindNode).
		/// </summary>
		protected FormFindText()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lbWhat = new System.Windows.Forms.Label();
			this.tbFind = new System.Windows.Forms.TextBox();
			this.btFind = new System.Windows.Forms.Button();
			this.btClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbWhat
			// 
			this.lbWhat.AutoSize = true;
			this.lbWhat.Location = new System.Drawing.Point(12, 12);
			this.lbWhat.Name = "lbWhat";
			this.lbWhat.Text = "Find what:";
			// 
			// tbFind
			// 
			this.tbFind.Location = new System.Drawing.Point(12, 35);
			this.tbFind.Name = "tbFind";
			this.tbFind.Size = new System.Drawing.Size(244, 22);
			this.tbFind.TabIndex = 0;
			// 
			// btFind
			// 
			this.btFind.Location = new System.Drawing.Point(59, 70);
			this.btFind.Name = "btFind";
			this.btFind.Size = new System.Drawing.Size(80, 23);
			this.btFind.TabIndex = 1;
			this.btFind.Text = "Find next";
			this.btFind.Click += new System.EventHandler(this.btFind_Click);
			// 
			// btClose
			// 
			this.btClose.Location = new System.Drawing.Point(148, 70);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(72, 23);
			this.btClose.TabIndex = 2;
			this.btClose.Text = "Close";
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// 
			// FormFindText
			// 
			this.AcceptButton = this.btFind;
			this.CancelButton = this.btClose;
			this.ClientSize = new System.Drawing.Size(271, 105);
			this.Controls.Add(this.lbWhat);
			this.Controls.Add(this.tbFind);
			this.Controls.Add(this.btFind);
			this.Controls.Add(this.btClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormFindText";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The query is searched from the end of its selection, the result list from the item
		/// after the selected one; both go round to the start once.
		/// </summary>
		protected virtual void btFind_Click(object sender, EventArgs e)
		{
			string what = tbFind.Text;
			if (sourceTB != null)
			{
				string text = sourceTB.Text;
				// SelectedText.Length, not SelectionLength: Mono counts a line break in the
				// selection as 3 in SelectionLength.
				int pos = text.IndexOf(what, sourceTB.SelectionStart + sourceTB.SelectedText.Length, StringComparison.OrdinalIgnoreCase);
				if (pos == -1) pos = text.IndexOf(what, StringComparison.OrdinalIgnoreCase);
				if (pos != -1)
				{
					sourceTB.SelectionStart = pos;
					sourceTB.SelectionLength = what.Length;
					sourceTB.ScrollToCaret();
					return;
				}
			}
			else
			{
				int count = sourceLB.Items.Count;
				for (int k = 1; k <= count; k++)
				{
					int i = (sourceLB.SelectedIndex + k) % count;
					if (sourceLB.GetItemText(sourceLB.Items[i]).IndexOf(what, StringComparison.OrdinalIgnoreCase) != -1)
					{
						sourceLB.ClearSelected();
						sourceLB.SelectedIndex = i;
						return;
					}
				}
			}
			MessageBox.Show(this, "Not found");
		}

		private void btClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}

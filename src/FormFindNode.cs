using System;
using System.Collections;
using System.Windows.Forms;

namespace SqlTools
{
	/// <summary>
	/// Finds database objects in the main window's tree by a pattern with '%' wildcards (the
	/// rules of MainForm.seekNode). Each Find with the same pattern goes to the next node found.
	/// </summary>
	public class FormFindNode : Form
	{
		TreeView tree;
		string pattern;
		ArrayList found;
		int next;

		private Label lbWhat;
		private TextBox tbFind;
		private Button btFind;
		private Button btClose;

		public FormFindNode(ref TreeView input)
		{
			InitializeComponent();
			this.Text = "Find database object";
			tree = input;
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
			this.lbWhat.Text = "Name (% for any text):";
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
			this.btFind.Text = "Find";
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
			// FormFindNode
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
			this.Name = "FormFindNode";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// A new pattern searches the whole tree again; the same pattern selects the next node
		/// found, going round to the first after the last.
		/// </summary>
		private void btFind_Click(object sender, EventArgs e)
		{
			if (tbFind.Text != pattern)
			{
				pattern = tbFind.Text;
				found = ((MainForm)tree.FindForm()).findNodes(tree.Nodes, pattern);
				next = 0;
			}
			if (found.Count == 0)
			{
				MessageBox.Show(this, "Not found");
				return;
			}
			TreeNode node = (TreeNode)found[next];
			next = (next + 1) % found.Count;
			tree.SelectedNode = node;
			node.EnsureVisible();
			tree.Focus();
		}

		private void btClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}

using System;
using System.Collections;
using System.Windows.Forms;

namespace SqlTools
{
	/// <summary>
	/// Finds database objects in the main window's tree by a pattern with '%' wildcards (the
	/// rules of MainForm.seekNode), in the find window of FormFindText. Each Find with the same
	/// pattern goes to the next node found.
	/// </summary>
	public class FormFindNode : FormFindText
	{
		TreeView tree;
		string pattern;
		ArrayList found;
		int next;

		public FormFindNode(ref TreeView input)
		{
			this.Text = "Find database object";
			lbWhat.Text = "Name (% for any text):";
			btFind.Text = "Find";
			tree = input;
		}

		/// <summary>
		/// A new pattern searches the whole tree again; the same pattern selects the next node
		/// found, going round to the first after the last.
		/// </summary>
		protected override void btFind_Click(object sender, EventArgs e)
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
	}
}

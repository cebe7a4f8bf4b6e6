/*
 * A small dialog that edits a TextBox the caller hands in. The Replace button replaces every
 * occurrence of the Find text with the Replace text, either in the whole text or only inside the
 * current selection, depending on the checkbox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.Common;
using System.Data.Odbc;

namespace SqlTools
{
	/// <summary>
	/// Summary description for FormFindAndReplaceText.
	/// </summary>
	/// 
	public class FormFindAndReplaceText : Form
	{
		TextBox sourceTB;

		private Button btFind;
		private TextBox tbFind;
		private Button btExit;
		private System.ComponentModel.Container components = null;
		private TextBox tbReplace;
		private Label lbWhat;
		private Label lbWitch;
		private CheckBox cbSelectedBlock;

		public FormFindAndReplaceText(ref TextBox input)
		{
			this.Text = "Search and replace in query";
			sourceTB = input;
			InitializeComponent();
			
			// The checkbox starts ticked only when the caller's box already has a selection, so by
			// default a replace stays inside it.
			if(sourceTB.SelectedText == "")
			{
				cbSelectedBlock.Checked = false;
			}
			else
			{
				cbSelectedBlock.Checked = true;
			}
			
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFindAndReplaceText));
			this.btFind = new System.Windows.Forms.Button();
			this.tbFind = new System.Windows.Forms.TextBox();
			this.btExit = new System.Windows.Forms.Button();
			this.tbReplace = new System.Windows.Forms.TextBox();
			this.lbWhat = new System.Windows.Forms.Label();
			this.lbWitch = new System.Windows.Forms.Label();
			this.cbSelectedBlock = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// btFind
			// 
			this.btFind.Location = new System.Drawing.Point(59, 155);
			this.btFind.Name = "btFind";
			this.btFind.Size = new System.Drawing.Size(72, 23);
			this.btFind.TabIndex = 2;
			this.btFind.Text = "Replace";
			this.btFind.Click += new System.EventHandler(this.btFind_Click);
			// 
			// tbFind
			// 
			this.tbFind.Location = new System.Drawing.Point(12, 64);
			this.tbFind.Name = "tbFind";
			this.tbFind.Size = new System.Drawing.Size(244, 22);
			this.tbFind.TabIndex = 0;
			// 
			// btExit
			// 
			this.btExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btExit.Location = new System.Drawing.Point(148, 155);
			this.btExit.Name = "btExit";
			this.btExit.Size = new System.Drawing.Size(72, 23);
			this.btExit.TabIndex = 3;
			this.btExit.Text = "Exit";
			this.btExit.Click += new System.EventHandler(this.btExit_Click);
			// 
			// tbReplace
			// 
			this.tbReplace.Location = new System.Drawing.Point(11, 118);
			this.tbReplace.Name = "tbReplace";
			this.tbReplace.Size = new System.Drawing.Size(245, 22);
			this.tbReplace.TabIndex = 1;
			// 
			// lbWhat
			// 
			this.lbWhat.AutoSize = true;
			this.lbWhat.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbWhat.Location = new System.Drawing.Point(12, 41);
			this.lbWhat.Name = "lbWhat";
			this.lbWhat.Size = new System.Drawing.Size(72, 17);
			this.lbWhat.TabIndex = 4;
			this.lbWhat.Text = "Find what:";
			// 
			// lbWitch
			// 
			this.lbWitch.AutoSize = true;
			this.lbWitch.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbWitch.Location = new System.Drawing.Point(8, 94);
			this.lbWitch.Name = "lbWitch";
			this.lbWitch.Size = new System.Drawing.Size(99, 17);
			this.lbWitch.TabIndex = 5;
			this.lbWitch.Text = "Replace witch:";
			// 
			// cbSelectedBlock
			// 
			this.cbSelectedBlock.AutoSize = true;
			this.cbSelectedBlock.Location = new System.Drawing.Point(14, 11);
			this.cbSelectedBlock.Name = "cbSelectedBlock";
			this.cbSelectedBlock.Size = new System.Drawing.Size(132, 21);
			this.cbSelectedBlock.TabIndex = 6;
			this.cbSelectedBlock.Text = "in selected block";
			this.cbSelectedBlock.UseVisualStyleBackColor = true;
			// 
			// FormFindAndReplaceText
			// 
			this.AcceptButton = this.btFind;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(271, 190);
			this.Controls.Add(this.cbSelectedBlock);
			this.Controls.Add(this.lbWitch);
			this.Controls.Add(this.lbWhat);
			this.Controls.Add(this.tbReplace);
			this.Controls.Add(this.btExit);
			this.Controls.Add(this.tbFind);
			this.Controls.Add(this.btFind);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormFindAndReplaceText";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// String.Replace is case-sensitive. An empty Find text replaces nothing.
		/// </summary>
		private void btFind_Click(object sender, System.EventArgs e)
		{
			if(tbFind.Text == "") return;
			if(cbSelectedBlock.Checked == false)
			{
				sourceTB.Text = sourceTB.Text.Replace(tbFind.Text, tbReplace.Text);
			}
			else
			{
				// The selected slice is changed on its own and then spliced back between the
				// untouched head and tail. For example, with text "abcabc", SelectionStart 3 and
				// SelectionLength 3, replacing "a" with "x" gives "abc" + "xbc" = "abcxbc".
				string tempText = sourceTB.Text.Substring(sourceTB.SelectionStart,sourceTB.SelectionLength);
				tempText = tempText.Replace(tbFind.Text, tbReplace.Text);
				sourceTB.Text = sourceTB.Text.Substring(0,sourceTB.SelectionStart)+ tempText +
					sourceTB.Text.Substring(sourceTB.SelectionStart + sourceTB.SelectionLength);
			}


		}

		private void btExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}

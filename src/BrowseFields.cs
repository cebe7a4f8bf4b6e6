using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

namespace SqlTools
{
	/// <summary>
	/// Shows one result row one field per line. Listen builds each row as " " + value cut or
	/// padded to its column width, the widths kept in Aresult; alBlobCount[0] holds the indexes
	/// of binary columns and alBlobCount[n + 1] the binary values of row n.
	/// </summary>
	public class BrowseFields : Form
	{
		public bool notOpen = false;

		private TextBox tbFields;

		public BrowseFields(string line, ArrayList columnWidths, ArrayList blobs, int listIndex, string SMTPServer, string mailAddress)
		{
			if (columnWidths == null || columnWidths.Count == 0)
			{
				notOpen = true;
				return;
			}
			InitializeComponent();

			// The header and the dash line come first in the list box, so row n is listIndex - 2.
			int row = listIndex - 2;
			ArrayList rowBlobs = null;
			if (row >= 0 && row + 1 < blobs.Count)
				rowBlobs = (ArrayList)blobs[row + 1];

			StringBuilder sb = new StringBuilder();
			int pos = 0;
			for (int i = 0; i < columnWidths.Count; i++)
			{
				int width = (int)columnWidths[i];
				// Skip the leading space of the cell; a shorter line (a row of an earlier result
				// set) yields empty fields.
				string value = "";
				if (pos + 1 < line.Length)
					value = line.Substring(pos + 1, Math.Min(width, line.Length - pos - 1)).Trim();
				pos += width + 1;

				if (rowBlobs != null)
				{
					int k = ((ArrayList)blobs[0]).IndexOf(i);
					if (k >= 0 && k < rowBlobs.Count && rowBlobs[k] is byte[])
						value = Encoding.Default.GetString((byte[])rowBlobs[k]);
				}
				sb.Append((i + 1).ToString() + ": " + value + Environment.NewLine);
			}
			tbFields.Text = sb.ToString();
			tbFields.Select(0, 0);
		}

		private void InitializeComponent()
		{
			this.tbFields = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// tbFields
			// 
			this.tbFields.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbFields.Font = new System.Drawing.Font("Courier New", 9f);
			this.tbFields.MaxLength = 0;
			this.tbFields.Multiline = true;
			this.tbFields.Name = "tbFields";
			this.tbFields.ReadOnly = true;
			this.tbFields.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbFields.TabIndex = 0;
			this.tbFields.WordWrap = false;
			// 
			// BrowseFields
			// 
			this.ClientSize = new System.Drawing.Size(400, 450);
			this.Controls.Add(this.tbFields);
			this.Name = "BrowseFields";
			this.Text = "Viewing record";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

/*
 * Keeps five compare switches in public fields and copies them into the check boxes when the
 * dialog is built. Only Ok copies the boxes back into the fields before closing. Cancel, Escape or
 * closing the window leaves the fields as they were passed in, so the caller can read them after
 * either outcome.
 */
using System.Windows.Forms;

namespace SqlTools.WindowsForms
{
	/// <summary>
	/// Chooses what the DSN compare looks at. The fields change only on Ok; the caller reads
	/// them back after the dialog closes either way.
	/// </summary>
	public class OptionsCompare : Form
	{
		public bool compareTables;
		public bool compareFields;
		public bool compareType;
		public bool compareOrder;
		public bool compareLength;

		private CheckBox cbTables;
		private CheckBox cbFields;
		private CheckBox cbType;
		private CheckBox cbOrder;
		private CheckBox cbLength;
		private Button btOk;
		private Button btCancel;

		public OptionsCompare(bool compareTables, bool compareFields, bool compareType, bool compareOrder, bool compareLength)
		{
			// This must run before the check boxes are set, because the boxes exist only after it.
			InitializeComponent();
			this.compareTables = compareTables;
			this.compareFields = compareFields;
			this.compareType = compareType;
			this.compareOrder = compareOrder;
			this.compareLength = compareLength;
			cbTables.Checked = compareTables;
			cbFields.Checked = compareFields;
			cbType.Checked = compareType;
			cbOrder.Checked = compareOrder;
			cbLength.Checked = compareLength;
		}

		private void InitializeComponent()
		{
			this.cbTables = new System.Windows.Forms.CheckBox();
			this.cbFields = new System.Windows.Forms.CheckBox();
			this.cbType = new System.Windows.Forms.CheckBox();
			this.cbOrder = new System.Windows.Forms.CheckBox();
			this.cbLength = new System.Windows.Forms.CheckBox();
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cbTables
			// 
			this.cbTables.Location = new System.Drawing.Point(16, 12);
			this.cbTables.Name = "cbTables";
			this.cbTables.Size = new System.Drawing.Size(180, 22);
			this.cbTables.TabIndex = 0;
			this.cbTables.Text = "Tables";
			// 
			// cbFields
			// 
			this.cbFields.Location = new System.Drawing.Point(16, 38);
			this.cbFields.Name = "cbFields";
			this.cbFields.Size = new System.Drawing.Size(180, 22);
			this.cbFields.TabIndex = 1;
			this.cbFields.Text = "Fields";
			// 
			// cbType
			// 
			this.cbType.Location = new System.Drawing.Point(16, 64);
			this.cbType.Name = "cbType";
			this.cbType.Size = new System.Drawing.Size(180, 22);
			this.cbType.TabIndex = 2;
			this.cbType.Text = "Type";
			// 
			// cbOrder
			// 
			this.cbOrder.Location = new System.Drawing.Point(16, 90);
			this.cbOrder.Name = "cbOrder";
			this.cbOrder.Size = new System.Drawing.Size(180, 22);
			this.cbOrder.TabIndex = 3;
			this.cbOrder.Text = "Order";
			// 
			// cbLength
			// 
			this.cbLength.Location = new System.Drawing.Point(16, 116);
			this.cbLength.Name = "cbLength";
			this.cbLength.Size = new System.Drawing.Size(180, 22);
			this.cbLength.TabIndex = 4;
			this.cbLength.Text = "Length";
			// 
			// btOk
			// 
			this.btOk.Location = new System.Drawing.Point(16, 150);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(88, 24);
			this.btOk.TabIndex = 5;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.Location = new System.Drawing.Point(112, 150);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(88, 24);
			this.btCancel.TabIndex = 6;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// OptionsCompare
			// 
			this.AcceptButton = this.btOk;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(216, 186);
			this.Controls.Add(this.cbTables);
			this.Controls.Add(this.cbFields);
			this.Controls.Add(this.cbType);
			this.Controls.Add(this.cbOrder);
			this.Controls.Add(this.cbLength);
			this.Controls.Add(this.btOk);
			this.Controls.Add(this.btCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsCompare";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Compare options";
			this.ResumeLayout(false);
		}

		private void btOk_Click(object sender, System.EventArgs e)
		{
			compareTables = cbTables.Checked;
			compareFields = cbFields.Checked;
			compareType = cbType.Checked;
			compareOrder = cbOrder.Checked;
			compareLength = cbLength.Checked;
			// The fields are set before Close, so they hold the new choices once the dialog
			// returns.
			Close();
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}

/*
 * Modal settings dialog: the constructor copies the caller's values into the public fields and
 * onto the controls, the user edits them, and Save copies the control values back into those
 * fields before closing. The font and colour settings of nine display groups live in a working
 * grid. The combo box picks a row of that grid, the font and colour dialogs rewrite that row, and
 * the sample label is redrawn from it. Closing any other way leaves the fields as they were passed
 * in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SqlTools
{
	/// <summary>
	/// Options dialog. The caller reads the public fields back only when save is true. Flags are
	/// the strings "1"/"0"; for the font groups the size is text, the style the numeric FontStyle
	/// as text and the colour the Win32 colour number as text, as MainForm_Load reads them.
	/// </summary>
	public class Options : Form
	{
		/// <summary>
		/// Set to true only by btSave_Click; closing through Cancel, the Escape key (CancelButton)
		/// or the title bar leaves it false.
		/// </summary>
		public bool save;
		public string mailAddress;
		public string SMTPServer;
		public int formatNumeric;
		public int formatText;
		public string separator;
		public string prefix;
		public string suffix;
		public string fixLength;
		public string printHeaders;
		public string beginScript;
		public string syntaxAnalysis;
		public string separatorRequest;
		/// <summary>
		/// Each display group has four strings; the constructor puts them into groups and
		/// btSave_Click takes them back out, using the same row index for each group in both
		/// places.
		/// </summary>
		public string FCQEditColor, FCQEditFont, FCQEditSize, FCQEditStyle;
		public string FCQPrintColor, FCQPrintFont, FCQPrintSize, FCQPrintStyle;
		public string FCREditColor, FCREditFont, FCREditSize, FCREditStyle;
		public string FCRPrintColor, FCRPrintFont, FCRPrintSize, FCRPrintStyle;
		public string FCTREditColor, FCTREditFont, FCTREditSize, FCTREditStyle;
		public string FCTRPrintColor, FCTRPrintFont, FCTRPrintSize, FCTRPrintStyle;
		public string FCCEditColor, FCCEditFont, FCCEditSize, FCCEditStyle;
		public string FCCPrintColor, FCCPrintFont, FCCPrintSize, FCCPrintStyle;
		public string FCNEditColor, FCNEditFont, FCNEditSize, FCNEditStyle;

		/// <summary>
		/// Working copy of the font groups, one row per entry of cbGroup: font, size, style, colour.
		/// </summary>
		private string[,] groups;

		private Label lbMailAddress;
		private TextBox tbMailAddress;
		private Label lbSMTPServer;
		private TextBox tbSMTPServer;
		private Label lbFormatNumeric;
		private NumericUpDown nudFormatNumeric;
		private Label lbFormatText;
		private NumericUpDown nudFormatText;
		private Label lbSeparator;
		private TextBox tbSeparator;
		private Label lbPrefix;
		private TextBox tbPrefix;
		private Label lbSuffix;
		private TextBox tbSuffix;
		private Label lbSeparatorRequest;
		private TextBox tbSeparatorRequest;
		private CheckBox cbFixLength;
		private CheckBox cbPrintHeaders;
		private CheckBox cbSyntaxAnalysis;
		private Label lbBeginScript;
		private TextBox tbBeginScript;
		private GroupBox gbFonts;
		private ComboBox cbGroup;
		private Button btFont;
		private Button btColor;
		private Label lbSample;
		private Button btSave;
		private Button btCancel;

		public Options(string mailAddress, string SMTPServer, int formatNumeric, int formatText, string separator, string prefix, string suffix, string fixLength, string printHeaders, string beginScript, string syntaxAnalysis, string separatorRequest, string FCQEditColor, string FCQEditFont, string FCQEditSize, string FCQEditStyle, string FCQPrintColor, string FCQPrintFont, string FCQPrintSize, string FCQPrintStyle, string FCREditColor, string FCREditFont, string FCREditSize, string FCREditStyle, string FCRPrintColor, string FCRPrintFont, string FCRPrintSize, string FCRPrintStyle, string FCTREditColor, string FCTREditFont, string FCTREditSize, string FCTREditStyle, string FCTRPrintColor, string FCTRPrintFont, string FCTRPrintSize, string FCTRPrintStyle, string FCCEditColor, string FCCEditFont, string FCCEditSize, string FCCEditStyle, string FCCPrintColor, string FCCPrintFont, string FCCPrintSize, string FCCPrintStyle, string FCNEditColor, string FCNEditFont, string FCNEditSize, string FCNEditStyle)
		{
			// Must run first, because every control field is null until InitializeComponent
			// creates it.
			InitializeComponent();

			this.mailAddress = mailAddress;
			this.SMTPServer = SMTPServer;
			this.formatNumeric = formatNumeric;
			this.formatText = formatText;
			this.separator = separator;
			this.prefix = prefix;
			this.suffix = suffix;
			this.fixLength = fixLength;
			this.printHeaders = printHeaders;
			this.beginScript = beginScript;
			this.syntaxAnalysis = syntaxAnalysis;
			this.separatorRequest = separatorRequest;
			this.FCQEditColor = FCQEditColor; this.FCQEditFont = FCQEditFont; this.FCQEditSize = FCQEditSize; this.FCQEditStyle = FCQEditStyle;
			this.FCQPrintColor = FCQPrintColor; this.FCQPrintFont = FCQPrintFont; this.FCQPrintSize = FCQPrintSize; this.FCQPrintStyle = FCQPrintStyle;
			this.FCREditColor = FCREditColor; this.FCREditFont = FCREditFont; this.FCREditSize = FCREditSize; this.FCREditStyle = FCREditStyle;
			this.FCRPrintColor = FCRPrintColor; this.FCRPrintFont = FCRPrintFont; this.FCRPrintSize = FCRPrintSize; this.FCRPrintStyle = FCRPrintStyle;
			this.FCTREditColor = FCTREditColor; this.FCTREditFont = FCTREditFont; this.FCTREditSize = FCTREditSize; this.FCTREditStyle = FCTREditStyle;
			this.FCTRPrintColor = FCTRPrintColor; this.FCTRPrintFont = FCTRPrintFont; this.FCTRPrintSize = FCTRPrintSize; this.FCTRPrintStyle = FCTRPrintStyle;
			this.FCCEditColor = FCCEditColor; this.FCCEditFont = FCCEditFont; this.FCCEditSize = FCCEditSize; this.FCCEditStyle = FCCEditStyle;
			this.FCCPrintColor = FCCPrintColor; this.FCCPrintFont = FCCPrintFont; this.FCCPrintSize = FCCPrintSize; this.FCCPrintStyle = FCCPrintStyle;
			this.FCNEditColor = FCNEditColor; this.FCNEditFont = FCNEditFont; this.FCNEditSize = FCNEditSize; this.FCNEditStyle = FCNEditStyle;

			tbMailAddress.Text = mailAddress;
			tbSMTPServer.Text = SMTPServer;
			// NumericUpDown.Value throws ArgumentOutOfRangeException outside the 1 to 32767 range
			// set in InitializeComponent, so a stored width of 0 makes the constructor fail.
			nudFormatNumeric.Value = formatNumeric;
			nudFormatText.Value = formatText;
			tbSeparator.Text = separator;
			tbPrefix.Text = prefix;
			tbSuffix.Text = suffix;
			tbSeparatorRequest.Text = separatorRequest;
			tbBeginScript.Text = beginScript;
			// Only the exact string "1" checks the box; "0", an empty string or null all leave it
			// unchecked, and Save then writes back "0".
			cbFixLength.Checked = fixLength == "1";
			cbPrintHeaders.Checked = printHeaders == "1";
			cbSyntaxAnalysis.Checked = syntaxAnalysis == "1";

			// Row order must match the cbGroup item order, and the column order (font, size,
			// style, colour) differs from the parameter order (colour, font, size, style).
			groups = new string[,] {
				{FCQEditFont, FCQEditSize, FCQEditStyle, FCQEditColor},
				{FCQPrintFont, FCQPrintSize, FCQPrintStyle, FCQPrintColor},
				{FCREditFont, FCREditSize, FCREditStyle, FCREditColor},
				{FCRPrintFont, FCRPrintSize, FCRPrintStyle, FCRPrintColor},
				{FCTREditFont, FCTREditSize, FCTREditStyle, FCTREditColor},
				{FCTRPrintFont, FCTRPrintSize, FCTRPrintStyle, FCTRPrintColor},
				{FCCEditFont, FCCEditSize, FCCEditStyle, FCCEditColor},
				{FCCPrintFont, FCCPrintSize, FCCPrintStyle, FCCPrintColor},
				{FCNEditFont, FCNEditSize, FCNEditStyle, FCNEditColor}};
			// The combo starts at -1, so this assignment fires SelectedIndexChanged and draws row
			// 0 on the sample; it must come after groups is filled, or the handler would index a
			// null array.
			cbGroup.SelectedIndex = 0;
		}

		/// <summary>
		/// Builds, places and wires the controls; both NumericUpDowns get a range of 1 to 32767.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbMailAddress = new System.Windows.Forms.Label();
			this.tbMailAddress = new System.Windows.Forms.TextBox();
			this.lbSMTPServer = new System.Windows.Forms.Label();
			this.tbSMTPServer = new System.Windows.Forms.TextBox();
			this.lbFormatNumeric = new System.Windows.Forms.Label();
			this.nudFormatNumeric = new System.Windows.Forms.NumericUpDown();
			this.lbFormatText = new System.Windows.Forms.Label();
			this.nudFormatText = new System.Windows.Forms.NumericUpDown();
			this.lbSeparator = new System.Windows.Forms.Label();
			this.tbSeparator = new System.Windows.Forms.TextBox();
			this.lbPrefix = new System.Windows.Forms.Label();
			this.tbPrefix = new System.Windows.Forms.TextBox();
			this.lbSuffix = new System.Windows.Forms.Label();
			this.tbSuffix = new System.Windows.Forms.TextBox();
			this.lbSeparatorRequest = new System.Windows.Forms.Label();
			this.tbSeparatorRequest = new System.Windows.Forms.TextBox();
			this.cbFixLength = new System.Windows.Forms.CheckBox();
			this.cbPrintHeaders = new System.Windows.Forms.CheckBox();
			this.cbSyntaxAnalysis = new System.Windows.Forms.CheckBox();
			this.lbBeginScript = new System.Windows.Forms.Label();
			this.tbBeginScript = new System.Windows.Forms.TextBox();
			this.gbFonts = new System.Windows.Forms.GroupBox();
			this.cbGroup = new System.Windows.Forms.ComboBox();
			this.btFont = new System.Windows.Forms.Button();
			this.btColor = new System.Windows.Forms.Button();
			this.lbSample = new System.Windows.Forms.Label();
			this.btSave = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudFormatNumeric)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudFormatText)).BeginInit();
			this.gbFonts.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbMailAddress
			// 
			this.lbMailAddress.Location = new System.Drawing.Point(12, 15);
			this.lbMailAddress.Name = "lbMailAddress";
			this.lbMailAddress.Size = new System.Drawing.Size(150, 16);
			this.lbMailAddress.Text = "Mail address";
			// 
			// tbMailAddress
			// 
			this.tbMailAddress.Location = new System.Drawing.Point(170, 12);
			this.tbMailAddress.Name = "tbMailAddress";
			this.tbMailAddress.Size = new System.Drawing.Size(240, 22);
			this.tbMailAddress.TabIndex = 0;
			// 
			// lbSMTPServer
			// 
			this.lbSMTPServer.Location = new System.Drawing.Point(12, 43);
			this.lbSMTPServer.Name = "lbSMTPServer";
			this.lbSMTPServer.Size = new System.Drawing.Size(150, 16);
			this.lbSMTPServer.Text = "SMTP server";
			// 
			// tbSMTPServer
			// 
			this.tbSMTPServer.Location = new System.Drawing.Point(170, 40);
			this.tbSMTPServer.Name = "tbSMTPServer";
			this.tbSMTPServer.Size = new System.Drawing.Size(240, 22);
			this.tbSMTPServer.TabIndex = 1;
			// 
			// lbFormatNumeric
			// 
			this.lbFormatNumeric.Location = new System.Drawing.Point(12, 71);
			this.lbFormatNumeric.Name = "lbFormatNumeric";
			this.lbFormatNumeric.Size = new System.Drawing.Size(150, 16);
			this.lbFormatNumeric.Text = "Numeric column width";
			// 
			// nudFormatNumeric
			// 
			this.nudFormatNumeric.Location = new System.Drawing.Point(170, 68);
			this.nudFormatNumeric.Maximum = new decimal(32767);
			this.nudFormatNumeric.Minimum = new decimal(1);
			this.nudFormatNumeric.Name = "nudFormatNumeric";
			this.nudFormatNumeric.Size = new System.Drawing.Size(80, 22);
			this.nudFormatNumeric.TabIndex = 2;
			// 
			// lbFormatText
			// 
			this.lbFormatText.Location = new System.Drawing.Point(12, 99);
			this.lbFormatText.Name = "lbFormatText";
			this.lbFormatText.Size = new System.Drawing.Size(150, 16);
			this.lbFormatText.Text = "Text column width";
			// 
			// nudFormatText
			// 
			this.nudFormatText.Location = new System.Drawing.Point(170, 96);
			this.nudFormatText.Maximum = new decimal(32767);
			this.nudFormatText.Minimum = new decimal(1);
			this.nudFormatText.Name = "nudFormatText";
			this.nudFormatText.Size = new System.Drawing.Size(80, 22);
			this.nudFormatText.TabIndex = 3;
			// 
			// lbSeparator
			// 
			this.lbSeparator.Location = new System.Drawing.Point(12, 127);
			this.lbSeparator.Name = "lbSeparator";
			this.lbSeparator.Size = new System.Drawing.Size(150, 16);
			this.lbSeparator.Text = "Export separator";
			// 
			// tbSeparator
			// 
			this.tbSeparator.Location = new System.Drawing.Point(170, 124);
			this.tbSeparator.Name = "tbSeparator";
			this.tbSeparator.Size = new System.Drawing.Size(80, 22);
			this.tbSeparator.TabIndex = 4;
			// 
			// lbPrefix
			// 
			this.lbPrefix.Location = new System.Drawing.Point(12, 155);
			this.lbPrefix.Name = "lbPrefix";
			this.lbPrefix.Size = new System.Drawing.Size(150, 16);
			this.lbPrefix.Text = "Prefix";
			// 
			// tbPrefix
			// 
			this.tbPrefix.Location = new System.Drawing.Point(170, 152);
			this.tbPrefix.Name = "tbPrefix";
			this.tbPrefix.Size = new System.Drawing.Size(80, 22);
			this.tbPrefix.TabIndex = 5;
			// 
			// lbSuffix
			// 
			this.lbSuffix.Location = new System.Drawing.Point(12, 183);
			this.lbSuffix.Name = "lbSuffix";
			this.lbSuffix.Size = new System.Drawing.Size(150, 16);
			this.lbSuffix.Text = "Suffix";
			// 
			// tbSuffix
			// 
			this.tbSuffix.Location = new System.Drawing.Point(170, 180);
			this.tbSuffix.Name = "tbSuffix";
			this.tbSuffix.Size = new System.Drawing.Size(80, 22);
			this.tbSuffix.TabIndex = 6;
			// 
			// lbSeparatorRequest
			// 
			this.lbSeparatorRequest.Location = new System.Drawing.Point(12, 211);
			this.lbSeparatorRequest.Name = "lbSeparatorRequest";
			this.lbSeparatorRequest.Size = new System.Drawing.Size(150, 16);
			this.lbSeparatorRequest.Text = "Statement separator";
			// 
			// tbSeparatorRequest
			// 
			this.tbSeparatorRequest.Location = new System.Drawing.Point(170, 208);
			this.tbSeparatorRequest.Name = "tbSeparatorRequest";
			this.tbSeparatorRequest.Size = new System.Drawing.Size(80, 22);
			this.tbSeparatorRequest.TabIndex = 7;
			// 
			// cbFixLength
			// 
			this.cbFixLength.Location = new System.Drawing.Point(12, 238);
			this.cbFixLength.Name = "cbFixLength";
			this.cbFixLength.Size = new System.Drawing.Size(398, 22);
			this.cbFixLength.TabIndex = 8;
			this.cbFixLength.Text = "Fixed-width output";
			// 
			// cbPrintHeaders
			// 
			this.cbPrintHeaders.Location = new System.Drawing.Point(12, 262);
			this.cbPrintHeaders.Name = "cbPrintHeaders";
			this.cbPrintHeaders.Size = new System.Drawing.Size(398, 22);
			this.cbPrintHeaders.TabIndex = 9;
			this.cbPrintHeaders.Text = "Print headers";
			// 
			// cbSyntaxAnalysis
			// 
			this.cbSyntaxAnalysis.Location = new System.Drawing.Point(12, 286);
			this.cbSyntaxAnalysis.Name = "cbSyntaxAnalysis";
			this.cbSyntaxAnalysis.Size = new System.Drawing.Size(398, 22);
			this.cbSyntaxAnalysis.TabIndex = 10;
			this.cbSyntaxAnalysis.Text = "Syntax analysis (split script on the statement separator)";
			// 
			// lbBeginScript
			// 
			this.lbBeginScript.Location = new System.Drawing.Point(12, 316);
			this.lbBeginScript.Name = "lbBeginScript";
			this.lbBeginScript.Size = new System.Drawing.Size(398, 16);
			this.lbBeginScript.Text = "Begin script (run on each new connection)";
			// 
			// tbBeginScript
			// 
			this.tbBeginScript.AcceptsReturn = true;
			this.tbBeginScript.Location = new System.Drawing.Point(12, 336);
			this.tbBeginScript.Multiline = true;
			this.tbBeginScript.Name = "tbBeginScript";
			this.tbBeginScript.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBeginScript.Size = new System.Drawing.Size(398, 80);
			this.tbBeginScript.TabIndex = 11;
			this.tbBeginScript.WordWrap = false;
			// 
			// gbFonts
			// 
			this.gbFonts.Controls.Add(this.cbGroup);
			this.gbFonts.Controls.Add(this.btFont);
			this.gbFonts.Controls.Add(this.btColor);
			this.gbFonts.Controls.Add(this.lbSample);
			this.gbFonts.Location = new System.Drawing.Point(12, 424);
			this.gbFonts.Name = "gbFonts";
			this.gbFonts.Size = new System.Drawing.Size(398, 110);
			this.gbFonts.TabIndex = 12;
			this.gbFonts.TabStop = false;
			this.gbFonts.Text = "Fonts and colours";
			// 
			// cbGroup
			// 
			this.cbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbGroup.Items.AddRange(new object[] {
				"Query edit",
				"Query print",
				"Result edit",
				"Result print",
				"Warehouse edit",
				"Warehouse print",
				"Compare edit",
				"Compare print",
				"Tree"});
			this.cbGroup.Location = new System.Drawing.Point(10, 22);
			this.cbGroup.Name = "cbGroup";
			this.cbGroup.Size = new System.Drawing.Size(160, 24);
			this.cbGroup.TabIndex = 0;
			this.cbGroup.SelectedIndexChanged += new System.EventHandler(this.cbGroup_SelectedIndexChanged);
			// 
			// btFont
			// 
			this.btFont.Location = new System.Drawing.Point(180, 22);
			this.btFont.Name = "btFont";
			this.btFont.Size = new System.Drawing.Size(100, 24);
			this.btFont.TabIndex = 1;
			this.btFont.Text = "Font...";
			this.btFont.Click += new System.EventHandler(this.btFont_Click);
			// 
			// btColor
			// 
			this.btColor.Location = new System.Drawing.Point(288, 22);
			this.btColor.Name = "btColor";
			this.btColor.Size = new System.Drawing.Size(100, 24);
			this.btColor.TabIndex = 2;
			this.btColor.Text = "Colour...";
			this.btColor.Click += new System.EventHandler(this.btColor_Click);
			// 
			// lbSample
			// 
			this.lbSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbSample.Location = new System.Drawing.Point(10, 54);
			this.lbSample.Name = "lbSample";
			this.lbSample.Size = new System.Drawing.Size(378, 46);
			this.lbSample.Text = "SELECT * FROM Table1";
			this.lbSample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btSave
			// 
			this.btSave.Location = new System.Drawing.Point(206, 544);
			this.btSave.Name = "btSave";
			this.btSave.Size = new System.Drawing.Size(100, 24);
			this.btSave.TabIndex = 13;
			this.btSave.Text = "Save";
			this.btSave.Click += new System.EventHandler(this.btSave_Click);
			// 
			// btCancel
			// 
			this.btCancel.Location = new System.Drawing.Point(310, 544);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(100, 24);
			this.btCancel.TabIndex = 14;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// Options
			// 
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(422, 580);
			this.Controls.Add(this.lbMailAddress);
			this.Controls.Add(this.tbMailAddress);
			this.Controls.Add(this.lbSMTPServer);
			this.Controls.Add(this.tbSMTPServer);
			this.Controls.Add(this.lbFormatNumeric);
			this.Controls.Add(this.nudFormatNumeric);
			this.Controls.Add(this.lbFormatText);
			this.Controls.Add(this.nudFormatText);
			this.Controls.Add(this.lbSeparator);
			this.Controls.Add(this.tbSeparator);
			this.Controls.Add(this.lbPrefix);
			this.Controls.Add(this.tbPrefix);
			this.Controls.Add(this.lbSuffix);
			this.Controls.Add(this.tbSuffix);
			this.Controls.Add(this.lbSeparatorRequest);
			this.Controls.Add(this.tbSeparatorRequest);
			this.Controls.Add(this.cbFixLength);
			this.Controls.Add(this.cbPrintHeaders);
			this.Controls.Add(this.cbSyntaxAnalysis);
			this.Controls.Add(this.lbBeginScript);
			this.Controls.Add(this.tbBeginScript);
			this.Controls.Add(this.gbFonts);
			this.Controls.Add(this.btSave);
			this.Controls.Add(this.btCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Options";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			((System.ComponentModel.ISupportInitialize)(this.nudFormatNumeric)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudFormatText)).EndInit();
			this.gbFonts.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Shows the selected group's font and colour on the sample label.
		/// </summary>
		private void cbGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// cbGroup is a DropDownList set to 0 in the constructor, so i stays within 0..8 and
			// matches a row of groups.
			int i = cbGroup.SelectedIndex;
			// Convert parses with the current culture and throws on text that is not a number; for
			// example, font "Arial", size "10" and style "1" give Arial 10 pt Bold, because
			// FontStyle.Bold is 1.
			lbSample.Font = new Font(groups[i, 0], Convert.ToSingle(groups[i, 1]), (FontStyle) Convert.ToInt16(groups[i, 2]));
			// The stored number is a Win32 COLORREF (0x00BBGGRR), so "255" gives pure red.
			lbSample.ForeColor = ColorTranslator.FromWin32(Convert.ToInt32(groups[i, 3]));
		}

		private void btFont_Click(object sender, System.EventArgs e)
		{
			int i = cbGroup.SelectedIndex;
			using (FontDialog fd = new FontDialog())
			{
				fd.Font = lbSample.Font;
				// Cancelling the dialog returns before the row is touched.
				if (fd.ShowDialog(this) != DialogResult.OK) return;
				groups[i, 0] = fd.Font.Name;
				// Size is written with the current culture, which is the same culture that
				// Convert.ToSingle uses when it reads the value back.
				groups[i, 1] = fd.Font.Size.ToString();
				// Style flags are stored as their combined integer; Bold plus Italic is stored as
				// "3".
				groups[i, 2] = ((int) fd.Font.Style).ToString();
			}
			// Redraws the sample by calling the handler directly; it ignores its sender and event
			// arguments, so nulls are enough.
			cbGroup_SelectedIndexChanged(null, null);
		}

		private void btColor_Click(object sender, System.EventArgs e)
		{
			int i = cbGroup.SelectedIndex;
			using (ColorDialog cd = new ColorDialog())
			{
				cd.Color = lbSample.ForeColor;
				if (cd.ShowDialog(this) != DialogResult.OK) return;
				// ToWin32 keeps only red, green and blue, so any alpha in the chosen colour is
				// lost; the result is stored as decimal text.
				groups[i, 3] = ColorTranslator.ToWin32(cd.Color).ToString();
			}
			cbGroup_SelectedIndexChanged(null, null);
		}

		private void btSave_Click(object sender, System.EventArgs e)
		{
			mailAddress = tbMailAddress.Text;
			SMTPServer = tbSMTPServer.Text;
			// Value holds whole numbers from 1 to 32767, so the cast to int loses nothing.
			formatNumeric = (int) nudFormatNumeric.Value;
			formatText = (int) nudFormatText.Value;
			separator = tbSeparator.Text;
			prefix = tbPrefix.Text;
			suffix = tbSuffix.Text;
			separatorRequest = tbSeparatorRequest.Text;
			beginScript = tbBeginScript.Text;
			fixLength = cbFixLength.Checked ? "1" : "0";
			printHeaders = cbPrintHeaders.Checked ? "1" : "0";
			syntaxAnalysis = cbSyntaxAnalysis.Checked ? "1" : "0";

			// The row-to-field mapping mirrors the groups initialiser in the constructor; changing
			// one without the other would swap settings between groups.
			FCQEditFont = groups[0, 0]; FCQEditSize = groups[0, 1]; FCQEditStyle = groups[0, 2]; FCQEditColor = groups[0, 3];
			FCQPrintFont = groups[1, 0]; FCQPrintSize = groups[1, 1]; FCQPrintStyle = groups[1, 2]; FCQPrintColor = groups[1, 3];
			FCREditFont = groups[2, 0]; FCREditSize = groups[2, 1]; FCREditStyle = groups[2, 2]; FCREditColor = groups[2, 3];
			FCRPrintFont = groups[3, 0]; FCRPrintSize = groups[3, 1]; FCRPrintStyle = groups[3, 2]; FCRPrintColor = groups[3, 3];
			FCTREditFont = groups[4, 0]; FCTREditSize = groups[4, 1]; FCTREditStyle = groups[4, 2]; FCTREditColor = groups[4, 3];
			FCTRPrintFont = groups[5, 0]; FCTRPrintSize = groups[5, 1]; FCTRPrintStyle = groups[5, 2]; FCTRPrintColor = groups[5, 3];
			FCCEditFont = groups[6, 0]; FCCEditSize = groups[6, 1]; FCCEditStyle = groups[6, 2]; FCCEditColor = groups[6, 3];
			FCCPrintFont = groups[7, 0]; FCCPrintSize = groups[7, 1]; FCCPrintStyle = groups[7, 2]; FCCPrintColor = groups[7, 3];
			FCNEditFont = groups[8, 0]; FCNEditSize = groups[8, 1]; FCNEditStyle = groups[8, 2]; FCNEditColor = groups[8, 3];

			// Set before Close so the caller sees it once ShowDialog returns.
			save = true;
			Close();
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Leaves every public field at its constructor value and save at false.
			Close();
		}
	}
}

/*
 * Collects a 16-byte activation code for a serial number that the caller supplies. The user fills
 * sixteen two-character hex boxes, either by typing or by pasting a dash-separated string. The OK
 * handler then parses the boxes into the public codActivation array for the caller to read. A link
 * opens a mail message and tries to type the serial into it. Paste is reached from the shared
 * context menu or from Ctrl+V in any box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace SqlTools
{
    public class FormCod : Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox tbInitCod;
        private Label lbInit;
        private Label lbActivity;
        private Button button1;
        private LinkLabel linkLabel1;
        private MaskedTextBox mtbCodeActivation1;
        private MaskedTextBox mtbCodeActivation2;
        private MaskedTextBox mtbCodeActivation3;
        private MaskedTextBox mtbCodeActivation4;
        private MaskedTextBox mtbCodeActivation5;
        private MaskedTextBox mtbCodeActivation6;
        private MaskedTextBox mtbCodeActivation7;
        private MaskedTextBox mtbCodeActivation9;
        private MaskedTextBox mtbCodeActivation10;
        private MaskedTextBox mtbCodeActivation11;
        private MaskedTextBox mtbCodeActivation12;
        private MaskedTextBox mtbCodeActivation13;
        private MaskedTextBox mtbCodeActivation14;
        private MaskedTextBox mtbCodeActivation15;
        private MaskedTextBox mtbCodeActivation16;
        private MaskedTextBox mtbCodeActivation8;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        /// <summary>
        /// Only button1_Click writes this array. An entry whose box was left empty keeps its
        /// previous value, which is zero on a fresh form.
        /// </summary>
        public byte[] codActivation = new byte[16];

        // Конструктор формы активации
        public FormCod(string initCod)
        {
            InitializeComponent();
            // The serial is shown read-only, and the mail link types this same text into the
            // message.
            tbInitCod.Text=initCod;
        }

        /// <summary>
        /// Событие кнопки ОК для формы активации.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // The boxes are parsed in order as base-16 text. Two hex digits give at most 255, so
            // the byte cast never truncates ("AA" gives 170). A box with non-hex text such as "G1"
            // throws, and the message is shown. Later boxes are then skipped, while the bytes
            // already written stay.
            try
            {
                if (mtbCodeActivation1.Text.Trim() != "") codActivation[0] = (byte)Convert.ToInt32(mtbCodeActivation1.Text, 16);
                if (mtbCodeActivation2.Text.Trim() != "") codActivation[1] = (byte)Convert.ToInt32(mtbCodeActivation2.Text, 16);
                if (mtbCodeActivation3.Text.Trim() != "") codActivation[2] = (byte)Convert.ToInt32(mtbCodeActivation3.Text, 16);
                if (mtbCodeActivation4.Text.Trim() != "") codActivation[3] = (byte)Convert.ToInt32(mtbCodeActivation4.Text, 16);
                if (mtbCodeActivation5.Text.Trim() != "") codActivation[4] = (byte)Convert.ToInt32(mtbCodeActivation5.Text, 16);
                if (mtbCodeActivation6.Text.Trim() != "") codActivation[5] = (byte)Convert.ToInt32(mtbCodeActivation6.Text, 16);
                if (mtbCodeActivation7.Text.Trim() != "") codActivation[6] = (byte)Convert.ToInt32(mtbCodeActivation7.Text, 16);
                if (mtbCodeActivation8.Text.Trim() != "") codActivation[7] = (byte)Convert.ToInt32(mtbCodeActivation8.Text, 16);
                if (mtbCodeActivation9.Text.Trim() != "") codActivation[8] = (byte)Convert.ToInt32(mtbCodeActivation9.Text, 16);
                if (mtbCodeActivation10.Text.Trim() != "") codActivation[9] = (byte)Convert.ToInt32(mtbCodeActivation10.Text, 16);
                if (mtbCodeActivation11.Text.Trim() != "") codActivation[10] = (byte)Convert.ToInt32(mtbCodeActivation11.Text, 16);
                if (mtbCodeActivation12.Text.Trim() != "") codActivation[11] = (byte)Convert.ToInt32(mtbCodeActivation12.Text, 16);
                if (mtbCodeActivation13.Text.Trim() != "") codActivation[12] = (byte)Convert.ToInt32(mtbCodeActivation13.Text, 16);
                if (mtbCodeActivation14.Text.Trim() != "") codActivation[13] = (byte)Convert.ToInt32(mtbCodeActivation14.Text, 16);
                if (mtbCodeActivation15.Text.Trim() != "") codActivation[14] = (byte)Convert.ToInt32(mtbCodeActivation15.Text, 16);
                if (mtbCodeActivation16.Text.Trim() != "") codActivation[15] = (byte)Convert.ToInt32(mtbCodeActivation16.Text, 16);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Событие погрузки формы активации.
        /// </summary>		
        private void FormCod_Load(object sender, EventArgs e)
        {
            // The link spans the label's whole text, so a click anywhere on the label carries this
            // target.
            linkLabel1.Links.Add(0, linkLabel1.Text.Length, @"mailto:admin@activation.example");
        }

        /// <summary>
        /// Событие клика по ссылке в форме активации. Открыть почтовый
        ///   клиент и вставить серийный номер в письмо.
        /// </summary>
        private void linkLabel1_MouseClick(object sender, MouseEventArgs e)
        {
            // Process.Start receives the link data added in FormCod_Load and hands it to the
            // system's mail handler.
            Process.Start(linkLabel1.Links[0].LinkData.ToString());
            // The loop checks up to 30 times for a window with one of three mail titles. On the
            // first match it waits 100 ms, sends three Tabs to whatever window has focus, types
            // the serial there, and stops. If no title matches, nothing is typed.
            for (int i = 0; i < 30; i++)
            {
                if ((Win32.FindWindow(null, "Outlook Express") != 0 || Win32.FindWindow(null, "Outlook") != 0 || Win32.FindWindow(null, "New Message") != 0))
                {
                    Thread.Sleep(100);
                    SendKeys.Send("{TAB}");
                    SendKeys.Send("{TAB}");
                    SendKeys.Send("{TAB}");
                    SendKeys.Send(tbInitCod.Text);
                    break;
                }
            }
        }

        /// <summary>
        /// Событие выбора пункта Вставка в контекстном меню на форме активации.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                IDataObject iData = Clipboard.GetDataObject();
                // Only plain text on the clipboard is used. It must split on '-' into exactly 16
                // parts, such as 16 pairs joined by 15 dashes; otherwise the boxes are left
                // unchanged.
                if (iData.GetDataPresent(DataFormats.StringFormat))
                {
                    string text = (string)Clipboard.GetData(DataFormats.StringFormat);
                    string[] cods = text.Split(new char[] { '-' });
                    if (cods.Length == 16)
                    {
                        mtbCodeActivation1.Text = cods[0];
                        mtbCodeActivation2.Text = cods[1];
                        mtbCodeActivation3.Text = cods[2];
                        mtbCodeActivation4.Text = cods[3];
                        mtbCodeActivation5.Text = cods[4];
                        mtbCodeActivation6.Text = cods[5];
                        mtbCodeActivation7.Text = cods[6];
                        mtbCodeActivation8.Text = cods[7];
                        mtbCodeActivation9.Text = cods[8];
                        mtbCodeActivation10.Text = cods[9];
                        mtbCodeActivation11.Text = cods[10];
                        mtbCodeActivation12.Text = cods[11];
                        mtbCodeActivation13.Text = cods[12];
                        mtbCodeActivation14.Text = cods[13];
                        mtbCodeActivation15.Text = cods[14];
                        mtbCodeActivation16.Text = cods[15];
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        private void FormCod_Click(object sender, EventArgs e)
        {
        }

        private void FormCod_KeyPress(object sender, KeyPressEventArgs e)        
        {
            // Character 22 is what Ctrl+V produces. The paste handler ignores its arguments, so
            // passing nulls is enough.
            if (e.KeyChar == 22)
            {
                toolStripMenuItem1_Click(null, null);
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        /// <summary>
        /// Releases the container built in InitializeComponent, which owns the context menu, before
        /// the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds sixteen masked boxes about 30 px apart on one row. Each has mask AA, a space
        /// prompt and ExcludePromptAndLiterals, so Text holds only typed characters and an
        /// untouched box reads empty. All boxes share contextMenuStrip1 and FormCod_KeyPress. The
        /// OK button is the AcceptButton and has DialogResult Cancel. Enter or a click therefore
        /// runs button1_Click, and under ShowDialog the dialog then closes with a Cancel result,
        /// even if parsing failed.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormCod));
            tbInitCod = new TextBox();
            lbInit = new Label();
            lbActivity = new Label();
            button1 = new Button();
            linkLabel1 = new LinkLabel();
            mtbCodeActivation1 = new MaskedTextBox();
            contextMenuStrip1 = new ContextMenuStrip(components);
            toolStripMenuItem1 = new ToolStripMenuItem();
            mtbCodeActivation2 = new MaskedTextBox();
            mtbCodeActivation3 = new MaskedTextBox();
            mtbCodeActivation4 = new MaskedTextBox();
            mtbCodeActivation5 = new MaskedTextBox();
            mtbCodeActivation6 = new MaskedTextBox();
            mtbCodeActivation7 = new MaskedTextBox();
            mtbCodeActivation9 = new MaskedTextBox();
            mtbCodeActivation10 = new MaskedTextBox();
            mtbCodeActivation11 = new MaskedTextBox();
            mtbCodeActivation12 = new MaskedTextBox();
            mtbCodeActivation13 = new MaskedTextBox();
            mtbCodeActivation14 = new MaskedTextBox();
            mtbCodeActivation15 = new MaskedTextBox();
            mtbCodeActivation16 = new MaskedTextBox();
            mtbCodeActivation8 = new MaskedTextBox();
            contextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // tbInitCod
            // 
            tbInitCod.Location = new Point(6, 30);
            tbInitCod.Name = "tbInitCod";
            tbInitCod.ReadOnly = true;
            tbInitCod.Size = new Size(221, 22);
            tbInitCod.TabIndex = 20;
            // 
            // lbInit
            // 
            lbInit.AutoSize = true;
            lbInit.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            lbInit.Location = new Point(7, 3);
            lbInit.Name = "lbInit";
            lbInit.Size = new Size(36, 18);
            lbInit.TabIndex = 3;
            lbInit.Text = "S/N";
            // 
            // lbActivity
            // 
            lbActivity.AutoSize = true;
            lbActivity.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            lbActivity.Location = new Point(3, 63);
            lbActivity.Name = "lbActivity";
            lbActivity.Size = new Size(125, 18);
            lbActivity.TabIndex = 4;
            lbActivity.Text = "Code activation";
            // 
            // button1
            // 
            button1.DialogResult = DialogResult.Cancel;
            button1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            button1.Location = new Point(200, 153);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 19;
            button1.Text = "Ок";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // linkLabel1
            // 
            linkLabel1.AutoSize = true;
            linkLabel1.Location = new Point(47, 117);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new Size(369, 17);
            linkLabel1.TabIndex = 18;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "For reception of the code to activations send S/N to email";
            linkLabel1.MouseClick += new MouseEventHandler(linkLabel1_MouseClick);
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
            // 
            // mtbCodeActivation1
            // 
            mtbCodeActivation1.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation1.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation1.Location = new Point(3, 90);
            mtbCodeActivation1.Mask = "AA";
            mtbCodeActivation1.Name = "mtbCodeActivation1";
            mtbCodeActivation1.PromptChar = ' ';
            mtbCodeActivation1.Size = new Size(24, 22);
            mtbCodeActivation1.TabIndex = 1;
            mtbCodeActivation1.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation1.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { toolStripMenuItem1 });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(222, 26);
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(221, 22);
            toolStripMenuItem1.Text = "Paste code activation";
            toolStripMenuItem1.Click += new EventHandler(toolStripMenuItem1_Click);
            // 
            // mtbCodeActivation2
            // 
            mtbCodeActivation2.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation2.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation2.Location = new Point(33, 90);
            mtbCodeActivation2.Mask = "AA";
            mtbCodeActivation2.Name = "mtbCodeActivation2";
            mtbCodeActivation2.PromptChar = ' ';
            mtbCodeActivation2.Size = new Size(24, 22);
            mtbCodeActivation2.TabIndex = 2;
            mtbCodeActivation2.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation2.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation3
            // 
            mtbCodeActivation3.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation3.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation3.Location = new Point(63, 90);
            mtbCodeActivation3.Mask = "AA";
            mtbCodeActivation3.Name = "mtbCodeActivation3";
            mtbCodeActivation3.PromptChar = ' ';
            mtbCodeActivation3.Size = new Size(24, 22);
            mtbCodeActivation3.TabIndex = 3;
            mtbCodeActivation3.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation3.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation4
            // 
            mtbCodeActivation4.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation4.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation4.Location = new Point(93, 90);
            mtbCodeActivation4.Mask = "AA";
            mtbCodeActivation4.Name = "mtbCodeActivation4";
            mtbCodeActivation4.PromptChar = ' ';
            mtbCodeActivation4.Size = new Size(24, 22);
            mtbCodeActivation4.TabIndex = 4;
            mtbCodeActivation4.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation4.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation5
            // 
            mtbCodeActivation5.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation5.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation5.Location = new Point(123, 90);
            mtbCodeActivation5.Mask = "AA";
            mtbCodeActivation5.Name = "mtbCodeActivation5";
            mtbCodeActivation5.PromptChar = ' ';
            mtbCodeActivation5.Size = new Size(24, 22);
            mtbCodeActivation5.TabIndex = 5;
            mtbCodeActivation5.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation5.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation6
            // 
            mtbCodeActivation6.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation6.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation6.Location = new Point(153, 90);
            mtbCodeActivation6.Mask = "AA";
            mtbCodeActivation6.Name = "mtbCodeActivation6";
            mtbCodeActivation6.PromptChar = ' ';
            mtbCodeActivation6.Size = new Size(24, 22);
            mtbCodeActivation6.TabIndex = 6;
            mtbCodeActivation6.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation6.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation7
            // 
            mtbCodeActivation7.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation7.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation7.Location = new Point(183, 90);
            mtbCodeActivation7.Mask = "AA";
            mtbCodeActivation7.Name = "mtbCodeActivation7";
            mtbCodeActivation7.PromptChar = ' ';
            mtbCodeActivation7.Size = new Size(24, 22);
            mtbCodeActivation7.TabIndex = 7;
            mtbCodeActivation7.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation7.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation9
            // 
            mtbCodeActivation9.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation9.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation9.Location = new Point(243, 90);
            mtbCodeActivation9.Mask = "AA";
            mtbCodeActivation9.Name = "mtbCodeActivation9";
            mtbCodeActivation9.PromptChar = ' ';
            mtbCodeActivation9.Size = new Size(24, 22);
            mtbCodeActivation9.TabIndex = 9;
            mtbCodeActivation9.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation9.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation10
            // 
            mtbCodeActivation10.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation10.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation10.Location = new Point(273, 90);
            mtbCodeActivation10.Mask = "AA";
            mtbCodeActivation10.Name = "mtbCodeActivation10";
            mtbCodeActivation10.PromptChar = ' ';
            mtbCodeActivation10.Size = new Size(24, 22);
            mtbCodeActivation10.TabIndex = 10;
            mtbCodeActivation10.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation10.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation11
            // 
            mtbCodeActivation11.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation11.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation11.Location = new Point(303, 90);
            mtbCodeActivation11.Mask = "AA";
            mtbCodeActivation11.Name = "mtbCodeActivation11";
            mtbCodeActivation11.PromptChar = ' ';
            mtbCodeActivation11.Size = new Size(24, 22);
            mtbCodeActivation11.TabIndex = 11;
            mtbCodeActivation11.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation11.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation12
            // 
            mtbCodeActivation12.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation12.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation12.Location = new Point(333, 90);
            mtbCodeActivation12.Mask = "AA";
            mtbCodeActivation12.Name = "mtbCodeActivation12";
            mtbCodeActivation12.PromptChar = ' ';
            mtbCodeActivation12.Size = new Size(24, 22);
            mtbCodeActivation12.TabIndex = 12;
            mtbCodeActivation12.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation12.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation13
            // 
            mtbCodeActivation13.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation13.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation13.Location = new Point(363, 90);
            mtbCodeActivation13.Mask = "AA";
            mtbCodeActivation13.Name = "mtbCodeActivation13";
            mtbCodeActivation13.PromptChar = ' ';
            mtbCodeActivation13.Size = new Size(24, 22);
            mtbCodeActivation13.TabIndex = 14;
            mtbCodeActivation13.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation13.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation14
            // 
            mtbCodeActivation14.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation14.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation14.Location = new Point(393, 90);
            mtbCodeActivation14.Mask = "AA";
            mtbCodeActivation14.Name = "mtbCodeActivation14";
            mtbCodeActivation14.PromptChar = ' ';
            mtbCodeActivation14.Size = new Size(24, 22);
            mtbCodeActivation14.TabIndex = 15;
            mtbCodeActivation14.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation14.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation15
            // 
            mtbCodeActivation15.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation15.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation15.Location = new Point(423, 90);
            mtbCodeActivation15.Mask = "AA";
            mtbCodeActivation15.Name = "mtbCodeActivation15";
            mtbCodeActivation15.PromptChar = ' ';
            mtbCodeActivation15.Size = new Size(24, 22);
            mtbCodeActivation15.TabIndex = 16;
            mtbCodeActivation15.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation15.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation16
            // 
            mtbCodeActivation16.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation16.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation16.Location = new Point(454, 90);
            mtbCodeActivation16.Mask = "AA";
            mtbCodeActivation16.Name = "mtbCodeActivation16";
            mtbCodeActivation16.PromptChar = ' ';
            mtbCodeActivation16.Size = new Size(24, 22);
            mtbCodeActivation16.TabIndex = 17;
            mtbCodeActivation16.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation16.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // mtbCodeActivation8
            // 
            mtbCodeActivation8.ContextMenuStrip = contextMenuStrip1;
            mtbCodeActivation8.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation8.Location = new Point(213, 90);
            mtbCodeActivation8.Mask = "AA";
            mtbCodeActivation8.Name = "mtbCodeActivation8";
            mtbCodeActivation8.PromptChar = ' ';
            mtbCodeActivation8.Size = new Size(24, 22);
            mtbCodeActivation8.TabIndex = 8;
            mtbCodeActivation8.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtbCodeActivation8.KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            // 
            // FormCod
            // 
            AcceptButton = button1;
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            ClientSize = new Size(483, 204);
            ContextMenuStrip = contextMenuStrip1;
            ControlBox = false;
            Controls.Add(mtbCodeActivation8);
            Controls.Add(mtbCodeActivation16);
            Controls.Add(mtbCodeActivation15);
            Controls.Add(mtbCodeActivation14);
            Controls.Add(mtbCodeActivation13);
            Controls.Add(mtbCodeActivation12);
            Controls.Add(mtbCodeActivation11);
            Controls.Add(mtbCodeActivation10);
            Controls.Add(mtbCodeActivation9);
            Controls.Add(mtbCodeActivation7);
            Controls.Add(mtbCodeActivation6);
            Controls.Add(mtbCodeActivation5);
            Controls.Add(mtbCodeActivation4);
            Controls.Add(mtbCodeActivation3);
            Controls.Add(mtbCodeActivation2);
            Controls.Add(mtbCodeActivation1);
            Controls.Add(linkLabel1);
            Controls.Add(button1);
            Controls.Add(lbActivity);
            Controls.Add(lbInit);
            Controls.Add(tbInitCod);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormCod";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Activation";
            Click += new EventHandler(FormCod_Click);
            KeyPress += new KeyPressEventHandler(FormCod_KeyPress);
            Load += new EventHandler(FormCod_Load);
            contextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

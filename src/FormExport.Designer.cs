namespace SqlTools
{
    partial class FormExport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExport));
            this.lbFrom = new System.Windows.Forms.Label();
            this.lbTo = new System.Windows.Forms.Label();
            this.cboxFromDsn = new System.Windows.Forms.ComboBox();
            this.cboxToDsn = new System.Windows.Forms.ComboBox();
            this.cboxTableFrom = new System.Windows.Forms.ComboBox();
            this.lbTable = new System.Windows.Forms.Label();
            this.lbToTable = new System.Windows.Forms.Label();
            this.cboxToTable = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbFromPwd = new System.Windows.Forms.TextBox();
            this.tbFromUser = new System.Windows.Forms.TextBox();
            this.btReadTableFrom = new System.Windows.Forms.Button();
            this.lbPwd = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.btScenario = new System.Windows.Forms.Button();
            this.cboxUseScenario = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbToPwd = new System.Windows.Forms.TextBox();
            this.tbToUser = new System.Windows.Forms.TextBox();
            this.btReadTableTo = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tbWhereForTable = new System.Windows.Forms.TextBox();
            this.lbWhereForTable = new System.Windows.Forms.Label();
            this.btExport = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btCearLog = new System.Windows.Forms.Button();
            this.lbLog = new System.Windows.Forms.Label();
            this.tbLog = new System.Windows.Forms.TextBox();
            this.tooltipExport = new System.Windows.Forms.ToolTip(this.components);
            this.btTest = new System.Windows.Forms.Button();
            this.cbNameInLimiter = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nudBS = new System.Windows.Forms.NumericUpDown();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBS)).BeginInit();
            this.SuspendLayout();
            // 
            // lbFrom
            // 
            this.lbFrom.AutoSize = true;
            this.lbFrom.Location = new System.Drawing.Point(14, 13);
            this.lbFrom.Name = "lbFrom";
            this.lbFrom.Size = new System.Drawing.Size(40, 17);
            this.lbFrom.TabIndex = 0;
            this.lbFrom.Text = "From";
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(19, 12);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(25, 17);
            this.lbTo.TabIndex = 1;
            this.lbTo.Text = "To";
            // 
            // cboxFromDsn
            // 
            this.cboxFromDsn.FormattingEnabled = true;
            this.cboxFromDsn.Location = new System.Drawing.Point(88, 9);
            this.cboxFromDsn.Name = "cboxFromDsn";
            this.cboxFromDsn.Size = new System.Drawing.Size(121, 24);
            this.cboxFromDsn.TabIndex = 2;
            this.cboxFromDsn.SelectedIndexChanged += new System.EventHandler(this.cboxFromDsn_SelectedIndexChanged);
            this.cboxFromDsn.SelectedValueChanged += new System.EventHandler(this.cboxFromDsn_SelectedValueChanged);
            this.cboxFromDsn.TabIndexChanged += new System.EventHandler(this.cboxFromDsn_TabIndexChanged);
            // 
            // cboxToDsn
            // 
            this.cboxToDsn.FormattingEnabled = true;
            this.cboxToDsn.Location = new System.Drawing.Point(101, 7);
            this.cboxToDsn.Name = "cboxToDsn";
            this.cboxToDsn.Size = new System.Drawing.Size(123, 24);
            this.cboxToDsn.TabIndex = 7;
            // 
            // cboxTableFrom
            // 
            this.cboxTableFrom.FormattingEnabled = true;
            this.cboxTableFrom.Location = new System.Drawing.Point(87, 106);
            this.cboxTableFrom.Name = "cboxTableFrom";
            this.cboxTableFrom.Size = new System.Drawing.Size(121, 24);
            this.cboxTableFrom.TabIndex = 5;
            // 
            // lbTable
            // 
            this.lbTable.AutoSize = true;
            this.lbTable.Location = new System.Drawing.Point(14, 109);
            this.lbTable.Name = "lbTable";
            this.lbTable.Size = new System.Drawing.Size(44, 17);
            this.lbTable.TabIndex = 5;
            this.lbTable.Text = "Table";
            // 
            // lbToTable
            // 
            this.lbToTable.AutoSize = true;
            this.lbToTable.Location = new System.Drawing.Point(16, 109);
            this.lbToTable.Name = "lbToTable";
            this.lbToTable.Size = new System.Drawing.Size(44, 17);
            this.lbToTable.TabIndex = 8;
            this.lbToTable.Text = "Table";
            // 
            // cboxToTable
            // 
            this.cboxToTable.FormattingEnabled = true;
            this.cboxToTable.Location = new System.Drawing.Point(101, 107);
            this.cboxToTable.Name = "cboxToTable";
            this.cboxToTable.Size = new System.Drawing.Size(123, 24);
            this.cboxToTable.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.tbFromPwd);
            this.panel1.Controls.Add(this.tbFromUser);
            this.panel1.Controls.Add(this.cboxFromDsn);
            this.panel1.Controls.Add(this.cboxTableFrom);
            this.panel1.Controls.Add(this.btReadTableFrom);
            this.panel1.Controls.Add(this.lbPwd);
            this.panel1.Controls.Add(this.lbUser);
            this.panel1.Controls.Add(this.lbFrom);
            this.panel1.Controls.Add(this.lbTable);
            this.panel1.Location = new System.Drawing.Point(4, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(230, 147);
            this.panel1.TabIndex = 12;
            // 
            // tbFromPwd
            // 
            this.tbFromPwd.Location = new System.Drawing.Point(87, 74);
            this.tbFromPwd.Name = "tbFromPwd";
            this.tbFromPwd.PasswordChar = '*';
            this.tbFromPwd.Size = new System.Drawing.Size(121, 22);
            this.tbFromPwd.TabIndex = 4;
            // 
            // tbFromUser
            // 
            this.tbFromUser.Location = new System.Drawing.Point(87, 43);
            this.tbFromUser.Name = "tbFromUser";
            this.tbFromUser.Size = new System.Drawing.Size(121, 22);
            this.tbFromUser.TabIndex = 3;
            // 
            // btReadTableFrom
            // 
            this.btReadTableFrom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btReadTableFrom.Image = ((System.Drawing.Image)(resources.GetObject("btReadTableFrom.Image")));
            this.btReadTableFrom.Location = new System.Drawing.Point(64, 108);
            this.btReadTableFrom.Name = "btReadTableFrom";
            this.btReadTableFrom.Size = new System.Drawing.Size(20, 20);
            this.btReadTableFrom.TabIndex = 6;
            this.tooltipExport.SetToolTip(this.btReadTableFrom, "Table read");
            this.btReadTableFrom.UseVisualStyleBackColor = true;
            this.btReadTableFrom.Click += new System.EventHandler(this.btReadTableFrom_Click);
            // 
            // lbPwd
            // 
            this.lbPwd.AutoSize = true;
            this.lbPwd.Location = new System.Drawing.Point(14, 75);
            this.lbPwd.Name = "lbPwd";
            this.lbPwd.Size = new System.Drawing.Size(69, 17);
            this.lbPwd.TabIndex = 9;
            this.lbPwd.Text = "Password";
            // 
            // lbUser
            // 
            this.lbUser.AutoSize = true;
            this.lbUser.Location = new System.Drawing.Point(16, 44);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(38, 17);
            this.lbUser.TabIndex = 8;
            this.lbUser.Text = "User";
            // 
            // btScenario
            // 
            this.btScenario.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btScenario.Enabled = false;
            this.btScenario.Image = ((System.Drawing.Image)(resources.GetObject("btScenario.Image")));
            this.btScenario.Location = new System.Drawing.Point(128, 166);
            this.btScenario.Name = "btScenario";
            this.btScenario.Size = new System.Drawing.Size(20, 20);
            this.btScenario.TabIndex = 15;
            this.tooltipExport.SetToolTip(this.btScenario, "Read scenario");
            this.btScenario.UseVisualStyleBackColor = true;
            this.btScenario.Click += new System.EventHandler(this.btScenario_Click);
            // 
            // cboxUseScenario
            // 
            this.cboxUseScenario.AutoSize = true;
            this.cboxUseScenario.Location = new System.Drawing.Point(12, 167);
            this.cboxUseScenario.Name = "cboxUseScenario";
            this.cboxUseScenario.Size = new System.Drawing.Size(110, 21);
            this.cboxUseScenario.TabIndex = 14;
            this.cboxUseScenario.Text = "Use scenario";
            this.cboxUseScenario.UseVisualStyleBackColor = true;
            this.cboxUseScenario.CheckStateChanged += new System.EventHandler(this.cboxUseScenario_CheckStateChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.tbToPwd);
            this.panel2.Controls.Add(this.tbToUser);
            this.panel2.Controls.Add(this.cboxToDsn);
            this.panel2.Controls.Add(this.cboxToTable);
            this.panel2.Controls.Add(this.btReadTableTo);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.lbTo);
            this.panel2.Controls.Add(this.lbToTable);
            this.panel2.Location = new System.Drawing.Point(240, 12);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(244, 147);
            this.panel2.TabIndex = 13;
            // 
            // tbToPwd
            // 
            this.tbToPwd.Location = new System.Drawing.Point(101, 74);
            this.tbToPwd.Name = "tbToPwd";
            this.tbToPwd.PasswordChar = '*';
            this.tbToPwd.Size = new System.Drawing.Size(121, 22);
            this.tbToPwd.TabIndex = 9;
            // 
            // tbToUser
            // 
            this.tbToUser.Location = new System.Drawing.Point(101, 42);
            this.tbToUser.Name = "tbToUser";
            this.tbToUser.Size = new System.Drawing.Size(121, 22);
            this.tbToUser.TabIndex = 8;
            // 
            // btReadTableTo
            // 
            this.btReadTableTo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btReadTableTo.Image = ((System.Drawing.Image)(resources.GetObject("btReadTableTo.Image")));
            this.btReadTableTo.Location = new System.Drawing.Point(75, 109);
            this.btReadTableTo.Name = "btReadTableTo";
            this.btReadTableTo.Size = new System.Drawing.Size(20, 20);
            this.btReadTableTo.TabIndex = 11;
            this.tooltipExport.SetToolTip(this.btReadTableTo, "Table read");
            this.btReadTableTo.UseVisualStyleBackColor = true;
            this.btReadTableTo.Click += new System.EventHandler(this.btReadTableTo_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 17);
            this.label1.TabIndex = 13;
            this.label1.Text = "Password";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 17);
            this.label2.TabIndex = 12;
            this.label2.Text = "User";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.tbWhereForTable);
            this.panel3.Controls.Add(this.lbWhereForTable);
            this.panel3.Location = new System.Drawing.Point(4, 194);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(480, 102);
            this.panel3.TabIndex = 14;
            // 
            // tbWhereForTable
            // 
            this.tbWhereForTable.Location = new System.Drawing.Point(6, 26);
            this.tbWhereForTable.Multiline = true;
            this.tbWhereForTable.Name = "tbWhereForTable";
            this.tbWhereForTable.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbWhereForTable.Size = new System.Drawing.Size(467, 69);
            this.tbWhereForTable.TabIndex = 12;
            // 
            // lbWhereForTable
            // 
            this.lbWhereForTable.AutoSize = true;
            this.lbWhereForTable.Location = new System.Drawing.Point(9, 4);
            this.lbWhereForTable.Name = "lbWhereForTable";
            this.lbWhereForTable.Size = new System.Drawing.Size(115, 17);
            this.lbWhereForTable.TabIndex = 1;
            this.lbWhereForTable.Text = "Where For Table";
            // 
            // btExport
            // 
            this.btExport.Location = new System.Drawing.Point(203, 431);
            this.btExport.Name = "btExport";
            this.btExport.Size = new System.Drawing.Size(75, 23);
            this.btExport.TabIndex = 14;
            this.btExport.Text = "Export";
            this.btExport.UseVisualStyleBackColor = true;
            this.btExport.Click += new System.EventHandler(this.btExport_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(330, 431);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 15;
            this.btCancel.Text = "Exit";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel4.Controls.Add(this.btCearLog);
            this.panel4.Controls.Add(this.lbLog);
            this.panel4.Controls.Add(this.tbLog);
            this.panel4.Location = new System.Drawing.Point(4, 302);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(480, 123);
            this.panel4.TabIndex = 17;
            // 
            // btCearLog
            // 
            this.btCearLog.Image = ((System.Drawing.Image)(resources.GetObject("btCearLog.Image")));
            this.btCearLog.Location = new System.Drawing.Point(47, 2);
            this.btCearLog.Name = "btCearLog";
            this.btCearLog.Size = new System.Drawing.Size(24, 19);
            this.btCearLog.TabIndex = 18;
            this.tooltipExport.SetToolTip(this.btCearLog, "Log Clear");
            this.btCearLog.UseVisualStyleBackColor = true;
            this.btCearLog.Click += new System.EventHandler(this.btCearLog_Click);
            // 
            // lbLog
            // 
            this.lbLog.AutoSize = true;
            this.lbLog.Location = new System.Drawing.Point(9, 4);
            this.lbLog.Name = "lbLog";
            this.lbLog.Size = new System.Drawing.Size(32, 17);
            this.lbLog.TabIndex = 13;
            this.lbLog.Text = "Log";
            // 
            // tbLog
            // 
            this.tbLog.BackColor = System.Drawing.Color.White;
            this.tbLog.Location = new System.Drawing.Point(6, 24);
            this.tbLog.MaxLength = 32767000;
            this.tbLog.Multiline = true;
            this.tbLog.Name = "tbLog";
            this.tbLog.ReadOnly = true;
            this.tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbLog.Size = new System.Drawing.Size(467, 91);
            this.tbLog.TabIndex = 13;
            // 
            // btTest
            // 
            this.btTest.Location = new System.Drawing.Point(86, 431);
            this.btTest.Name = "btTest";
            this.btTest.Size = new System.Drawing.Size(63, 23);
            this.btTest.TabIndex = 18;
            this.btTest.Text = "Test";
            this.tooltipExport.SetToolTip(this.btTest, "Only for one record with rollback");
            this.btTest.UseVisualStyleBackColor = true;
            this.btTest.Click += new System.EventHandler(this.btTest_Click);
            // 
            // cbNameInLimiter
            // 
            this.cbNameInLimiter.AutoSize = true;
            this.cbNameInLimiter.Location = new System.Drawing.Point(174, 168);
            this.cbNameInLimiter.Name = "cbNameInLimiter";
            this.cbNameInLimiter.Size = new System.Drawing.Size(125, 21);
            this.cbNameInLimiter.TabIndex = 16;
            this.cbNameInLimiter.Text = "Name In Limiter";
            this.cbNameInLimiter.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(305, 170);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 17);
            this.label3.TabIndex = 19;
            this.label3.Text = "Batch size";
            // 
            // nudBS
            // 
            this.nudBS.Location = new System.Drawing.Point(384, 166);
            this.nudBS.Name = "nudBS";
            this.nudBS.Size = new System.Drawing.Size(80, 22);
            this.nudBS.TabIndex = 20;
            this.nudBS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudBS.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // FormExport
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(487, 457);
            this.Controls.Add(this.nudBS);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btTest);
            this.Controls.Add(this.btScenario);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.cboxUseScenario);
            this.Controls.Add(this.cbNameInLimiter);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btExport);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormExport_FormClosing);
            this.Load += new System.EventHandler(this.FormExport_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbFrom;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.ComboBox cboxFromDsn;
        private System.Windows.Forms.ComboBox cboxToDsn;
        private System.Windows.Forms.ComboBox cboxTableFrom;
        private System.Windows.Forms.Label lbTable;
        private System.Windows.Forms.Label lbToTable;
        private System.Windows.Forms.ComboBox cboxToTable;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox tbWhereForTable;
        private System.Windows.Forms.Label lbWhereForTable;
        private System.Windows.Forms.Button btExport;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TextBox tbLog;
        private System.Windows.Forms.Label lbLog;
        private System.Windows.Forms.TextBox tbFromPwd;
        private System.Windows.Forms.TextBox tbFromUser;
        private System.Windows.Forms.Label lbPwd;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.TextBox tbToPwd;
        private System.Windows.Forms.TextBox tbToUser;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btReadTableFrom;
        private System.Windows.Forms.ToolTip tooltipExport;
        private System.Windows.Forms.Button btReadTableTo;
        private System.Windows.Forms.Button btCearLog;
        private System.Windows.Forms.CheckBox cboxUseScenario;
        private System.Windows.Forms.Button btScenario;
        private System.Windows.Forms.Button btTest;
        private System.Windows.Forms.CheckBox cbNameInLimiter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudBS;
    }
}

namespace LANNOTRA
{
    partial class frmPTO
    {
        private System.Windows.Forms.TabControl tab84;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbFAN;
        private System.Windows.Forms.ComboBox cboDir3;
        private System.Windows.Forms.ComboBox cboDir2;
        private System.Windows.Forms.ComboBox cboDir1;
        private System.Windows.Forms.Label lbLight;
        private System.Windows.Forms.ComboBox cboDir0;
        private System.Windows.Forms.ComboBox cboFAN3;
        private System.Windows.Forms.Button btnFAN3;
        private System.Windows.Forms.Label lbSpeed;
        private System.Windows.Forms.ComboBox cboFAN2;
        private System.Windows.Forms.Button btnFAN2;
        private System.Windows.Forms.Label lbDir;
        private System.Windows.Forms.ComboBox cboFAN1;
        private System.Windows.Forms.Button btnFAN1;
        private System.Windows.Forms.Label lbFanID;
        private System.Windows.Forms.ComboBox cboFAN0;
        private System.Windows.Forms.Button btnFAN0;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.CheckBox ckLogOption;
        private System.Windows.Forms.Button btnSaveEvent;
        private System.Windows.Forms.ListBox lstEvent;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cboRate3;
        private System.Windows.Forms.ComboBox cboRate2;
        private System.Windows.Forms.ComboBox cboRate1;
        private System.Windows.Forms.ComboBox cboRate0;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.ComboBox cboL3;
        private System.Windows.Forms.ComboBox cboL2;
        private System.Windows.Forms.ComboBox cboL1;
        private System.Windows.Forms.ComboBox cboL0;
        private ConfigCtrl ioConfig;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPTO));
            this.tab84 = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbFAN = new System.Windows.Forms.TabPage();
            this.cboL3 = new System.Windows.Forms.ComboBox();
            this.cboL2 = new System.Windows.Forms.ComboBox();
            this.cboL1 = new System.Windows.Forms.ComboBox();
            this.cboL0 = new System.Windows.Forms.ComboBox();
            this.cboRate3 = new System.Windows.Forms.ComboBox();
            this.cboRate2 = new System.Windows.Forms.ComboBox();
            this.cboRate1 = new System.Windows.Forms.ComboBox();
            this.cboRate0 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cboDir3 = new System.Windows.Forms.ComboBox();
            this.cboDir2 = new System.Windows.Forms.ComboBox();
            this.cboDir1 = new System.Windows.Forms.ComboBox();
            this.lbLight = new System.Windows.Forms.Label();
            this.cboDir0 = new System.Windows.Forms.ComboBox();
            this.cboFAN3 = new System.Windows.Forms.ComboBox();
            this.btnFAN3 = new System.Windows.Forms.Button();
            this.lbSpeed = new System.Windows.Forms.Label();
            this.cboFAN2 = new System.Windows.Forms.ComboBox();
            this.btnFAN2 = new System.Windows.Forms.Button();
            this.lbDir = new System.Windows.Forms.Label();
            this.cboFAN1 = new System.Windows.Forms.ComboBox();
            this.btnFAN1 = new System.Windows.Forms.Button();
            this.lbFanID = new System.Windows.Forms.Label();
            this.cboFAN0 = new System.Windows.Forms.ComboBox();
            this.btnFAN0 = new System.Windows.Forms.Button();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.ckLogOption = new System.Windows.Forms.CheckBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.tab84.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbFAN.SuspendLayout();
            this.tbEvent.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab84
            // 
            this.tab84.Controls.Add(this.tbConfiguration);
            this.tab84.Controls.Add(this.tbFAN);
            this.tab84.Controls.Add(this.tbEvent);
            this.tab84.Controls.Add(this.tbAbout);
            this.tab84.Location = new System.Drawing.Point(3, 3);
            this.tab84.Name = "tab84";
            this.tab84.SelectedIndex = 0;
            this.tab84.Size = new System.Drawing.Size(617, 329);
            this.tab84.TabIndex = 1;
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(609, 300);
            this.tbConfiguration.Text = "Configuration";
            // 
            // btnSetting
            // 
            this.btnSetting.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnSetting.Location = new System.Drawing.Point(343, 243);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(221, 30);
            this.btnSetting.TabIndex = 61;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbFAN
            // 
            this.tbFAN.Controls.Add(this.cboL3);
            this.tbFAN.Controls.Add(this.cboL2);
            this.tbFAN.Controls.Add(this.cboL1);
            this.tbFAN.Controls.Add(this.cboL0);
            this.tbFAN.Controls.Add(this.cboRate3);
            this.tbFAN.Controls.Add(this.cboRate2);
            this.tbFAN.Controls.Add(this.cboRate1);
            this.tbFAN.Controls.Add(this.cboRate0);
            this.tbFAN.Controls.Add(this.label1);
            this.tbFAN.Controls.Add(this.label2);
            this.tbFAN.Controls.Add(this.label3);
            this.tbFAN.Controls.Add(this.label4);
            this.tbFAN.Controls.Add(this.cboDir3);
            this.tbFAN.Controls.Add(this.cboDir2);
            this.tbFAN.Controls.Add(this.cboDir1);
            this.tbFAN.Controls.Add(this.lbLight);
            this.tbFAN.Controls.Add(this.cboDir0);
            this.tbFAN.Controls.Add(this.cboFAN3);
            this.tbFAN.Controls.Add(this.btnFAN3);
            this.tbFAN.Controls.Add(this.lbSpeed);
            this.tbFAN.Controls.Add(this.cboFAN2);
            this.tbFAN.Controls.Add(this.btnFAN2);
            this.tbFAN.Controls.Add(this.lbDir);
            this.tbFAN.Controls.Add(this.cboFAN1);
            this.tbFAN.Controls.Add(this.btnFAN1);
            this.tbFAN.Controls.Add(this.lbFanID);
            this.tbFAN.Controls.Add(this.cboFAN0);
            this.tbFAN.Controls.Add(this.btnFAN0);
            this.tbFAN.Location = new System.Drawing.Point(4, 25);
            this.tbFAN.Name = "tbFAN";
            this.tbFAN.Size = new System.Drawing.Size(609, 300);
            this.tbFAN.Text = "FAN Controller";
            // 
            // cboL3
            // 
            this.cboL3.Items.AddRange(new object[] {
            "OFF",
            "ON"});
            this.cboL3.Location = new System.Drawing.Point(391, 121);
            this.cboL3.Name = "cboL3";
            this.cboL3.Size = new System.Drawing.Size(76, 23);
            this.cboL3.TabIndex = 165;
            this.cboL3.Tag = "3";
            // 
            // cboL2
            // 
            this.cboL2.Items.AddRange(new object[] {
            "OFF",
            "ON"});
            this.cboL2.Location = new System.Drawing.Point(391, 91);
            this.cboL2.Name = "cboL2";
            this.cboL2.Size = new System.Drawing.Size(76, 23);
            this.cboL2.TabIndex = 164;
            this.cboL2.Tag = "2";
            // 
            // cboL1
            // 
            this.cboL1.Items.AddRange(new object[] {
            "OFF",
            "ON"});
            this.cboL1.Location = new System.Drawing.Point(391, 61);
            this.cboL1.Name = "cboL1";
            this.cboL1.Size = new System.Drawing.Size(76, 23);
            this.cboL1.TabIndex = 163;
            this.cboL1.Tag = "1";
            // 
            // cboL0
            // 
            this.cboL0.Items.AddRange(new object[] {
            "OFF",
            "ON"});
            this.cboL0.Location = new System.Drawing.Point(391, 31);
            this.cboL0.Name = "cboL0";
            this.cboL0.Size = new System.Drawing.Size(76, 23);
            this.cboL0.TabIndex = 162;
            this.cboL0.Tag = "0";
            // 
            // cboRate3
            // 
            this.cboRate3.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7"});
            this.cboRate3.Location = new System.Drawing.Point(294, 121);
            this.cboRate3.Name = "cboRate3";
            this.cboRate3.Size = new System.Drawing.Size(76, 23);
            this.cboRate3.TabIndex = 153;
            this.cboRate3.Tag = "3";
            // 
            // cboRate2
            // 
            this.cboRate2.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7"});
            this.cboRate2.Location = new System.Drawing.Point(294, 91);
            this.cboRate2.Name = "cboRate2";
            this.cboRate2.Size = new System.Drawing.Size(76, 23);
            this.cboRate2.TabIndex = 152;
            this.cboRate2.Tag = "2";
            // 
            // cboRate1
            // 
            this.cboRate1.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7"});
            this.cboRate1.Location = new System.Drawing.Point(294, 61);
            this.cboRate1.Name = "cboRate1";
            this.cboRate1.Size = new System.Drawing.Size(76, 23);
            this.cboRate1.TabIndex = 151;
            this.cboRate1.Tag = "1";
            // 
            // cboRate0
            // 
            this.cboRate0.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7"});
            this.cboRate0.Location = new System.Drawing.Point(294, 31);
            this.cboRate0.Name = "cboRate0";
            this.cboRate0.Size = new System.Drawing.Size(76, 23);
            this.cboRate0.TabIndex = 150;
            this.cboRate0.Tag = "0";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 20);
            this.label1.Text = "CH:3";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(11, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 20);
            this.label2.Text = "CH:2";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 20);
            this.label3.Text = "CH:1";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(11, 30);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 20);
            this.label4.Text = "CH:0";
            // 
            // cboDir3
            // 
            this.cboDir3.Items.AddRange(new object[] {
            "Forward",
            "Backward"});
            this.cboDir3.Location = new System.Drawing.Point(197, 120);
            this.cboDir3.Name = "cboDir3";
            this.cboDir3.Size = new System.Drawing.Size(91, 23);
            this.cboDir3.TabIndex = 111;
            this.cboDir3.Tag = "3";
            // 
            // cboDir2
            // 
            this.cboDir2.Items.AddRange(new object[] {
            "Forward",
            "Backward"});
            this.cboDir2.Location = new System.Drawing.Point(197, 90);
            this.cboDir2.Name = "cboDir2";
            this.cboDir2.Size = new System.Drawing.Size(91, 23);
            this.cboDir2.TabIndex = 110;
            this.cboDir2.Tag = "2";
            // 
            // cboDir1
            // 
            this.cboDir1.Items.AddRange(new object[] {
            "Forward",
            "Backward"});
            this.cboDir1.Location = new System.Drawing.Point(197, 60);
            this.cboDir1.Name = "cboDir1";
            this.cboDir1.Size = new System.Drawing.Size(91, 23);
            this.cboDir1.TabIndex = 109;
            this.cboDir1.Tag = "1";
            // 
            // lbLight
            // 
            this.lbLight.Location = new System.Drawing.Point(397, 8);
            this.lbLight.Name = "lbLight";
            this.lbLight.Size = new System.Drawing.Size(70, 16);
            this.lbLight.Text = "Light";
            // 
            // cboDir0
            // 
            this.cboDir0.Items.AddRange(new object[] {
            "Forward",
            "Backward"});
            this.cboDir0.Location = new System.Drawing.Point(197, 30);
            this.cboDir0.Name = "cboDir0";
            this.cboDir0.Size = new System.Drawing.Size(91, 23);
            this.cboDir0.TabIndex = 107;
            this.cboDir0.Tag = "0";
            // 
            // cboFAN3
            // 
            this.cboFAN3.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
            this.cboFAN3.Location = new System.Drawing.Point(73, 120);
            this.cboFAN3.Name = "cboFAN3";
            this.cboFAN3.Size = new System.Drawing.Size(120, 23);
            this.cboFAN3.TabIndex = 31;
            this.cboFAN3.Tag = "3";
            // 
            // btnFAN3
            // 
            this.btnFAN3.Location = new System.Drawing.Point(505, 120);
            this.btnFAN3.Name = "btnFAN3";
            this.btnFAN3.Size = new System.Drawing.Size(50, 23);
            this.btnFAN3.TabIndex = 30;
            this.btnFAN3.Tag = "3";
            this.btnFAN3.Text = "Set";
            this.btnFAN3.Click += new System.EventHandler(this.SetFAN);
            // 
            // lbSpeed
            // 
            this.lbSpeed.Location = new System.Drawing.Point(306, 9);
            this.lbSpeed.Name = "lbSpeed";
            this.lbSpeed.Size = new System.Drawing.Size(64, 19);
            this.lbSpeed.Text = "Speed";
            // 
            // cboFAN2
            // 
            this.cboFAN2.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
            this.cboFAN2.Location = new System.Drawing.Point(73, 90);
            this.cboFAN2.Name = "cboFAN2";
            this.cboFAN2.Size = new System.Drawing.Size(120, 23);
            this.cboFAN2.TabIndex = 23;
            this.cboFAN2.Tag = "2";
            // 
            // btnFAN2
            // 
            this.btnFAN2.Location = new System.Drawing.Point(505, 90);
            this.btnFAN2.Name = "btnFAN2";
            this.btnFAN2.Size = new System.Drawing.Size(50, 23);
            this.btnFAN2.TabIndex = 22;
            this.btnFAN2.Tag = "2";
            this.btnFAN2.Text = "Set";
            this.btnFAN2.Click += new System.EventHandler(this.SetFAN);
            // 
            // lbDir
            // 
            this.lbDir.Location = new System.Drawing.Point(197, 9);
            this.lbDir.Name = "lbDir";
            this.lbDir.Size = new System.Drawing.Size(62, 18);
            this.lbDir.Text = "Direction";
            // 
            // cboFAN1
            // 
            this.cboFAN1.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
            this.cboFAN1.Location = new System.Drawing.Point(73, 60);
            this.cboFAN1.Name = "cboFAN1";
            this.cboFAN1.Size = new System.Drawing.Size(120, 23);
            this.cboFAN1.TabIndex = 15;
            this.cboFAN1.Tag = "1";
            // 
            // btnFAN1
            // 
            this.btnFAN1.Location = new System.Drawing.Point(505, 60);
            this.btnFAN1.Name = "btnFAN1";
            this.btnFAN1.Size = new System.Drawing.Size(50, 23);
            this.btnFAN1.TabIndex = 14;
            this.btnFAN1.Tag = "1";
            this.btnFAN1.Text = "Set";
            this.btnFAN1.Click += new System.EventHandler(this.SetFAN);
            // 
            // lbFanID
            // 
            this.lbFanID.Location = new System.Drawing.Point(85, 9);
            this.lbFanID.Name = "lbFanID";
            this.lbFanID.Size = new System.Drawing.Size(95, 13);
            this.lbFanID.Text = "Fan ID";
            // 
            // cboFAN0
            // 
            this.cboFAN0.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
            this.cboFAN0.Location = new System.Drawing.Point(73, 30);
            this.cboFAN0.Name = "cboFAN0";
            this.cboFAN0.Size = new System.Drawing.Size(120, 23);
            this.cboFAN0.TabIndex = 8;
            this.cboFAN0.Tag = "0";
            // 
            // btnFAN0
            // 
            this.btnFAN0.Location = new System.Drawing.Point(505, 30);
            this.btnFAN0.Name = "btnFAN0";
            this.btnFAN0.Size = new System.Drawing.Size(50, 23);
            this.btnFAN0.TabIndex = 7;
            this.btnFAN0.Tag = "0";
            this.btnFAN0.Text = "Set";
            this.btnFAN0.Click += new System.EventHandler(this.SetFAN);
            // 
            // tbEvent
            // 
            this.tbEvent.Controls.Add(this.ckLogOption);
            this.tbEvent.Controls.Add(this.btnSaveEvent);
            this.tbEvent.Controls.Add(this.lstEvent);
            this.tbEvent.Controls.Add(this.btnClear);
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(609, 300);
            this.tbEvent.Text = "Event Log";
            // 
            // ckLogOption
            // 
            this.ckLogOption.Location = new System.Drawing.Point(420, 275);
            this.ckLogOption.Name = "ckLogOption";
            this.ckLogOption.Size = new System.Drawing.Size(147, 15);
            this.ckLogOption.TabIndex = 126;
            this.ckLogOption.Text = "Log All Commands";
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Location = new System.Drawing.Point(3, 267);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(177, 23);
            this.btnSaveEvent.TabIndex = 125;
            this.btnSaveEvent.Text = "Save to path\\log_report\\";
            // 
            // lstEvent
            // 
            this.lstEvent.Location = new System.Drawing.Point(3, 3);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(603, 258);
            this.lstEvent.TabIndex = 124;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(252, 267);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(102, 23);
            this.btnClear.TabIndex = 123;
            this.btnClear.Text = "Clear";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(609, 300);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(0, 0);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(597, 290);
            this.lstAbout.TabIndex = 1;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 366);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(625, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(3, 338);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(126, 24);
            this.btnExit.TabIndex = 131;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // frmPTO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(625, 390);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tab84);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPTO";
            this.Text = "frmPTO";
            this.Deactivate += new System.EventHandler(this.frmPTO_Deactivate);
            this.Load += new System.EventHandler(this.frmPTO_Load);
            this.Activated += new System.EventHandler(this.frmPTO_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmPTO_Closing);
            this.tab84.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbFAN.ResumeLayout(false);
            this.tbEvent.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

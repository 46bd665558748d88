/*
 * A Windows Forms panel that shows a module's digital outputs and their alarm state, and lets the
 * user switch outputs, clear alarm latches and store power-on and safe output values. The
 * constructor sizes the per-channel arrays from the module's channel counts reached through gIO,
 * then InitDO builds the checkboxes, alarm labels and clear buttons and lays them out in one of
 * three arrangements chosen by the module ID. The caller then calls UpdateAlarmDO with per-channel
 * alarm modes; it reads either live output and alarm status or the stored power-on and safe
 * values, depending on which radio button is selected. doBit is the shared working copy of output
 * states: reads refresh it, checkbox clicks change it, and the two Set buttons copy it into
 * powerOnBit or safeBit before writing both values to the module.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class DOAlarmCtrl : UserControl
    {
        private IContainer components = null;                     // Required designer variable.
        private RadioButton rdo_SA;
        private RadioButton rdo_PO;
        private RadioButton rdo_DO;
        private Button btnSafeValue;
        private Button btnPowerOn;
        private Label lbDOStatus;
        private Label lbAlarmStatus;
        /// <summary>
        /// Filled in the constructor from the executing assembly's name and version; protoVer is
        /// not assigned anywhere in this class.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;
        /// <summary>
        /// Set once from the constructor; when true, ClearAlarmLatch sends nothing and
        /// GetAlarmDIOStatus rebuilds the display from doBit instead of querying the module.
        /// </summary>
        private bool OffLineFlag = false;
        /// <summary>
        /// Source of the module ID and channel counts through the ID, DOCh, DICh and AICh
        /// properties, and passed to every AIProtocol call.
        /// </summary>
        CIO gIO;
        /// <summary>
        /// One checkbox per output channel, each with its channel index as Tag, so click handlers
        /// can find the channel.
        /// </summary>
        CheckBox[] btnDO;
        /// <summary>
        /// High and low alarm indicators, one per alarm channel, coloured red, white or gray by the
        /// status reads.
        /// </summary>
        Label[] ckHiAlarmDO;
        Label[] ckLoAlarmDO;
        /// <summary>
        /// One byte per output channel holding 0 or 1; entry i corresponds to bit i of the packed
        /// output value.
        /// </summary>
        byte[] doBit;
        /// <summary>
        /// Packed into one value by SetPowerOnSafeValue with bit i taken from entry i, and refilled
        /// from the module by GetPowerOnSafeConfig.
        /// </summary>
        public byte[] powerOnBit;
        public byte[] safeBit;
        /// <summary>
        /// Last power-on and safe values read or written successfully; they change only when the
        /// protocol call returns 0.
        /// </summary>
        ushort powerONValue = 0;
        ushort safeValue = 0;
        /// <summary>
        /// Filled through a ref argument by the status read; greater than 0 means alarms are
        /// active, and 2 is the only value that enables the clear-latch buttons.
        /// </summary>
        public short alarmMode = 0;
        short alarmDOCnt = 0;
        /// <summary>
        /// With a 7016 module that has one alarm channel this holds a single button; otherwise the
        /// high-alarm clear of channel i is at index i and the low-alarm clear at i + alarmDOCnt.
        /// </summary>
        Button[] btnClearLatch;
        /// <summary>
        /// Replaced by the array passed to UpdateAlarmDO; the array allocated in the constructor is
        /// only used until that first call.
        /// </summary>
        short[] chAlarmMode;

        /// <summary>
        /// The order matters: gIO must be assigned before the arrays are sized, because DOCh reads
        /// gIO.module, and InitDO must run last because it fills those arrays.
        /// </summary>
        public DOAlarmCtrl(CIO io, bool ifOffline, short alarmDOCh)
        {
            System.Reflection.Assembly assemblyInfo = System.Reflection.Assembly.GetExecutingAssembly();
            // The local assemName hides the field of the same name, which is why the next two
            // lines qualify the fields with this.
            System.Reflection.AssemblyName assemName = assemblyInfo.GetName();
            this.assemName = assemName.Name;
            this.assemVer = assemName.Version.ToString();
            // Must run before InitDO, which positions the new controls relative to lbDOStatus,
            // lbAlarmStatus and the buttons created here.
            InitializeComponent();
            gIO = io;
            OffLineFlag = ifOffline;
            alarmDOCnt = alarmDOCh;
            btnDO = new CheckBox[DOCh];
            ckHiAlarmDO = new Label[alarmDOCh];
            ckLoAlarmDO = new Label[alarmDOCh];
            doBit = new byte[DOCh];
            powerOnBit = new byte[DOCh];
            safeBit = new byte[DOCh];
            chAlarmMode = new short[alarmDOCh];
            InitDO();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rdo_SA = new System.Windows.Forms.RadioButton();
            this.rdo_PO = new System.Windows.Forms.RadioButton();
            this.rdo_DO = new System.Windows.Forms.RadioButton();
            this.btnSafeValue = new System.Windows.Forms.Button();
            this.btnPowerOn = new System.Windows.Forms.Button();
            this.lbDOStatus = new System.Windows.Forms.Label();
            this.lbAlarmStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rdo_SA
            // 
            this.rdo_SA.Location = new System.Drawing.Point(359, 50);
            this.rdo_SA.Name = "rdo_SA";
            this.rdo_SA.Size = new System.Drawing.Size(165, 23);
            this.rdo_SA.TabIndex = 74;
            this.rdo_SA.Text = "Read Safe Value";
            // 
            // rdo_PO
            // 
            this.rdo_PO.Location = new System.Drawing.Point(361, 32);
            this.rdo_PO.Name = "rdo_PO";
            this.rdo_PO.Size = new System.Drawing.Size(165, 19);
            this.rdo_PO.TabIndex = 73;
            this.rdo_PO.Text = "Read Power ON Value";
            // 
            // rdo_DO
            // 
            this.rdo_DO.Checked = true;
            this.rdo_DO.Location = new System.Drawing.Point(361, 11);
            this.rdo_DO.Name = "rdo_DO";
            this.rdo_DO.Size = new System.Drawing.Size(84, 20);
            this.rdo_DO.TabIndex = 72;
            this.rdo_DO.Text = "Read DO";
            // 
            // btnSafeValue
            // 
            this.btnSafeValue.Location = new System.Drawing.Point(244, 47);
            this.btnSafeValue.Name = "btnSafeValue";
            this.btnSafeValue.Size = new System.Drawing.Size(102, 26);
            this.btnSafeValue.TabIndex = 71;
            this.btnSafeValue.Text = "Set Safe Value";
            this.btnSafeValue.Click += new System.EventHandler(this.btnSetSafeValue_Click);
            // 
            // btnPowerOn
            // 
            this.btnPowerOn.Location = new System.Drawing.Point(244, 11);
            this.btnPowerOn.Name = "btnPowerOn";
            this.btnPowerOn.Size = new System.Drawing.Size(103, 26);
            this.btnPowerOn.TabIndex = 70;
            this.btnPowerOn.Text = "Set Power On";
            this.btnPowerOn.Click += new System.EventHandler(this.btnSetPowerOn_Click);
            // 
            // lbDOStatus
            // 
            this.lbDOStatus.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbDOStatus.Location = new System.Drawing.Point(15, 11);
            this.lbDOStatus.Name = "lbDOStatus";
            this.lbDOStatus.Size = new System.Drawing.Size(93, 23);
            this.lbDOStatus.Text = "DO Status";
            // 
            // lbAlarmStatus
            // 
            this.lbAlarmStatus.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbAlarmStatus.Location = new System.Drawing.Point(15, 63);
            this.lbAlarmStatus.Name = "lbAlarmStatus";
            this.lbAlarmStatus.Size = new System.Drawing.Size(119, 23);
            this.lbAlarmStatus.Text = "Alarm Status";
            // 
            // DOAlarmCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lbAlarmStatus);
            this.Controls.Add(this.lbDOStatus);
            this.Controls.Add(this.rdo_SA);
            this.Controls.Add(this.rdo_PO);
            this.Controls.Add(this.rdo_DO);
            this.Controls.Add(this.btnSafeValue);
            this.Controls.Add(this.btnPowerOn);
            this.Name = "DOAlarmCtrl";
            this.Size = new System.Drawing.Size(539, 212);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Creates the per-channel controls and places them next to the designer controls. With a
        /// 7016 module and one alarm channel the outputs form one vertical column with a single
        /// High/Low/Clear group beside it. Otherwise outputs sit in rows of eight, and each alarm
        /// channel gets its own column of labels and clear buttons. Any exception stops the layout
        /// part-way through and is reported through EventCenter.Raise, so some controls may be
        /// missing afterwards.
        /// </summary>
        private void InitDO()
        {
            bool ifSuccess = true;

            int i = 0;
            try
            {
                // Pixel sizes for the generated controls; the horizontal step between columns is
                // btnWidth + btnIntervalX, which is 60.
                int xStart = 20;      //DO Status Button Start X Location
                int btnWidth = 45;
                int btnIntervalX = 15;
                int btnHeight = 18;
                int setBtnHeight = 28;
                // IndexOf matches a substring, so any ID containing "7016" qualifies; both this
                // test and the one below must agree, or the layout and the size of btnClearLatch
                // would not match.
                if ((alarmDOCnt == 1) && (ID.IndexOf("7016") >= 0))
                {
                    // A single clear button serves this layout; ClearCHAlarmLatchHandler decides
                    // from AICh what it clears.
                    btnClearLatch = new Button[1];
                    for (i = 0; i < DOCh; i++)
                    {
                        btnDO[i] = new CheckBox();
                        btnDO[i].Width = btnWidth;
                        btnDO[i].Height = btnHeight;
                        btnDO[i].Name = "DO:" + i.ToString();
                        btnDO[i].Text = i.ToString();
                        btnDO[i].Tag = i;
                        btnDO[i].ForeColor = Color.Black;
                        // One checkbox per row, 25 pixels apart, starting one row below the DO
                        // Status label: channel 0 at Top+25 and channel 2 at Top+75.
                        btnDO[i].Location = new Point(lbDOStatus.Left + 10, lbDOStatus.Top + 25 * (1 + i));
                        btnDO[i].Click += new EventHandler(DOButtonHandler);
                        Controls.Add(btnDO[i]);
                    }
                }
                else
                {
                    // Room for two clear buttons per alarm channel; the alarm loop writes indexes
                    // up to 2*alarmDOCnt-1, so this assumes alarmDOCnt does not exceed DOCh.
                    btnClearLatch = new Button[DOCh * 2];
                    for (i = 0; i < DOCh; i++)
                    {
                        btnDO[i] = new CheckBox();
                        btnDO[i].Width = btnWidth;
                        btnDO[i].Height = btnHeight;
                        btnDO[i].Name = "DO" + i.ToString();
                        btnDO[i].Text = i.ToString();
                        btnDO[i].Tag = i;
                        btnDO[i].ForeColor = Color.Black;
                        // Each row holds up to 8 checkboxes 60 pixels apart (45 wide plus 15 gap),
                        // rows 25 pixels apart; channel 9 lands at x = 20 + 1*60 = 80 on the second row.
                        btnDO[i].Location = new Point(xStart + (i % 8) * (btnDO[i].Width + btnIntervalX), lbDOStatus.Top + 25 * (1 + i / 8));
                        btnDO[i].Click += new EventHandler(DOButtonHandler);
                        Controls.Add(btnDO[i]);
                    }
                }
                if ((alarmDOCnt == 1) && (ID.IndexOf("7016") >= 0))
                {
                    i = 0;
                    // In the single-column layout the alarm block moves to the right of the DO
                    // Status label, level with it.
                    lbAlarmStatus.Location = new Point(lbDOStatus.Left + lbDOStatus.Width + 5, lbDOStatus.Top);
                    ckHiAlarmDO[i] = new Label();
                    ckHiAlarmDO[i].Width = 30;
                    ckHiAlarmDO[i].Height = btnHeight;
                    ckHiAlarmDO[i].Name = "HiDO" + i.ToString();
                    ckHiAlarmDO[i].Text = "High";
                    ckHiAlarmDO[i].Tag = i;
                    ckHiAlarmDO[i].ForeColor = Color.Black;
                    // The High label sits 25 pixels below the alarm heading and the Low label 50
                    // pixels below it, mirroring the checkbox row spacing.
                    ckHiAlarmDO[i].Location = new Point(lbAlarmStatus.Left, lbAlarmStatus.Top + 25);
                    Controls.Add(ckHiAlarmDO[i]);
                    ckLoAlarmDO[i] = new Label();
                    ckLoAlarmDO[i].Width = 30;
                    ckLoAlarmDO[i].Height = btnHeight;
                    ckLoAlarmDO[i].Name = "LoDO" + i.ToString();
                    ckLoAlarmDO[i].Text = "Low";
                    ckLoAlarmDO[i].Tag = i;
                    ckLoAlarmDO[i].ForeColor = Color.Black;
                    ckLoAlarmDO[i].Location = new Point(lbAlarmStatus.Left, lbAlarmStatus.Top + 50);
                    Controls.Add(ckLoAlarmDO[i]);
                    btnClearLatch[0] = new Button();
                    btnClearLatch[0].Width = btnWidth + 30;
                    btnClearLatch[0].Height = btnHeight * 2;
                    btnClearLatch[0].Name = "CLath" + i.ToString();
                    btnClearLatch[0].Text = "Clear Latch";
                    btnClearLatch[0].Tag = 0;
                    // The one Clear Latch button is twice the row height and sits 5 pixels to the
                    // right of the Low label, spanning both indicator rows.
                    btnClearLatch[0].Location = new Point(ckLoAlarmDO[i].Left + ckLoAlarmDO[i].Width + 5, lbAlarmStatus.Top + 30);
                    btnClearLatch[0].Click += new EventHandler(ClearCHAlarmLatchHandler);
                    Controls.Add(btnClearLatch[0]);

                    // Buttons and radio buttons are chained rightwards from the alarm block, and
                    // the control is resized so that the lowest radio button and the rightmost one
                    // fit exactly.
                    btnPowerOn.Location = new Point(lbAlarmStatus.Left + lbAlarmStatus.Width + 35, lbAlarmStatus.Top);
                    btnSafeValue.Location = new Point(btnPowerOn.Left, btnPowerOn.Top + 40);

                    rdo_DO.Location = new Point(btnPowerOn.Left + btnPowerOn.Width + 5, btnPowerOn.Top);
                    rdo_PO.Location = new Point(rdo_DO.Left, btnPowerOn.Top + 25);
                    rdo_SA.Location = new Point(rdo_DO.Left, btnPowerOn.Top + 50);
                    Height = rdo_SA.Top + rdo_SA.Height + 5;
                    Width = rdo_PO.Left + rdo_PO.Width;
                }
                else
                {
                    // "002", "003" and "XV" are substring tests, while "tAD4P2C2" and "7026" must
                    // match exactly. These modules place the Set buttons and radio buttons below
                    // the checkbox rows instead of at their designer positions.
                    if ((ID.IndexOf("002") >= 0) || (ID.IndexOf("003") >= 0) || (ID == "tAD4P2C2") || (ID.IndexOf("XV") >= 0) || (ID == "7026"))  //M7002, M7002-D
                    {
                        // The last checkbox is on the lowest row because rows grow with the
                        // channel index, so the Power On button lands 40 pixels below the output
                        // rows.
                        btnPowerOn.Location = new Point(btnDO[0].Left + 10, btnDO[DOCh - 1].Top + 40);
                        if (ID.IndexOf("XV") >= 0)
                        {
                            // XV modules show no safe-value controls and no alarm block; only
                            // Power On and the Read DO and Read Power ON radios remain.
                            btnSafeValue.Visible = false;
                        }
                        else
                        {
                            btnSafeValue.Location = new Point(btnDO[0].Left + 10, btnPowerOn.Top + 40);
                        }
                        rdo_DO.Location = new Point(btnPowerOn.Left + btnPowerOn.Width + 5, btnPowerOn.Top);
                        rdo_PO.Location = new Point(rdo_DO.Left, btnPowerOn.Top + 25);
                        if (ID.IndexOf("XV") >= 0)
                        {
                            rdo_SA.Visible = false;
                        }
                        rdo_SA.Location = new Point(rdo_DO.Left, btnPowerOn.Top + 50);
                        if (ID.IndexOf("XV") >= 0)
                        {
                            lbAlarmStatus.Visible = false;
                        }
                        else
                        {
                            // For these modules the alarm columns start to the right of the radio
                            // buttons; all other modules keep the designer position of
                            // lbAlarmStatus as the start.
                            xStart = rdo_PO.Left + rdo_PO.Width;
                            lbAlarmStatus.Location = new Point(xStart, lbDOStatus.Top);
                        }
                    }
                    else
                        xStart = lbAlarmStatus.Left;
                    // No alarm labels or clear buttons are built for XV modules, so later code
                    // must not touch those arrays for them.
                    if (ID.IndexOf("XV") >= 0)
                    {
                    }
                    else
                    {
                        // Each alarm channel gets a vertical stack: H label 30 pixels below the
                        // alarm heading, its Clear 20 below that, the L label 45 below the Clear,
                        // and a second Clear 20 below the L label. With the heading at top 11 the
                        // stack sits at 41, 61, 106 and 126.
                        for (i = 0; i < alarmDOCnt; i++)
                        {
                            ckHiAlarmDO[i] = new Label();
                            ckHiAlarmDO[i].Width = btnWidth;
                            ckHiAlarmDO[i].Height = btnHeight;
                            ckHiAlarmDO[i].Name = "HiDO" + i.ToString();
                            ckHiAlarmDO[i].Text = "H:" + i.ToString();
                            ckHiAlarmDO[i].Tag = i;
                            ckHiAlarmDO[i].ForeColor = Color.Black;
                            // Columns use the same 60-pixel step as the checkboxes, so each alarm
                            // column lines up with the output of the same index.
                            ckHiAlarmDO[i].Location = new Point(xStart + (i % 8) * (btnDO[i].Width + btnIntervalX), lbAlarmStatus.Top + 30);
                            Controls.Add(ckHiAlarmDO[i]);
                            btnClearLatch[i] = new Button();
                            btnClearLatch[i].Width = btnWidth;
                            btnClearLatch[i].Height = btnHeight;
                            btnClearLatch[i].Name = "CLath" + i.ToString();
                            btnClearLatch[i].Text = "Clear";
                            btnClearLatch[i].Tag = i;
                            btnClearLatch[i].ForeColor = Color.Black;
                            btnClearLatch[i].Location = new Point(xStart + (i % 8) * (btnDO[0].Width + btnIntervalX), ckHiAlarmDO[i].Top + 20);
                            btnClearLatch[i].Click += new EventHandler(ClearCHAlarmLatchHandler);
                            Controls.Add(btnClearLatch[i]);
                            ckLoAlarmDO[i] = new Label();
                            ckLoAlarmDO[i].Width = btnWidth;
                            ckLoAlarmDO[i].Height = btnHeight;
                            ckLoAlarmDO[i].Name = "LoDO" + i.ToString();
                            ckLoAlarmDO[i].Text = "L:" + i.ToString();
                            ckLoAlarmDO[i].Tag = i;
                            ckLoAlarmDO[i].ForeColor = Color.Black;
                            ckLoAlarmDO[i].Location = new Point(xStart + (i % 8) * (btnDO[0].Width + btnIntervalX), btnClearLatch[i].Top + 45);
                            Controls.Add(ckLoAlarmDO[i]);
                            // The low-alarm clear of channel i goes at i + alarmDOCnt, after all
                            // high-alarm clears.
                            btnClearLatch[i + alarmDOCnt] = new Button();
                            btnClearLatch[i + alarmDOCnt].Width = btnWidth;
                            btnClearLatch[i + alarmDOCnt].Height = btnHeight;
                            btnClearLatch[i + alarmDOCnt].Name = "CLath" + i.ToString();
                            btnClearLatch[i + alarmDOCnt].Text = "Clear";
                            // ClearCHAlarmLatchHandler treats a Tag of 4 or more as a low-alarm
                            // clear for channel Tag-4 and smaller tags as high-alarm clears, so
                            // channel 1's low button carries 5.
                            btnClearLatch[i + alarmDOCnt].Tag = i + 4;
                            btnClearLatch[i + alarmDOCnt].ForeColor = Color.Black;
                            btnClearLatch[i + alarmDOCnt].Location = new Point(xStart + (i % 8) * (btnDO[0].Width + btnIntervalX), ckLoAlarmDO[i].Top + 20);
                            btnClearLatch[i + alarmDOCnt].Click += new EventHandler(ClearCHAlarmLatchHandler);
                            Controls.Add(btnClearLatch[i + alarmDOCnt]);
                        }
                    }
                    if (ID.IndexOf("XV") >= 0)
                    {
                    }
                    else
                    {
                        if ((ID.IndexOf("002") >= 0) || (ID.IndexOf("003") >= 0) || (ID == "tAD4P2C2") || (ID == "7026"))
                        {
                            // The last clear-latch button the alarm loop built, the low-alarm one of
                            // the last alarm channel, sits at index alarmDOCnt*2-1.
                            Height = btnClearLatch[(alarmDOCnt * 2) - 1].Top + btnClearLatch[0].Height + 10;
                            // These wider layouts also take their width from the last low-alarm
                            // clear button plus a 10-pixel margin; other modules keep the designer
                            // width.
                            Width = btnClearLatch[(alarmDOCnt * 2) - 1].Left + btnClearLatch[(alarmDOCnt * 2) - 1].Width + 10;
                        }
                        else
                            Height = btnClearLatch[(alarmDOCnt * 2) - 1].Top + btnClearLatch[0].Height + 10;
                    }
                }
                // With auto-configuration on and both this control and the IO connection online,
                // the two Set buttons start disabled; UpdateAlarmDO applies the same rule again
                // when it shows live outputs.
                if ((gIO.module.autoConfig == true) && (OffLineFlag == false) && (gIO.isOffline == false))
                {
                    btnPowerOn.Enabled = false;
                    btnSafeValue.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // The layout is left as far as it got; the failure is only reported, not rethrown.
                EventCenter.Raise(ex.Message, "Init DO failed ");
            }
        }

        /// <summary>
        /// A checkbox click writes to the module only while Read DO is selected; in the power-on or
        /// safe view the click changes just the checkbox. When gIO.useProtocol is above 0 the one
        /// channel is sent on its own, otherwise all outputs go as a bitmask with channel index -1.
        /// </summary>
        private void DOButtonHandler(object sender, EventArgs e)
        {
            short chIndex;  //if all channels, chIndex = -1
            CmdDebug cmdDebug;
            short sumValue = 0;

            if (rdo_DO.Checked == true)  //if Set
            {
                cmdDebug = new CmdDebug("");
                cmdDebug = new CmdDebug("AI_DOOutput");
                // The Tag was set to the channel index in InitDO.
                chIndex = short.Parse(((CheckBox)sender).Tag.ToString());
                // doBit is updated before sending so both send paths use the new state and the Set
                // buttons later capture it.
                if (btnDO[chIndex].Checked == true)
                    doBit[chIndex] = 1;
                else
                    doBit[chIndex] = 0;
                if (gIO.useProtocol > 0)
                    AIProtocol.SetAI_DOOutput(gIO, ref cmdDebug, chIndex, (short)doBit[chIndex]);
                else
                {
                    // Packs every channel into one value, bit i from channel i: doBit {1,0,1,1}
                    // gives 1 + 4 + 8 = 13.
                    for (int i = 0; i < DOCh; i++)
                    {
                        sumValue += (short)(doBit[i] << i);
                    }
                    AIProtocol.SetAI_DOOutput(gIO, ref cmdDebug, -1, sumValue);
                }
            }
        }
        /// <summary>
        /// Called from outside with each alarm channel's mode. Only the array reference is stored,
        /// so later changes the caller makes to that array are seen here. The selected radio button
        /// decides whether live outputs and alarms or the stored power-on and safe values are read.
        /// </summary>
        public void UpdateAlarmDO(short[] alarmArr)
        {
            chAlarmMode = alarmArr;
            if (rdo_DO.Checked == true)
            {
                if ((gIO.module.autoConfig == true) && (OffLineFlag == false) && (gIO.isOffline == false))
                {
                    btnPowerOn.Enabled = false;
                    btnSafeValue.Enabled = false;
                }
                else
                {
                    btnPowerOn.Enabled = true;
                    btnSafeValue.Enabled = true;
                }
                GetAlarmDIOStatus();
            }
            else if ((rdo_PO.Checked == true) || (rdo_SA.Checked == true))
            {
                // While stored values are being shown, both Set buttons stay disabled whatever the
                // auto-configuration state.
                btnPowerOn.Enabled = false;
                btnSafeValue.Enabled = false;
                GetPowerOnSafeConfig();
            }
        }
        /// <summary>
        /// With fewer than 3 AI channels any clear button clears both the high and low latches of
        /// all channels (index -1). Otherwise the button's Tag picks the latch: tags 0 to 3 clear
        /// that channel's high latch, and tag 5 clears channel 1's low latch.
        /// </summary>
        private void ClearCHAlarmLatchHandler(object sender, EventArgs e)
        {
            short chIndex = 0;

            if (AICh < 3)
            {
                ClearAlarmLatch(-1, 1); //High
                ClearAlarmLatch(-1, 0); //Low
            }
            else
            {
                chIndex = short.Parse(((Button)sender).Tag.ToString());
                if (chIndex < 4)
                    ClearAlarmLatch(chIndex, 1); //High
                else
                    ClearAlarmLatch((short)(chIndex - 4), 0); //Low
            }
        }
        /// <summary>
        /// hilo 0 clears the low latch and any other value clears the high one; chIndex -1
        /// addresses all channels. When offline nothing is sent and 0 is returned as success.
        /// </summary>
        public short ClearAlarmLatch(short chIndex, short hilo)
        {
            short stsInfo = 0;
            CmdDebug cmdDebug = new CmdDebug("");

            if (OffLineFlag == false)
            {
                if (hilo == 0)
                {
                    cmdDebug = new CmdDebug("Clear_Low_AlarmLatch_" + chIndex.ToString());
                    stsInfo = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 0, chIndex);
                }
                else
                {
                    cmdDebug = new CmdDebug("Clear_High_AlarmLatch_" + chIndex.ToString());
                    stsInfo = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, chIndex);
                }
            }
            return stsInfo;
        }
        /// <summary>
        /// Clears the low and then the high latches of all channels; the returned status is that of
        /// the high clear alone, because the low result is overwritten.
        /// </summary>
        public short ClearAlarmLatch()
        {
            short stsInfo = 0;
            CmdDebug cmdDebug = new CmdDebug("");

            if (OffLineFlag == false)
            {
                cmdDebug = new CmdDebug("Clear_Low_AlarmLatch");
                stsInfo = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 0, -1);
                cmdDebug = new CmdDebug("Clear_High_AlarmLatch");
                stsInfo = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmdDebug, 1, -1);
            }
            return stsInfo;
        }
        /// <summary>
        /// Refreshes the outputs and alarm controls from the module, or from doBit when offline.
        /// Per-channel alarm modes drive 7026, 87002 and tAD4P2C2 modules, XV modules just show
        /// outputs, and every other module uses the single module-wide alarmMode. Returns the read
        /// status; on failure the controls keep their previous state.
        /// </summary>
        private short GetAlarmDIOStatus()
        {
            short stsInfo = 0;
            short doValue = 0;
            short di = 0;
            CmdDebug cmdDebug = new CmdDebug("GetAlarmStatus_DIO");

            if (OffLineFlag == true)
            {
                // Offline, doBit is packed into doValue so that the unpacking below reproduces the
                // current state: doBit {0,1,1} gives 6.
                for (int i = 0; i < DOCh; i++)
                {
                    doValue += (short)(doBit[i] << i);
                }
                stsInfo = 0;
            }
            else
                stsInfo = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref cmdDebug, ref alarmMode, ref doValue, ref di);
            if (stsInfo == 0)
            {
                // doValue and the channel count go to Protocol.toBinary together with doBit, and
                // the code below reads doBit's entries as each channel's 0 or 1.
                Protocol.toBinary((uint)doValue, DOCh, doBit);
                if (((gIO.module.ID == "7026") || (gIO.module.ID == "87002") || (ID == "tAD4P2C2")))
                {
                    for (short j = 0; j < DOCh; j++)
                    {
                        // Alarm mode 2 is the only mode whose latches can be cleared here;
                        // btnClearLatch[j + alarmDOCnt] is channel j's low-alarm clear button, and
                        // channels from alarmDOCnt up have no clear buttons or alarm labels.
                        if ((j < alarmDOCnt) && (chAlarmMode[j] == 2))
                        {
                            btnClearLatch[j].Enabled = true;
                            btnClearLatch[j + alarmDOCnt].Enabled = true;
                        }
                        else if (j < alarmDOCnt)
                        {
                            btnClearLatch[j].Enabled = false;
                            btnClearLatch[j + alarmDOCnt].Enabled = false;
                        }
                        // A channel with a nonzero alarm mode has its output driven by the alarm,
                        // so the checkbox is disabled and only mirrors the state read.
                        if (chAlarmMode[j] != 0)
                        {
                            btnDO[j].Enabled = false;
                            btnDO[j].Checked = false;
                            if (doBit[j] == 1)
                                btnDO[j].Checked = true;
                            else
                                btnDO[j].Checked = false;
                        }
                        else
                        {
                            btnDO[j].Enabled = true;
                            btnDO[j].Enabled = true;
                            if (j < alarmDOCnt)
                            {
                                // With no alarm mode the indicators are disabled, but getDOAlarmON
                                // below enables them again whenever its read succeeds.
                                ckHiAlarmDO[j].Enabled = false;
                                ckLoAlarmDO[j].Enabled = false;
                            }
                            if (doBit[j] == 1)
                                btnDO[j].Checked = true;
                            else
                                btnDO[j].Checked = false;
                        }
                    }
                    // Runs after the loop whatever the modes are, so indicator colours are
                    // refreshed on every successful read for these modules.
                    getDOAlarmON();
                }
                else if (ID.IndexOf("XV") >= 0)        //X52, XV102
                {
                    for (int i = 0; i < DOCh; i++)
                    {
                        btnDO[i].Enabled = true;
                        btnDO[i].Enabled = true;
                        if (doBit[i] == 1)
                            btnDO[i].Checked = true;
                        else
                            btnDO[i].Checked = false;
                    }
                }
                else
                {
                    if (alarmMode > 0)  //Alarm Mode Valid
                    {
                        // Here the two outputs stand for the alarms: doBit[0] colours the Low
                        // label and doBit[1] the High label, while both checkboxes are disabled
                        // and unchecked. This needs at least two output channels.
                        if ((alarmDOCnt == 1) && (ID.IndexOf("7016") >= 0))
                        {
                            btnClearLatch[0].Enabled = true;
                            btnDO[0].Enabled = false;
                            btnDO[1].Enabled = false;
                            btnDO[0].Checked = false;
                            btnDO[1].Checked = false;
                            if (doBit[0] == 1)
                                ckLoAlarmDO[0].BackColor = Color.Red;
                            else
                                ckLoAlarmDO[0].BackColor = Color.White;
                            if (doBit[1] == 1)
                                ckHiAlarmDO[0].BackColor = Color.Red;
                            else
                                ckHiAlarmDO[0].BackColor = Color.White;
                        }
                        else
                        {
                            for (int i = 0; i < DOCh; i++)
                            {
                                // In the shared-mode branch one module-wide alarmMode applies to
                                // every alarm channel; only mode 2 enables the clear buttons.
                                if ((i < alarmDOCnt) && (alarmMode == 2))
                                {
                                    btnClearLatch[i].Enabled = true;
                                    btnClearLatch[i + alarmDOCnt].Enabled = true;
                                }
                                else if (i < alarmDOCnt)
                                {
                                    btnClearLatch[i].Enabled = false;
                                    btnClearLatch[i + alarmDOCnt].Enabled = false;
                                }
                                btnDO[i].Enabled = false;
                                btnDO[i].Checked = false;
                                if (doBit[i] == 1)
                                    btnDO[i].Checked = true;
                                else
                                    btnDO[i].Checked = false;
                            }
                            getDOAlarmON();
                        }
                    }
                    else  //alarmMode == 0, This Channel Not Set Alarm
                    {
                        if ((alarmDOCnt == 1) && (ID.IndexOf("7016") >= 0))
                        {
                            for (int i = 0; i < DOCh; i++)
                            {
                                btnDO[i].Enabled = true;
                                btnDO[i].Enabled = true;
                                if (doBit[i] == 1)
                                    btnDO[i].Checked = true;
                                else
                                    btnDO[i].Checked = false;
                            }
                            // Gray marks alarm indicators for channels that have no alarm
                            // configured, as opposed to red for active and white for inactive.
                            ckHiAlarmDO[0].BackColor = System.Drawing.Color.Gray;
                            ckLoAlarmDO[0].BackColor = System.Drawing.Color.Gray;
                            btnClearLatch[0].Enabled = false;
                        }
                        else
                        {
                            for (int i = 0; i < DOCh; i++)
                            {
                                btnDO[i].Enabled = true;
                                btnDO[i].Enabled = true;
                                // Channels from alarmDOCnt up have no alarm labels or clear buttons.
                                if (i < alarmDOCnt)
                                {
                                    ckHiAlarmDO[i].Enabled = false;
                                    ckLoAlarmDO[i].Enabled = false;
                                }
                                if (doBit[i] == 1)
                                    btnDO[i].Checked = true;
                                else
                                    btnDO[i].Checked = false;
                                if (i < alarmDOCnt)
                                {
                                    ckHiAlarmDO[i].BackColor = System.Drawing.Color.Gray;
                                    ckLoAlarmDO[i].BackColor = System.Drawing.Color.Gray;
                                    btnClearLatch[i].Enabled = false;
                                    btnClearLatch[i + alarmDOCnt].Enabled = false;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A failed read only prints the command details to the console; doBit and the
                // controls are left unchanged.
                Console.WriteLine("cmd name {0} , cmd {1}, rec {2}", cmdDebug.cmdName, cmdDebug.cmd, cmdDebug.rec);
            }
            return stsInfo;
        }
        /// <summary>
        /// Reads the high and low alarm indications of all channels (index -1) into arrays sized to
        /// alarmDOCnt. An entry of 1 turns the label red and any other value white. If the read
        /// fails the labels keep their colour and enabled state.
        /// </summary>
        private void getDOAlarmON()
        {
            short stsInfo = 0;
            short readExpansion = 0;
            short readChannel = 0;
            byte[] aHALed = new byte[alarmDOCnt];
            byte[] aLALed = new byte[alarmDOCnt];
            CmdDebug cmdDebug = new CmdDebug("GetAIAlarmON_HiLo");

            stsInfo = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmdDebug, -1, ref readExpansion, ref readChannel, aHALed, aLALed);
            if (stsInfo == 0)
            {
                for (int i = 0; i < alarmDOCnt; i++)
                {
                    ckHiAlarmDO[i].Enabled = true;
                    ckLoAlarmDO[i].Enabled = true;
                    if (aHALed[i] == 1)
                        ckHiAlarmDO[i].BackColor = Color.Red;
                    else
                        ckHiAlarmDO[i].BackColor = Color.White;
                    if (aLALed[i] == 1)
                        ckLoAlarmDO[i].BackColor = Color.Red;
                    else
                        ckLoAlarmDO[i].BackColor = Color.White;
                }
            }
        }
        /// <summary>
        /// Packs both bit arrays into 16-bit values, bit i from channel i, and writes them in one
        /// call; powerOnBit {1,1,0,1} gives 1 + 2 + 8 = 11. The local safeValue hides the field,
        /// hence the this. when caching it after a successful write.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short stsInfo = 0;

            CmdDebug cmdDebug = new CmdDebug("SetPower_Safe_AI");
            ushort powerOnValue = 0;
            ushort safeValue = 0;

            for (int i = 0; i < DOCh; i++)
            {
                powerOnValue = (ushort)(powerOnValue + (powerOnBit[i] << i));
            }
            for (int i = 0; i < DOCh; i++)
            {
                safeValue = (ushort)(safeValue + (safeBit[i] << i));
            }
            // Power-on and safe values are always written together, which is why the Set handlers
            // refresh the value they do not change before calling this.
            stsInfo = AIProtocol.SetPower_Safe_AI(gIO, ref cmdDebug, powerOnValue, safeValue);
            if (stsInfo == 0)
            {
                powerONValue = powerOnValue;
                this.safeValue = safeValue;
            }
            return stsInfo;
        }
        /// <summary>
        /// Reads both stored values, unpacks them into powerOnBit and safeBit, then shows whichever
        /// set the selected radio button asks for on the checkboxes. With Read DO selected the
        /// display loop changes nothing.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short stsInfo = 0;
            ushort powerOnValue = 0;
            ushort safeValue = 0;
            CmdDebug cmdDebug = new CmdDebug("GetPower_Safe_AI");

            // The cached values and bit arrays change only when the read succeeds; after a failed
            // read the checkboxes show the values last read or set.
            stsInfo = AIProtocol.GetPower_Safe_AI(gIO, ref cmdDebug, ref powerOnValue, ref safeValue);
            if (stsInfo == 0)
            {
                powerONValue = powerOnValue;
                this.safeValue = safeValue;
                // gIO.module.doCh is the same count the DOCh property returns.
                Protocol.toBinary(powerOnValue, gIO.module.doCh, this.powerOnBit);
                Protocol.toBinary(safeValue, gIO.module.doCh, this.safeBit);
            }
            for (int i = 0; i < DOCh; i++)
            {
                if (rdo_PO.Checked == true)
                {
                    if (powerOnBit[i] == 1)
                        btnDO[i].Checked = true;
                    else
                        btnDO[i].Checked = false;
                }
                else if (rdo_SA.Checked == true)
                {
                    if (safeBit[i] == 1)
                        btnDO[i].Checked = true;
                    else
                        btnDO[i].Checked = false;
                }
            }
            return stsInfo;
        }
        /// <summary>
        /// These properties read gIO.module on every access rather than caching, so they follow
        /// whatever module object gIO holds at the time.
        /// </summary>
        string ID
        {
            get { return gIO.module.ID; }
        }
        short DOCh
        {
            get { return gIO.module.doCh; }
        }
        short DICh
        {
            get { return gIO.module.diCh; }
        }
        short AICh
        {
            get { return gIO.module.aiCh; }
        }
        private void btnSetPowerOn_Click(object sender, EventArgs e)
        {
            int i = 0;

            // Both Set buttons capture the current output states and then write power-on and safe
            // values together, so the set not being changed is first read from the module and
            // resent from its cached bits.
            GetPowerOnSafeConfig();
            for (i = 0; i < DOCh; i++)
            {
                // Overwrites the power-on bits just read with the live output states, while
                // safeBit keeps the value read from the module.
                powerOnBit[i] = doBit[i];
            }
            SetPowerOnSafeValue();
        }

        private void btnSetSafeValue_Click(object sender, EventArgs e)
        {
            int i = 0;

            // The safe value is taken from the live output bits; powerOnBit is read first and
            // resent as last read or set.
            GetPowerOnSafeConfig();
            for (i = 0; i < DOCh; i++)
            {
                // Overwrites only the safe bits; the power-on bits written back are those
                // refreshed by the read above.
                safeBit[i] = doBit[i];
            }
            SetPowerOnSafeValue();
        }
    }
}

/*
 * Shows and edits the high and low alarm settings of one analog input channel on a module reached
 * through a CIO object. Construction fills the channel list and reads both alarm sides of channel
 * 0, and picking another channel reads them again. The host calls UpdateAlarmStatus to refresh the
 * AI value and the two status indicators. The Set Alarm buttons write mode, limit and output link
 * through i8KProtocol and then read the side back, and the Clear Latch buttons rewrite the mode.
 * Every protocol call targets aiChIndex, and each limit write sends the type code that the last
 * status update stored.
 */
using System;
using System.Windows.Forms;
using LANNOTRA;

namespace LANNOTRA {
    public class alarm8KCtrl : UserControl {
        /// <summary>
        /// Its checked state decides whether Set Alarm writes the entered high settings or resets
        /// the whole high side; reads set it from the stored output link.
        /// </summary>
        private CheckBox ckEnHiDOMap;
        private Label lbHiSlot;
        /// <summary>
        /// Items are 0 to 7 in order, so SelectedIndex is the slot number sent to and read from the
        /// module.
        /// </summary>
        private ComboBox cboHiDOSlot;
        private Label lbHiDOCh;
        /// <summary>
        /// Items are 0 to 15 in order, so SelectedIndex is the output channel number.
        /// </summary>
        private ComboBox cboHiDOCh;
        /// <summary>
        /// SelectedIndex is the alarm mode code, so the item order must match the module's codes.
        /// </summary>
        private ComboBox cboHiAlarmType;
        private Label lbHiAlarmType;
        private TextBox txtHiLimit;
        private Label lbHiLimit;
        /// <summary>
        /// Background turns red while the module reports the high alarm as active, and white
        /// otherwise.
        /// </summary>
        private Label lbHiStatus;
        private Label lbHiAlarmStatus;
        private Button btnClearHiLatch;
        private Button btnSetHiAlarm;
        private Label lbAI;
        private Label lbAIVal;
        private Label lbChIndex;
        /// <summary>
        /// The designer gives it no items; InitUI fills it from the module's channel count.
        /// </summary>
        private ComboBox cboAIChIndex;
        private Button btnSetLoAlarm;
        private Button btnClearLoLatch;
        private Label lbLoAlarmStatus;
        private Label lbLoStatus;
        private Label lbLoLimit;
        private TextBox txtLoLimit;
        private ComboBox cboLoAlarmType;
        private Label lbLoAlarmType;
        private ComboBox cboLoDOCh;
        private Label lbLoDOCh;
        private ComboBox cboLoDOSlot;
        private Label lbLoSlot;
        private CheckBox ckEnLoDOMap;

        /// <summary>
        /// Disposes the components container when disposing and one exists, then lets the base
        /// class release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every child control, places it at fixed pixel positions with DPI scaling, fills
        /// the fixed combo lists and wires the click and selection handlers. SuspendLayout and
        /// ResumeLayout(false) defer layout until all children are added.
        /// </summary>
        private void InitializeComponent() {
            ckEnHiDOMap = new CheckBox();
            lbHiSlot = new Label();
            cboHiDOSlot = new ComboBox();
            lbHiDOCh = new Label();
            cboHiDOCh = new ComboBox();
            cboHiAlarmType = new ComboBox();
            lbHiAlarmType = new Label();
            txtHiLimit = new TextBox();
            lbHiLimit = new Label();
            lbHiStatus = new Label();
            lbHiAlarmStatus = new Label();
            btnClearHiLatch = new Button();
            btnSetHiAlarm = new Button();
            lbAI = new Label();
            lbAIVal = new Label();
            lbChIndex = new Label();
            cboAIChIndex = new ComboBox();
            btnSetLoAlarm = new Button();
            btnClearLoLatch = new Button();
            lbLoAlarmStatus = new Label();
            lbLoStatus = new Label();
            lbLoLimit = new Label();
            txtLoLimit = new TextBox();
            cboLoAlarmType = new ComboBox();
            lbLoAlarmType = new Label();
            cboLoDOCh = new ComboBox();
            lbLoDOCh = new Label();
            cboLoDOSlot = new ComboBox();
            lbLoSlot = new Label();
            ckEnLoDOMap = new CheckBox();
            SuspendLayout();
            // 
            // ckEnHiDOMap
            // 
            ckEnHiDOMap.Location = new System.Drawing.Point(18, 79);
            ckEnHiDOMap.Name = "ckEnHiDOMap";
            ckEnHiDOMap.Size = new System.Drawing.Size(169, 16);
            ckEnHiDOMap.TabIndex = 0;
            ckEnHiDOMap.Text = "Enable High Alarm DO";
            // 
            // lbHiSlot
            // 
            lbHiSlot.Location = new System.Drawing.Point(18, 110);
            lbHiSlot.Name = "lbHiSlot";
            lbHiSlot.Size = new System.Drawing.Size(53, 18);
            lbHiSlot.Text = "DO Slot";
            // 
            // cboHiDOSlot
            // 
            cboHiDOSlot.Items.Add("0");
            cboHiDOSlot.Items.Add("1");
            cboHiDOSlot.Items.Add("2");
            cboHiDOSlot.Items.Add("3");
            cboHiDOSlot.Items.Add("4");
            cboHiDOSlot.Items.Add("5");
            cboHiDOSlot.Items.Add("6");
            cboHiDOSlot.Items.Add("7");
            cboHiDOSlot.Location = new System.Drawing.Point(117, 110);
            cboHiDOSlot.Name = "cboHiDOSlot";
            cboHiDOSlot.Size = new System.Drawing.Size(84, 23);
            cboHiDOSlot.TabIndex = 4;
            // 
            // lbHiDOCh
            // 
            lbHiDOCh.Location = new System.Drawing.Point(219, 115);
            lbHiDOCh.Name = "lbHiDOCh";
            lbHiDOCh.Size = new System.Drawing.Size(84, 18);
            lbHiDOCh.Text = "DO Channel";
            // 
            // cboHiDOCh
            // 
            cboHiDOCh.Items.Add("0");
            cboHiDOCh.Items.Add("1");
            cboHiDOCh.Items.Add("2");
            cboHiDOCh.Items.Add("3");
            cboHiDOCh.Items.Add("4");
            cboHiDOCh.Items.Add("5");
            cboHiDOCh.Items.Add("6");
            cboHiDOCh.Items.Add("7");
            cboHiDOCh.Items.Add("8");
            cboHiDOCh.Items.Add("9");
            cboHiDOCh.Items.Add("10");
            cboHiDOCh.Items.Add("11");
            cboHiDOCh.Items.Add("12");
            cboHiDOCh.Items.Add("13");
            cboHiDOCh.Items.Add("14");
            cboHiDOCh.Items.Add("15");
            cboHiDOCh.Location = new System.Drawing.Point(309, 110);
            cboHiDOCh.Name = "cboHiDOCh";
            cboHiDOCh.Size = new System.Drawing.Size(68, 23);
            cboHiDOCh.TabIndex = 7;
            // 
            // cboHiAlarmType
            // 
            cboHiAlarmType.Items.Add("Disable");
            cboHiAlarmType.Items.Add("Momentary");
            cboHiAlarmType.Items.Add("Latch");
            cboHiAlarmType.Location = new System.Drawing.Point(117, 147);
            cboHiAlarmType.Name = "cboHiAlarmType";
            cboHiAlarmType.Size = new System.Drawing.Size(84, 23);
            cboHiAlarmType.TabIndex = 9;
            // 
            // lbHiAlarmType
            // 
            lbHiAlarmType.Location = new System.Drawing.Point(18, 147);
            lbHiAlarmType.Name = "lbHiAlarmType";
            lbHiAlarmType.Size = new System.Drawing.Size(84, 18);
            lbHiAlarmType.Text = "Alarm Type";
            // 
            // txtHiLimit
            // 
            txtHiLimit.Location = new System.Drawing.Point(309, 147);
            txtHiLimit.Name = "txtHiLimit";
            txtHiLimit.Size = new System.Drawing.Size(93, 23);
            txtHiLimit.TabIndex = 11;
            // 
            // lbHiLimit
            // 
            lbHiLimit.Location = new System.Drawing.Point(223, 152);
            lbHiLimit.Name = "lbHiLimit";
            lbHiLimit.Size = new System.Drawing.Size(84, 18);
            lbHiLimit.Text = "Alarm Limit";
            // 
            // lbHiStatus
            // 
            lbHiStatus.BackColor = System.Drawing.Color.White;
            lbHiStatus.Location = new System.Drawing.Point(309, 72);
            lbHiStatus.Name = "lbHiStatus";
            lbHiStatus.Size = new System.Drawing.Size(37, 23);
            // 
            // lbHiAlarmStatus
            // 
            lbHiAlarmStatus.Location = new System.Drawing.Point(219, 77);
            lbHiAlarmStatus.Name = "lbHiAlarmStatus";
            lbHiAlarmStatus.Size = new System.Drawing.Size(84, 18);
            lbHiAlarmStatus.Text = "Alarm Status";
            // 
            // btnClearHiLatch
            // 
            btnClearHiLatch.Location = new System.Drawing.Point(408, 72);
            btnClearHiLatch.Name = "btnClearHiLatch";
            btnClearHiLatch.Size = new System.Drawing.Size(88, 23);
            btnClearHiLatch.TabIndex = 17;
            btnClearHiLatch.Text = "Clear Latch";
            btnClearHiLatch.Click += new System.EventHandler(btnClearHiLatch_Click);
            // 
            // btnSetHiAlarm
            // 
            btnSetHiAlarm.Location = new System.Drawing.Point(408, 147);
            btnSetHiAlarm.Name = "btnSetHiAlarm";
            btnSetHiAlarm.Size = new System.Drawing.Size(88, 23);
            btnSetHiAlarm.TabIndex = 18;
            btnSetHiAlarm.Text = "Set Alarm";
            btnSetHiAlarm.Click += new System.EventHandler(btnSetHiAlarm_Click);
            // 
            // lbAI
            // 
            lbAI.Location = new System.Drawing.Point(215, 17);
            lbAI.Name = "lbAI";
            lbAI.Size = new System.Drawing.Size(68, 21);
            lbAI.Text = "AI Value";
            // 
            // lbAIVal
            // 
            lbAIVal.BackColor = System.Drawing.Color.White;
            lbAIVal.Location = new System.Drawing.Point(305, 13);
            lbAIVal.Name = "lbAIVal";
            lbAIVal.Size = new System.Drawing.Size(84, 23);
            // 
            // lbChIndex
            // 
            lbChIndex.Location = new System.Drawing.Point(14, 15);
            lbChIndex.Name = "lbChIndex";
            lbChIndex.Size = new System.Drawing.Size(98, 21);
            lbChIndex.Text = "Select Channel";
            // 
            // cboAIChIndex
            // 
            cboAIChIndex.Location = new System.Drawing.Point(113, 15);
            cboAIChIndex.Name = "cboAIChIndex";
            cboAIChIndex.Size = new System.Drawing.Size(84, 23);
            cboAIChIndex.TabIndex = 43;
            cboAIChIndex.SelectedIndexChanged += new System.EventHandler(cboAIChIndex_SelectedIndexChanged);
            // 
            // btnSetLoAlarm
            // 
            btnSetLoAlarm.Location = new System.Drawing.Point(408, 294);
            btnSetLoAlarm.Name = "btnSetLoAlarm";
            btnSetLoAlarm.Size = new System.Drawing.Size(88, 23);
            btnSetLoAlarm.TabIndex = 56;
            btnSetLoAlarm.Text = "Set Alarm";
            btnSetLoAlarm.Click += new System.EventHandler(btnSetLoAlarm_Click);
            // 
            // btnClearLoLatch
            // 
            btnClearLoLatch.Location = new System.Drawing.Point(408, 226);
            btnClearLoLatch.Name = "btnClearLoLatch";
            btnClearLoLatch.Size = new System.Drawing.Size(88, 23);
            btnClearLoLatch.TabIndex = 55;
            btnClearLoLatch.Text = "Clear Latch";
            btnClearLoLatch.Click += new System.EventHandler(btnClearLoLatch_Click);
            // 
            // lbLoAlarmStatus
            // 
            lbLoAlarmStatus.Location = new System.Drawing.Point(219, 231);
            lbLoAlarmStatus.Name = "lbLoAlarmStatus";
            lbLoAlarmStatus.Size = new System.Drawing.Size(84, 18);
            lbLoAlarmStatus.Text = "Alarm Status";
            // 
            // lbLoStatus
            // 
            lbLoStatus.BackColor = System.Drawing.Color.White;
            lbLoStatus.Location = new System.Drawing.Point(309, 226);
            lbLoStatus.Name = "lbLoStatus";
            lbLoStatus.Size = new System.Drawing.Size(37, 23);
            // 
            // lbLoLimit
            // 
            lbLoLimit.Location = new System.Drawing.Point(219, 295);
            lbLoLimit.Name = "lbLoLimit";
            lbLoLimit.Size = new System.Drawing.Size(84, 22);
            lbLoLimit.Text = "Alarm Limit";
            // 
            // txtLoLimit
            // 
            txtLoLimit.Location = new System.Drawing.Point(307, 295);
            txtLoLimit.Name = "txtLoLimit";
            txtLoLimit.Size = new System.Drawing.Size(95, 23);
            txtLoLimit.TabIndex = 54;
            // 
            // cboLoAlarmType
            // 
            cboLoAlarmType.Items.Add("Disable");
            cboLoAlarmType.Items.Add("Momentary");
            cboLoAlarmType.Items.Add("Latch");
            cboLoAlarmType.Location = new System.Drawing.Point(113, 295);
            cboLoAlarmType.Name = "cboLoAlarmType";
            cboLoAlarmType.Size = new System.Drawing.Size(84, 23);
            cboLoAlarmType.TabIndex = 53;
            // 
            // lbLoAlarmType
            // 
            lbLoAlarmType.Location = new System.Drawing.Point(18, 294);
            lbLoAlarmType.Name = "lbLoAlarmType";
            lbLoAlarmType.Size = new System.Drawing.Size(84, 18);
            lbLoAlarmType.Text = "Alarm Type";
            // 
            // cboLoDOCh
            // 
            cboLoDOCh.Items.Add("0");
            cboLoDOCh.Items.Add("1");
            cboLoDOCh.Items.Add("2");
            cboLoDOCh.Items.Add("3");
            cboLoDOCh.Items.Add("4");
            cboLoDOCh.Items.Add("5");
            cboLoDOCh.Items.Add("6");
            cboLoDOCh.Items.Add("7");
            cboLoDOCh.Items.Add("8");
            cboLoDOCh.Items.Add("9");
            cboLoDOCh.Items.Add("10");
            cboLoDOCh.Items.Add("11");
            cboLoDOCh.Items.Add("12");
            cboLoDOCh.Items.Add("13");
            cboLoDOCh.Items.Add("14");
            cboLoDOCh.Items.Add("15");
            cboLoDOCh.Location = new System.Drawing.Point(309, 259);
            cboLoDOCh.Name = "cboLoDOCh";
            cboLoDOCh.Size = new System.Drawing.Size(84, 23);
            cboLoDOCh.TabIndex = 52;
            // 
            // lbLoDOCh
            // 
            lbLoDOCh.Location = new System.Drawing.Point(219, 264);
            lbLoDOCh.Name = "lbLoDOCh";
            lbLoDOCh.Size = new System.Drawing.Size(84, 18);
            lbLoDOCh.Text = "DO Channel";
            // 
            // cboLoDOSlot
            // 
            cboLoDOSlot.Items.Add("0");
            cboLoDOSlot.Items.Add("1");
            cboLoDOSlot.Items.Add("2");
            cboLoDOSlot.Items.Add("3");
            cboLoDOSlot.Items.Add("4");
            cboLoDOSlot.Items.Add("5");
            cboLoDOSlot.Items.Add("6");
            cboLoDOSlot.Items.Add("7");
            cboLoDOSlot.Location = new System.Drawing.Point(113, 261);
            cboLoDOSlot.Name = "cboLoDOSlot";
            cboLoDOSlot.Size = new System.Drawing.Size(84, 23);
            cboLoDOSlot.TabIndex = 51;
            // 
            // lbLoSlot
            // 
            lbLoSlot.Location = new System.Drawing.Point(18, 264);
            lbLoSlot.Name = "lbLoSlot";
            lbLoSlot.Size = new System.Drawing.Size(53, 18);
            lbLoSlot.Text = "DO Slot";
            // 
            // ckEnLoDOMap
            // 
            ckEnLoDOMap.Location = new System.Drawing.Point(14, 233);
            ckEnLoDOMap.Name = "ckEnLoDOMap";
            ckEnLoDOMap.Size = new System.Drawing.Size(169, 16);
            ckEnLoDOMap.TabIndex = 50;
            ckEnLoDOMap.Text = "Enable Low Alarm DO";
            // 
            // alarm8KCtrl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(btnSetLoAlarm);
            Controls.Add(btnClearLoLatch);
            Controls.Add(lbLoAlarmStatus);
            Controls.Add(lbLoStatus);
            Controls.Add(lbLoLimit);
            Controls.Add(txtLoLimit);
            Controls.Add(cboLoAlarmType);
            Controls.Add(lbLoAlarmType);
            Controls.Add(cboLoDOCh);
            Controls.Add(lbLoDOCh);
            Controls.Add(cboLoDOSlot);
            Controls.Add(lbLoSlot);
            Controls.Add(ckEnLoDOMap);
            Controls.Add(cboAIChIndex);
            Controls.Add(lbChIndex);
            Controls.Add(lbAIVal);
            Controls.Add(lbAI);
            Controls.Add(btnSetHiAlarm);
            Controls.Add(btnClearHiLatch);
            Controls.Add(lbHiAlarmStatus);
            Controls.Add(lbHiStatus);
            Controls.Add(lbHiLimit);
            Controls.Add(txtHiLimit);
            Controls.Add(cboHiAlarmType);
            Controls.Add(lbHiAlarmType);
            Controls.Add(cboHiDOCh);
            Controls.Add(lbHiDOCh);
            Controls.Add(cboHiDOSlot);
            Controls.Add(lbHiSlot);
            Controls.Add(ckEnHiDOMap);
            Name = "alarm8KCtrl";
            Size = new System.Drawing.Size(519, 344);
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Connection passed to every i8KProtocol call; its module.aiCh also sizes the channel
        /// list.
        /// </summary>
        CIO gIO;
        /// <summary>
        /// Channel that every read and write addresses; after construction only the channel combo
        /// handler changes it.
        /// </summary>
        short aiChIndex = 0;
        /// <summary>
        /// Copied from the typeCodes array on each UpdateAlarmStatus call and sent with every limit
        /// write.
        /// </summary>
        short useTypeCode;
        /// <summary>
        /// Becomes true only after InitUI has filled and selected the channel list.
        /// </summary>
        bool activated = false;

        /// <summary>
        /// gIO must be set and the controls created before InitUI, because InitUI reads the
        /// module's channel count and fills the combo.
        /// </summary>
        public alarm8KCtrl(CIO io) {
            gIO = io;
            InitializeComponent();
            InitUI();
        }

        /// <summary>
        /// The channel list holds at most 8 entries, and entry i is AI channel i, so SelectedIndex
        /// can be used as the channel number.
        /// </summary>
        void InitUI() {
            cboAIChIndex.Items.Clear();
            // For example, a module with 16 channels lists 0 to 7, and one with 4 lists 0 to 3. At
            // least one channel is needed, because selecting index 0 of an empty list throws.
            for (int i = 0; i < gIO.module.aiCh; ++i)
                if (i < 8)
                    cboAIChIndex.Items.Add(i.ToString());
            aiChIndex = 0;
            // Setting SelectedIndex raises SelectedIndexChanged while activated is still false, so
            // the handler does nothing here; the two explicit reads below load channel 0 once.
            cboAIChIndex.SelectedIndex = aiChIndex;
            activated = true;
            // Loads the high side and then the low side of channel 0.
            GetAlarmConfig(0);
            GetAlarmConfig(1);
        }

        /// <summary>
        /// Reads one alarm side of the selected channel back from the module: hilo 1 is the high
        /// alarm, 0 the low one. Each control is changed only when its own read returns 0, so a
        /// failed read leaves the previous values on screen.
        /// </summary>
        void GetAlarmConfig(short hilo) {
            // slot and ch start at -1, so they keep the "no output link" value if the module does
            // not fill them.
            short retv = -1;
            short slot = -1, ch = -1;
            CmdDebug cd;
            short type = 0;
            float limit = 0.0f;
            if (hilo == 1) {
                // The mode code is used directly as the combo index, so the items Disable,
                // Momentary, Latch must stay in that order to match codes 0, 1, 2.
                cd = new CmdDebug("Get_8K_High_AlarmMode_AICh_" + aiChIndex.ToString());
                // The returned type must be 0, 1 or 2, because any other value is out of range for
                // the combo index.
                retv = i8KProtocol.Get_8K_AlarmMode(gIO, ref cd, aiChIndex, hilo, ref type);
                if (retv == 0)
                    cboHiAlarmType.SelectedIndex = type;

                cd = new CmdDebug("Get_8K_High_DOConnection_AICh_" + aiChIndex.ToString());
                retv = i8KProtocol.Get_8K_AlarmConnection(gIO, ref cd, aiChIndex, hilo, ref slot, ref ch);
                if (retv == 0) {
                    // A slot from 0 to 7 selects the matching item, and a negative slot clears the
                    // selection.
                    if (slot >= 0)
                        cboHiDOSlot.SelectedIndex = slot;
                    else
                        cboHiDOSlot.SelectedIndex = -1;
                    if (ch >= 0)
                        cboHiDOCh.SelectedIndex = ch;
                    else
                        cboHiDOCh.SelectedIndex = -1;
                    // A slot or channel below zero means no digital output is linked, so the
                    // enable box is derived from the stored mapping rather than kept separately.
                    if (slot < 0 || ch < 0)
                        ckEnHiDOMap.Checked = false;
                    else
                        ckEnHiDOMap.Checked = true;
                }
                // Shown with float.ToString; for example, a limit of 2.5 appears as "2.5" under a
                // culture that uses a dot.
                cd = new CmdDebug("Get_8K_High_AlarmLimit_AICh_" + aiChIndex.ToString());
                retv = i8KProtocol.Get_8K_AlarmLimit(gIO, ref cd, aiChIndex, hilo, ref limit);
                if (retv == 0)
                    txtHiLimit.Text = limit.ToString();
            } else {
                // Mirrors the high branch with hilo 0, filling the low controls.
                cd = new CmdDebug("Get_8K_Low_AlarmMode_AICh_" + aiChIndex.ToString());
                retv = i8KProtocol.Get_8K_AlarmMode(gIO, ref cd, aiChIndex, hilo, ref type);
                if (retv == 0)
                    cboLoAlarmType.SelectedIndex = type;
                cd = new CmdDebug("Get_8K_Low_DOConnection_AICh_" + aiChIndex.ToString());
                retv = i8KProtocol.Get_8K_AlarmConnection(gIO, ref cd, aiChIndex, hilo, ref slot, ref ch);
                if (retv == 0) {
                    if (slot >= 0)
                        cboLoDOSlot.SelectedIndex = slot;
                    else
                        cboLoDOSlot.SelectedIndex = -1;
                    if (ch >= 0)
                        cboLoDOCh.SelectedIndex = ch;
                    else
                        cboLoDOCh.SelectedIndex = -1;
                    if (slot < 0 || ch < 0)
                        ckEnLoDOMap.Checked = false;
                    else
                        ckEnLoDOMap.Checked = true;
                }
                cd = new CmdDebug("Get_8K_Low_AlarmLimit_AICh_" + aiChIndex.ToString());
                retv = i8KProtocol.Get_8K_AlarmLimit(gIO, ref cd, aiChIndex, hilo, ref limit);
                if (retv == 0)
                    txtLoLimit.Text = limit.ToString();
            }
        }

        private void cboAIChIndex_SelectedIndexChanged(object sender, EventArgs e) {
            // The guard skips the events raised during InitUI, before the module has been read.
            if (activated) {
                // Because entry i is channel i, the index converts directly to the channel number.
                aiChIndex = (short)cboAIChIndex.SelectedIndex;
                // High is read before low here, which is the reverse of InitUI; the two sides are
                // independent, so the order does not change the result.
                GetAlarmConfig(1);
                GetAlarmConfig(0);
            }
        }

        /// <summary>
        /// All arrays are indexed by the selected channel and must be at least that long. The type
        /// code kept here is later passed with every limit write, so limits use the type code from
        /// the most recent status update and 0 before the first one.
        /// </summary>
        public void UpdateAlarmStatus(float[] aiValues, short[] hexVal, byte[] typeCodes, byte[] chEnalbe) {
            CmdDebug cd = new CmdDebug("Get_8K_AlarmStatus_" + aiChIndex.ToString());
            short retv = -1;
            short hiStatus = 0, loStatus = 0;
            // The AI value is shown even when the channel is disabled.
            lbAIVal.Text = aiValues[aiChIndex].ToString();
            // The byte widens to short without loss; limit writes use this value until the next
            // update.
            useTypeCode = typeCodes[aiChIndex];
            // Status is queried only for an enabled channel; otherwise both indicators keep their
            // last color.
            if (chEnalbe[aiChIndex] == 1) {
                // Only a returned value of 1 counts as active, and any other value turns the
                // indicator white.
                retv = i8KProtocol.Get_8K_AlarmStatus(gIO, ref cd, aiChIndex, ref hiStatus, ref loStatus);
                if (retv == 0) {
                    if (hiStatus == 1)
                        lbHiStatus.BackColor = System.Drawing.Color.Red;
                    else
                        lbHiStatus.BackColor = System.Drawing.Color.White;
                    if (loStatus == 1)
                        lbLoStatus.BackColor = System.Drawing.Color.Red;
                    else
                        lbLoStatus.BackColor = System.Drawing.Color.White;
                }
            }
        }

        private void btnClearHiLatch_Click(object sender, EventArgs e) {
            // Clears the high side's latch.
            ClearAlarmLatch(1);
        }

        private void btnClearLoLatch_Click(object sender, EventArgs e) {
            // Clears the low side's latch.
            ClearAlarmLatch(0);
        }

        /// <summary>
        /// Clears the latch of one alarm side of the selected channel (hilo 1 high, 0 low): its
        /// mode is read and written back, which the module takes as clearing the latch.
        /// </summary>
        void ClearAlarmLatch(short hilo) {
            short type = 0;
            CmdDebug cd = new CmdDebug("Get_8K_AlarmMode_" + aiChIndex);
            // Writes only after a successful read, so a failed read sends nothing.
            if (i8KProtocol.Get_8K_AlarmMode(gIO, ref cd, aiChIndex, hilo, ref type) == 0) {
                cd = new CmdDebug("Set_8K_AlarmMode_" + aiChIndex);
                // The write result is not checked and no message is shown, and the indicators
                // change only on the next UpdateAlarmStatus.
                i8KProtocol.Set_8K_AlarmMode(gIO, ref cd, aiChIndex, hilo, type);
            }
        }

        /// <summary>
        /// Writes mode, limit and output link for the high alarm (hilo 1) in that order.
        /// </summary>
        private void btnSetHiAlarm_Click(object sender, EventArgs e) {
            short retv = -1;
            short slot, ch, type;
            float limit;
            CmdDebug cd;
            // With the output box cleared, the whole high alarm is reset, not just its output:
            // mode 0 (Disable), limit 0 and slot and channel -1.
            if (ckEnHiDOMap.Checked == false) {
                cd = new CmdDebug("Set_8K_AlarmMode_" + aiChIndex);
                // The arguments are hilo 1 for the high side and mode 0.
                retv = i8KProtocol.Set_8K_AlarmMode(gIO, ref cd, aiChIndex, (short)1, (short)0);
                cd = new CmdDebug("Set_8K_AlarmLimit_" + aiChIndex);
                retv |= i8KProtocol.Set_8K_AlarmLimit(gIO, ref cd, aiChIndex, useTypeCode, (short)1, 0.0f);
                // Reuses the CmdDebug object created for the limit write.
                retv |= i8KProtocol.Set_8K_AlarmConnection(gIO, ref cd, aiChIndex, (short)1, (short)-1, (short)-1);
            } else {
                // An empty combo gives index -1, which is sent as is; -1 for slot or channel is
                // the value that means no output link.
                type = (short)cboHiAlarmType.SelectedIndex;
                // The text is converted by Utility.Str2Float before it is sent.
                limit = Utility.Str2Float(txtHiLimit.Text);
                slot = (short)cboHiDOSlot.SelectedIndex;
                ch = (short)cboHiDOCh.SelectedIndex;
                cd = new CmdDebug("Set_8K_AlarmMode_" + aiChIndex);
                retv = i8KProtocol.Set_8K_AlarmMode(gIO, ref cd, aiChIndex, (short)1, type);
                cd = new CmdDebug("Set_8K_AlarmLimit_" + aiChIndex);
                retv |= i8KProtocol.Set_8K_AlarmLimit(gIO, ref cd, aiChIndex, useTypeCode, (short)1, limit);
                // Slot and channel come straight from the combo indexes, for example slot 2 and
                // channel 5.
                retv |= i8KProtocol.Set_8K_AlarmConnection(gIO, ref cd, aiChIndex, (short)1, slot, ch);
            }
            // retv gathers the results of the mode, limit and output link writes, so a failure of
            // any of them shows the failure message.
            if (retv != 0)
                MessageBox.Show("Set High Alarm Failed!", "Cofigure Error");
            else
                MessageBox.Show("Set High Alarm OK!", "Cofigure OK");
            // Reading back shows what the module actually stored after the write.
            GetAlarmConfig(1);
        }

        /// <summary>
        /// Same sequence as the high alarm, with hilo 0 for the low alarm.
        /// </summary>
        private void btnSetLoAlarm_Click(object sender, EventArgs e) {
            short retv = -1;
            short slot, ch, type;
            float limit;
            CmdDebug cd;
            // A cleared output box resets the low alarm to Disable, limit 0 and no output link.
            if (ckEnLoDOMap.Checked == false) {
                cd = new CmdDebug("Set_8K_AlarmMode_" + aiChIndex);
                // The arguments are hilo 0 for the low side and mode 0.
                retv = i8KProtocol.Set_8K_AlarmMode(gIO, ref cd, aiChIndex, (short)0, (short)0);
                cd = new CmdDebug("Set_8K_AlarmLimit_" + aiChIndex);
                retv |= i8KProtocol.Set_8K_AlarmLimit(gIO, ref cd, aiChIndex, useTypeCode, (short)0, 0.0f);
                // Slot and channel -1 remove any low output link.
                retv |= i8KProtocol.Set_8K_AlarmConnection(gIO, ref cd, aiChIndex, (short)0, (short)-1, (short)-1);
            } else {
                type = (short)cboLoAlarmType.SelectedIndex;
                // The low limit text is converted the same way as the high one.
                limit = Utility.Str2Float(txtLoLimit.Text);
                slot = (short)cboLoDOSlot.SelectedIndex;
                ch = (short)cboLoDOCh.SelectedIndex;
                cd = new CmdDebug("Set_8K_AlarmMode_" + aiChIndex);
                retv = i8KProtocol.Set_8K_AlarmMode(gIO, ref cd, aiChIndex, (short)0, type);
                cd = new CmdDebug("Set_8K_AlarmLimit_" + aiChIndex);
                retv |= i8KProtocol.Set_8K_AlarmLimit(gIO, ref cd, aiChIndex, useTypeCode, (short)0, limit);
                // Uses the same CmdDebug as the limit write, as the high side does.
                retv |= i8KProtocol.Set_8K_AlarmConnection(gIO, ref cd, aiChIndex, (short)0, slot, ch);
            }
            // The OR keeps any nonzero result; for example, 0 | 0 | 1 gives 1 and shows the
            // failure message.
            if (retv != 0)
                MessageBox.Show("Set Low Alarm Failed!", "Cofigure Error");
            else
                MessageBox.Show("Set Low Alarm OK!", "Cofigure OK");
            // Reads back only the low side, so the high controls keep their current values.
            GetAlarmConfig(0);
        }
    }
}

/*
 * Windows Forms dialog for a multi-port temperature-sensor module held in a CIO object. It has
 * four tabs: a configuration tab hosting a ConfigCtrl, a Temperature tab with a port/sensor tree
 * and 20 reading labels, an event log tab and an About tab. After construction and Load, the first
 * Activated event enters RunMonitor, a loop on the UI thread. The loop polls 20 channel readings
 * of the selected port and pumps messages with Application.DoEvents until runFlag is cleared by
 * Exit, Closing, a failed write or a grade-2 config event. The activated flag is shared by the
 * EventCenter handlers and the tree handlers; GetSensorMap clears it while it rescans and rebuilds
 * the tree, so config events and tree events raised by code are ignored. The combo box picks the
 * sensor list GetSensorMap reads, and the node texts it writes are parsed back by the selection
 * and export handlers, so their underscore format must stay in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace LANNOTRA
{
    public class UI_Thermometer : Form
    {
        /// <summary>
        /// Set on the first Activated event so RunMonitor is entered only once; cleared again in
        /// ConfigID and on Closing.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// Gates OnConfigEvent, OnExceptionMessage and both tree handlers; GetSensorMap and the
        /// ExpandAll steps clear it so events they cause are ignored.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Loop condition of RunMonitor; clearing it from any handler dispatched inside DoEvents
        /// ends the polling loop after the current sweep.
        /// </summary>
        private bool runFlag = false;
        private CIO gIO;
        private ConfigCtrl ioConfig;
        private bool OfflineFlag = false;
        private iniComment iniCtrl;

        /// <summary>
        /// All four support flags stay false and are only passed to the ConfigCtrl constructor.
        /// </summary>
        private bool supportParity = false;
        private bool supportDelay = false;
        private bool supportModbusEngineer = false;
        private bool supportModuleTypeCode = false;
        /// <summary>
        /// Reading labels, indexed by the channel number RunMonitor passes to the protocol for the
        /// polled port.
        /// </summary>
        private Label[] lbAI;
        private Label[] lbCH;
        /// <summary>
        /// Sensor count per AI channel from the last GetSensorMap pass, sized by module.aiCh and
        /// reallocated on each pass.
        /// </summary>
        private int[] chSensorCnt;
        /// <summary>
        /// Name and version of the executing assembly, listed by LoadVer on the About tab.
        /// </summary>
        public string assemName = String.Empty;
        public string assemVer = String.Empty;

        private System.Windows.Forms.TabControl tabUI;
        private System.Windows.Forms.TabPage tbConfiguration;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TabPage tbAI;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.CheckBox ckLogOption;
        private System.Windows.Forms.ListBox lstEvent;
        private System.Windows.Forms.Button btnSaveEvent;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.TreeView tView;
        private System.Windows.Forms.Label lbChIndex;
        private System.Windows.Forms.Label lbUpdateSensor;
        private System.Windows.Forms.ComboBox cboSensor;
        private System.Windows.Forms.Button btnExport;
        private System.ComponentModel.IContainer components = null;

        public UI_Thermometer(CIO io,bool ifOffline)
        {
            // The executing assembly's identity fills assemName and assemVer for the About list.
            System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemblyName = a.GetName();
            assemName = assemblyName.Name;
            assemVer = assemblyName.Version.ToString();
            InitializeComponent();

            // Handlers are attached to EventCenter's events here and detached in
            // UI_Thermometer_Closing; without the detach the type-level events would keep calling
            // into the closed form.
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
             
            try
            {
                gIO = io;
                OfflineFlag = ifOffline;
                // gIO must be set first, because ConfigID reads gIO rather than its io parameter
                // for the remote, debug and auto-config checks.
                ConfigID(gIO, OfflineFlag);
                // Twenty label pairs are created whatever module.aiCh is, matching the 20 channels
                // RunMonitor polls.
                InitAI(20);
                // LoadVer reads ioConfig, so it has to follow ConfigID.
                LoadVer();

                // Sized by the module's AI channel count, unlike the 20-element label and Sensor
                // arrays.
                chSensorCnt = new int[gIO.module.aiCh];

                // Fills every slot of the four Sensor arrays so none is left null.
                for (int i = 0; i < 20; i++)
                {
                    p0Sensor[i] = new Sensor();
                    p1Sensor[i] = new Sensor();
                    p2Sensor[i] = new Sensor();
                    p3Sensor[i] = new Sensor();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Embeds a ConfigCtrl in the configuration tab and adds an iniComment panel above the
        /// write button for remote or slotted modules that are not ru87K. It also drops the Event
        /// Log tab when debugging is off and disables the write button for auto-configured modules
        /// that are online.
        /// </summary>
        private void ConfigID(CIO io, bool ifOffline)
        {
            ioConfig = new ConfigCtrl(io, ifOffline, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
            tbConfiguration.Controls.Add(ioConfig);

            // A slotLocate of 0 or more counts as slotted, so a local module in a slot gets the
            // iniComment panel as well.
            if ((gIO.isRemote || (gIO.slotLocate >= 0)) && (gIO.module.ru87K == false))
            {
                iniCtrl = new iniComment(gIO);
                tabUI.TabPages[0].Controls.Add(iniCtrl);
                // The panel's top is the button's top minus the button height minus 10; with the
                // designer's 283 and 27 it sits at y 246.
                iniCtrl.Location = new Point(btnSetting.Left, btnSetting.Top - btnSetting.Height - 10);
                btnSetting.Width = iniCtrl.Width;
                btnSetting.Text = "Write Configurations to I/O Module";
            }

            activated = false;
            frmActivated = false;
            // With ifDebug 0 the Event Log page is removed; the loop finds its index by name,
            // which is 2 in the designer's tab order.
            if (gIO.ifDebug == 0)
            {
                int count = 0;
                foreach (TabPage tp in this.tabUI.TabPages)
                {
                    if (tp.Name == "tbEvent")
                        break;
                    else
                        count++;
                }
                tabUI.TabPages.RemoveAt(count);
            }
            if (gIO.module.autoConfig && !gIO.isOffline)
            {
                btnSetting.Enabled = false;
            }
        }
        /// <summary>
        /// Each line pairs a component name with its version; ioConfig must already exist.
        /// </summary>
        private void LoadVer()
        {

            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(this.ioConfig.assemName + ".dll Version :" + this.ioConfig.assemVer);
        }
        /// <summary>
        /// Lays out aiCh caption/value label pairs in one column for 10 or fewer, otherwise in
        /// columns of aiCh/2 rows. For aiCh 20, rows is 10 and yStep 27, so channel 13 lands in
        /// column 13/10 = 1 and row 13%10 = 3, at x offset 330 and y 40 + 3*27 = 121.
        /// </summary>
        private void InitAI(int aiCh)
        {
            int columnStep = 330;
            int left;
            int top = 40;
            int yStep;
            int rows;
            // Integer division: an odd count like 15 gives 7 rows, so channel 14 falls in a third
            // column (14/7 = 2).
            if (aiCh <= 10)
                rows = aiCh;
            else
                rows = aiCh / 2;

            
            if (aiCh == 10 || aiCh == 20)
                yStep = 27;
            else
                yStep = 30;


            lbCH = new Label[aiCh];
            lbAI = new Label[aiCh];
            for (int ch = 0; ch < aiCh; ch++)
            {
                lbCH[ch] = new Label();
                lbAI[ch] = new Label();
            }
            for (int ch = 0; ch < aiCh; ch++)
            {
                //############################################config in tab1 
                left = tView.Left + tView.Width + 10;
                lbCH[ch].Width = 60;
                lbCH[ch].Height = 22;
                lbCH[ch].Name = "AI_CH" + ch.ToString();
                lbCH[ch].Text = string.Format("Sensor:{0:D2}",ch);
                
                // Column is ch / rows and row is ch % rows; with the designer's tView (left 3,
                // width 334) the caption column starts at x 347.
                lbCH[ch].Location = new Point(left + ch / rows * columnStep, top + (ch % rows) * yStep);
                tbAI.Controls.Add(lbCH[ch]);
                
                // The value label starts 65 pixels right of its caption (60 width plus 5), e.g. x
                // 412 in the first column.
                left = left + lbCH[ch].Width+5;
                lbAI[ch].Width = 140;
                lbAI[ch].Height = 22;
                lbAI[ch].Name = "AI" + ch.ToString();
                lbAI[ch].Text = ("CH:" + ch.ToString());
                lbAI[ch].ForeColor = Color.Black;
                lbAI[ch].BackColor = Color.White;

                lbAI[ch].Location = new Point(left + ch / rows * columnStep, top + (ch % rows) * yStep);
                tbAI.Controls.Add(lbAI[ch]);
                //#################################config finish
            }
        }
        /// <summary>
        /// MessageBox.Show takes text then caption, so exceptionSource becomes the body and msg the
        /// title.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, String msg)
        {
            if (activated)
                MessageBox.Show(exceptionSource, msg);
        }
        /// <summary>
        /// Routes EventCenter config messages by grade, and only while activated, so messages
        /// raised during GetSensorMap or after Closing are dropped.
        /// </summary>
        private void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case 0:
                    // Grade 0 reaches the event list only when "Log All Commands" is checked;
                    // grade 4 is never listed; both set the status bar.
                    case 4:
                        if (ckLogOption.Checked)
                        {
                            if (grade == 0)
                                lstEvent.Items.Add(title + "==>" + message);
                        }
                        statusBar.Text = title + "==>" + message;
                        break;
                    case 1:
                        MessageBox.Show(message, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    // Grade 2 ends the session: runFlag is cleared so RunMonitor's loop stops, and
                    // the form closes.
                    case 2:
                        if (ckLogOption.Checked)
                            lstEvent.Items.Add(title + "==>" + message);
                        MessageBox.Show(Var.communicationConfigInfo, message);
                        runFlag = false;
                        this.Close();
                        break;
                    case 3:
                        lstEvent.Items.Add(title + "==>" + message);
                        MessageBox.Show(Var.communicationConfigError, message);
                        break;
                    case 5:
                        MessageBox.Show(Var.possibleInitConfigInfo, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 6:
                        MessageBox.Show(Var.ZTConfigInfo, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                }
                // Pumps pending messages so the status bar and list repaint; grades not matched
                // above still reach this call.
                Application.DoEvents();
            }
        }
        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote)
            {
            }
        }
        /// <summary>
        /// Read through gIO.module; ID also tags saved log lines and starts the window title.
        /// </summary>
        public string ID
        {
            get { return gIO.module.ID; }
        }
        public short DOCh
        {
            get { return gIO.module.doCh; }
        }
        public short DICh
        {
            get { return gIO.module.diCh; }
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            this.lstEvent.Items.Clear();
        }

        /// <summary>
        /// Each list line goes to Document.TLog under the module ID; a failure is reported through
        /// EventCenter.Raise instead of being thrown.
        /// </summary>
        private void btnSaveEvent_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < lstEvent.Items.Count; i++)
                {
                    Document.TLog(ID, lstEvent.Items[i].ToString());
                }
                statusBar.Text = "Save Event Log OK";
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveEventMessage");
            }
        }

        /// <summary>
        /// A nonzero return from UpdateModuleConfig stops the monitor loop and closes the form.
        /// Only on success is ToRemote called, for remote modules that got an iniCtrl in ConfigID.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            short rtn = ioConfig.UpdateModuleConfig(64);
             if (rtn != 0)
             {
                 runFlag = false;
                 this.Close();
                 return;
             }

            if (gIO.isRemote && iniCtrl != null)
                iniCtrl.ToRemote();
        }
        /// <summary>
        /// The title shows this value as four uppercase hex digits, e.g. 258 gives "0102".
        /// </summary>
        public int Firmware
        {
            get { return Utility.ToFirmware(gIO.module.Firmware); }
        }
  
        /// <summary>
        /// Selecting index 1 fires cboSensor_SelectedIndexChanged, which loads the assigned sensor
        /// list into the tree before the form is first shown; GetSensorMap leaves activated true
        /// afterwards.
        /// </summary>
        private void UI_Thermometer_Load(object sender, EventArgs e)
        {
            try
            {
                cboSensor.SelectedIndex = 1;
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at FormLoad");
            }
            // Remote modules show firmware plus the offline tag, local offline ones only the ID,
            // online local ones the ID and firmware.
            if (gIO.isRemote)
                this.Text = this.ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            else
            {
                if (gIO.isOffline && !gIO.isRemote)
                    this.Text = ID + " [Offline Configuration]";
                else
                    this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";
            }
        }

        /// <summary>
        /// Only the first activation starts monitoring. RunMonitor does not return until runFlag is
        /// cleared, so this handler stays on the stack while DoEvents dispatches later UI events.
        /// Later Activated events are turned away by frmActivated.
        /// </summary>
        private void UI_Thermometer_Activated(object sender, EventArgs e)
        {
            if (!frmActivated)
            {
                frmActivated = true;
                runFlag = true;
                activated = true;
                try
                {
                    RunMonitor();
                }
                catch (Exception ex)
                {
                    runFlag = false;
                }
                
            }
        }
            
        
        /// <summary>
        /// Polls channels 0 to 19 of selectedPort in turn, writing each reading or "Error" into
        /// lbAI, then pumps messages once per sweep. selectedPort may change between sweeps through
        /// the tree handlers. An exception shows the channel reached and the loop continues with
        /// the next sweep.
        /// </summary>
        private void RunMonitor()
        {
            short rtn = 0;
            int ch = 0;
            float aiValue=0;
            // One CmdDebug object is reused for every request of every sweep.
            CmdDebug cmdDebug = new CmdDebug("Get Sensor Data");

            while (runFlag)
            {
                try
                {
                    for (ch = 0; ch < 20; ch++)
                    {

                        rtn = AIProtocol.GetCH_SensorAI(gIO, ref cmdDebug, selectedPort, ch, ref aiValue);
                        if (rtn == 0)
                        {
                            // The format pads to three integer digits and two decimals, e.g. 23.5
                            // gives "023.50" and 123.456 gives "123.46".
                            this.lbAI[ch].Text = string.Format("{0:000.00}", aiValue);
                        }
                        else
                        {
                            this.lbAI[ch].Text = "Error";
                        }
                    } //end for
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "RunMonitor Exception happened at Step " + ch);
                }
              
            }//end while
        }

        /// <summary>
        /// Stops the loop and clears both flags before the form goes, then detaches the handlers
        /// attached in the constructor.
        /// </summary>
        private void UI_Thermometer_Closing(object sender, CancelEventArgs e)
        {
            runFlag = false;
            activated = false;
            frmActivated = false;
            // Removing a freshly built delegate works because delegate equality compares target
            // and method.
            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);   
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            runFlag = false;
            this.Close();
        }

        /// <summary>
        /// Port whose channels RunMonitor reads; set from the index of an expanded or selected port
        /// node.
        /// </summary>
        private int selectedPort = 0;

        /// <summary>
        /// Four 20-slot Sensor arrays, each slot filled in the constructor.
        /// </summary>
        private Sensor[] p0Sensor = new Sensor[20];
        private Sensor[] p1Sensor = new Sensor[20];
        private Sensor[] p2Sensor = new Sensor[20];
        private Sensor[] p3Sensor = new Sensor[20];
        //######################################Combox event        
        private void cboSensor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index meaning follows the combo item order: 0 new sensors, 1 assigned sensors, 2
            // assign all new, 3 remove all assigned.
            int newChangeType= this.cboSensor.SelectedIndex;
            // Bulk actions end by switching the combo to a listing index, which raises this
            // handler again after a pause on the UI thread. Index 2 assigns and then lists
            // assigned sensors through index 1; index 3 removes and then lists new sensors through
            // index 0.
            if (newChangeType == 2)
            {
                GetSensorMap(0, true);
                System.Threading.Thread.Sleep(500);
                cboSensor.SelectedIndex = 1;
            }
            else if (newChangeType == 3)
            {
                GetSensorMap(1, true);
                System.Threading.Thread.Sleep(2000);
                cboSensor.SelectedIndex = 0;
            }
            else 
            {
                // Indexes 0 and 1 only list; an index of -1 rescans and leaves bare port nodes,
                // since no case in GetSensorMap matches.
                GetSensorMap(newChangeType, false);
            }

           
        }

        /// <summary>
        /// Sends a rescan for each AI channel with a 300 ms pause after each, so a full pass takes
        /// 300 ms times module.aiCh.
        /// </summary>
        private void RescanPort()
        {
            for (int ch = 0; ch < gIO.module.aiCh; ch++)
            {
                CmdDebug cmdDebug = new CmdDebug("Scan Sensor " + ch.ToString());
                AIProtocol.ReScanCH_Sensor(gIO, ref cmdDebug, ch);
                Thread.Sleep(300);

            }
        }
        /// <summary>
        /// Rescans, then rebuilds the tree with one port node per AI channel and child nodes for
        /// the chosen list: 0 new, 1 assigned, 2 removed. With setnewAsDefault, case 0 assigns each
        /// listed new sensor and case 1 removes each listed assigned one. activated stays false
        /// throughout and is set true at the end even if it was false on entry.
        /// </summary>
        private void GetSensorMap(int selection, bool setnewAsDefault)
        {
            short rtn = 0;
            ushort sensorCnt = 0;
            activated = false;
            RescanPort();
            tView.Nodes.Clear();
            chSensorCnt = new int[gIO.module.aiCh];
            for (int ch = 0; ch < gIO.module.aiCh; ch++)
            {
                // The text contains "Port", which tView_AfterSelect uses to recognise port nodes.
                tView.Nodes.Add("Port_ " + ch.ToString());
                CmdDebug cmdDebug = new CmdDebug("Get Sensor Cnt");

                switch (selection)
                {
                    case 0: //"Get all undefined sensor SN list"
                        // If the count request fails, the port node stays empty and chSensorCnt
                        // keeps 0 for that channel.
                        rtn = AIProtocol.GetCH_NewSensorCount(gIO, ref cmdDebug, ch, ref sensorCnt);
                        if (rtn == 0)
                        {
                            String sensorNo = string.Empty;
                            chSensorCnt[ch] = sensorCnt;
                            for ( ushort sensor = 0; sensor < sensorCnt; sensor++)
                            {
                                cmdDebug = new CmdDebug("Get Undefined Sensor SerialNo");
                                rtn = AIProtocol.GetCH_NewSensorSerialNo(gIO, ref cmdDebug, ch, sensor, ref sensorNo);
                                // Child text is kind_Sensor_index_serial; splitting on '_' gives
                                // the index at [2] and the serial at [3], which tView_AfterSelect
                                // and btnExport_Click read back.
                                tView.Nodes[ch].Nodes.Add("Undefined_Sensor_" + sensor.ToString() + "_" + sensorNo);
                                // Undefined entries are listed whatever their serial, but one with
                                // the all-F serial is not assigned; both index arguments passed
                                // are the list position.
                                if ((sensorNo != "FFFFFFFFFFFFFFFF")&&(setnewAsDefault))
                                {
                                    //Assigne as defaut
                                    rtn = AIProtocol.AssignedCH_SensorIndex(gIO, ref cmdDebug,ch,sensor,sensor);


                                }
                            }
                            // The button text set here decides which file name btnExport_Click
                            // offers.
                            this.btnExport.Text = "Export Un-Assigned Sensor";
                           
                        }

                        break;
                    case 1://"Get Assigned sensor SN list":
                        rtn = AIProtocol.GetCH_SensorCnt(gIO, ref cmdDebug, ch, ref sensorCnt);
                        if (rtn == 0)
                        {
                            String sensorNo = string.Empty;
                            chSensorCnt[ch] = sensorCnt;
                            for (ushort sensor = 0; sensor < sensorCnt; sensor++)
                            {
                                cmdDebug = new CmdDebug("Get Sensor SerialNo");
                                rtn = AIProtocol.GetCH_SensorSerialNo(gIO, ref cmdDebug, ch, sensor, ref sensorNo);
                                // Assigned and removed lists skip the all-F serial, and the
                                // removal in this case runs only for sensors it lists.
                                if (sensorNo != "FFFFFFFFFFFFFFFF")
                                {
                                    tView.Nodes[ch].Nodes.Add("Assigned_Sensor_" + sensor.ToString() + "_" + sensorNo);
                                    if (setnewAsDefault)
                                    {
                                        //Remove Defaut sensor
                                        rtn = AIProtocol.RemoveCH_SensorIndex(gIO, ref cmdDebug, ch, sensor);


                                    }
                                }
                            }
                            this.btnExport.Text = "Export Assigned Sensor";
                        }
                        break;
                    // This case leaves btnExport's text unchanged.
                    case 2://"Get removed sensor SN list":
                        rtn = AIProtocol.GetCH_RemoveSensorCount(gIO, ref cmdDebug, ch, ref sensorCnt);
                        if (rtn == 0)
                        {
                            String sensorNo = string.Empty;
                            chSensorCnt[ch] = sensorCnt;
                            for (ushort sensor = 0; sensor < sensorCnt; sensor++)
                            {
                                cmdDebug = new CmdDebug("Get Removed Sensor SerialNo");
                                rtn = AIProtocol.GetCH_RemovedSensorSerialNo(gIO, ref cmdDebug, ch, sensor, ref sensorNo);
                                if (sensorNo != "FFFFFFFFFFFFFFFF")
                                    tView.Nodes[ch].Nodes.Add("Removed_Sensor_" + sensor.ToString() + "_" + sensorNo);
                            }
                        }
                        break;
                }
            }
            activated = true;
        }
    

        private void UpdateSensorData(int port, int index, bool flag)
        {
            switch (port)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
            }
        }

        #region Click Event
        /// <summary>
        /// Expanding a port makes it the port the monitor polls. The activated flag is held off
        /// around the change; an expansion made by code while it is off leaves the polled port.
        /// </summary>
        private void tView_AfterExpand(object sender, TreeViewEventArgs e)
        {
             if (!activated)
                 return;
             activated = false;
             selectedPort = e.Node.Index;
             this.lbChIndex.Text = "Select " + e.Node.Text; 
             activated = true;
        }

        /// <summary>
        /// Port nodes set the polled port. Sensor nodes open frmSensor for the parsed sensor, then
        /// the same list is reloaded and expanded with activated held off so the expand events
        /// leave selectedPort alone. Removed nodes contain neither keyword and do nothing.
        /// </summary>
        private void tView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (activated)
            {
                Sensor s = new Sensor();
                if (e.Node.Text.IndexOf("Port") >= 0)  //CH level
                {
                    selectedPort = e.Node.Index;
                    this.lbChIndex.Text = "Select " + e.Node.Text; 
                }
                else if (e.Node.Text.IndexOf("Undefined") >= 0) //Un assigned sensor
                {
                    s.SensorStat = (int)SensorStatus.Undefined;
                    string[] split = e.Node.Text.Split('_');
                    // E.g. "Assigned_Sensor_3_" followed by a serial gives TempIndex 3 and the
                    // serial from field 3.
                    s.SerialNo = split[3];
                    s.TempIndex = Convert.ToUInt16(split[2]);
                    // The port passed on is the parent node's index, the same numbering
                    // GetSensorMap uses for channels.
                    frmSensor fs = new frmSensor(gIO, e.Node.Parent.Index, s);
                    fs.ShowDialog();
                    // ShowDialog blocks until the sensor dialog closes, so the list is reloaded
                    // only after its changes.
                    GetSensorMap(0, false);
                    activated = false;
                    tView.ExpandAll();
                    activated = true;
                }
                else if (e.Node.Text.IndexOf("Assigned") >= 0) //Assigned sensor
                {
                    s.SensorStat = (int)SensorStatus.Defined;

                    string[] split = e.Node.Text.Split('_');
                    s.SerialNo = split[3];
                    s.TempIndex = Convert.ToUInt16(split[2]);
                    frmSensor fs = new frmSensor(gIO, e.Node.Parent.Index, s);
                    fs.ShowDialog();
                    GetSensorMap(1, false);
                    activated = false;
                    tView.ExpandAll();
                    activated = true;
                }
            }
        }

        /// <summary>
        /// Writes a CSV of every sensor child node in the tree, header first. Rows look the same
        /// for both lists; only the suggested file name follows btnExport's text.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            List<String> SednsorTable = new List<String>();
            SednsorTable.Add("Port,Sensor Index,Serial Number");

            string[] split;
            string dir= FileUtil.GetAppPath() + "Cmd_Config\\";
            SaveFileDialog fileDlg = new SaveFileDialog();
            fileDlg.Filter = "CSV files (*.csv)|*.CSV" ;
            fileDlg.InitialDirectory = dir;

            if (this.btnExport.Text == "Export Assigned Sensor")
            {
             
                foreach (TreeNode n in tView.Nodes)
                {
                    if (n.Nodes.Count > 0)
                    {
                        foreach (TreeNode cn in n.Nodes)
                        {
                            split = cn.Text.Split('_');
                            // Port "Port_ 0" with child "Assigned_Sensor_3_" plus a serial gives
                            // the row "Port_ 0,Sensor[3], " plus the serial; the port text has no
                            // comma, so each row keeps three fields.
                            SednsorTable.Add(n.Text + "," + split[1]+"["+split[2]+"], "+ split[3]);
                        }
                        // The default name is set only when some port has sensors, and uses the
                        // module ID with the network address in hex, e.g. 26 gives "1A".
                        fileDlg.FileName = gIO.module.ID + "_AA_" + gIO.netAddress.ToString("X") + "_Assigned_Sensor.csv";
                    }

                }
            }
            else {
                foreach (TreeNode n in tView.Nodes)
                {
                    if (n.Nodes.Count > 0)
                    {
                        foreach (TreeNode cn in n.Nodes)
                        {
                            split = cn.Text.Split('_');
                            SednsorTable.Add(n.Text + "," + split[1] + "[" + split[2] + "], " + split[3]);

                        }
                        fileDlg.FileName = gIO.module.ID + "_AA_" + gIO.netAddress.ToString("X") + "_Un-Define_Sensor.csv";
                    }

                }
            }

            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                string name = fileDlg.FileName;

                // Splits the chosen path at its last backslash: "C:\logs\a.csv" gives file "a.csv"
                // and folder "C:\logs\".
                string[] filenames = name.Split('\\');
                string filename = filenames[filenames.Length - 1];
                dir = fileDlg.FileName.Substring(0, fileDlg.FileName.Length - filename.Length);


                // The file is opened for overwrite and receives the whole list, header included.
                Log sensorCSV = new Log(dir, filename);
                sensorCSV.OpenOverwrite("");
                sensorCSV.Overwrite(SednsorTable); 
            }
        }

        private void UI_Thermometer_Deactivate(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Disposes the designer component container, then the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The cboSensor item order fixes the index meanings used in
        /// cboSensor_SelectedIndexChanged, and the tab order puts Event Log at index 2 for
        /// ConfigID. btnExport's initial text selects the assigned file name until a new-sensor
        /// list is loaded.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabUI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.btnSetting = new System.Windows.Forms.Button();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.btnExport = new System.Windows.Forms.Button();
            this.lbUpdateSensor = new System.Windows.Forms.Label();
            this.cboSensor = new System.Windows.Forms.ComboBox();
            this.lbChIndex = new System.Windows.Forms.Label();
            this.tView = new System.Windows.Forms.TreeView();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.ckLogOption = new System.Windows.Forms.CheckBox();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.tabUI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAI.SuspendLayout();
            this.tbEvent.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabUI
            // 
            this.tabUI.Controls.Add(this.tbConfiguration);
            this.tabUI.Controls.Add(this.tbAI);
            this.tabUI.Controls.Add(this.tbEvent);
            this.tabUI.Controls.Add(this.tbAbout);
            this.tabUI.Location = new System.Drawing.Point(3, 3);
            this.tabUI.Name = "tabUI";
            this.tabUI.SelectedIndex = 0;
            this.tabUI.Size = new System.Drawing.Size(930, 395);
            this.tabUI.TabIndex = 64;
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(922, 366);
            this.tbConfiguration.Text = "Configuration";
            // 
            // btnSetting
            // 
            this.btnSetting.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnSetting.Location = new System.Drawing.Point(305, 283);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(234, 27);
            this.btnSetting.TabIndex = 106;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // tbAI
            // 
            this.tbAI.Controls.Add(this.btnExport);
            this.tbAI.Controls.Add(this.lbUpdateSensor);
            this.tbAI.Controls.Add(this.cboSensor);
            this.tbAI.Controls.Add(this.lbChIndex);
            this.tbAI.Controls.Add(this.tView);
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(922, 366);
            this.tbAI.Text = "Temperature";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(362, 332);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(254, 28);
            this.btnExport.TabIndex = 73;
            this.btnExport.Text = "Export Assigned Sensor";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // lbUpdateSensor
            // 
            this.lbUpdateSensor.Location = new System.Drawing.Point(3, 337);
            this.lbUpdateSensor.Name = "lbUpdateSensor";
            this.lbUpdateSensor.Size = new System.Drawing.Size(112, 16);
            this.lbUpdateSensor.Text = "Update Selection";
            // 
            // cboSensor
            // 
            this.cboSensor.Items.AddRange(new object[] {
            "Update new sensor",
            "Update assigned sensor",
            "Assign all new sensors as default ",
            "Remove all assigned sensors"});
            this.cboSensor.Location = new System.Drawing.Point(121, 337);
            this.cboSensor.Name = "cboSensor";
            this.cboSensor.Size = new System.Drawing.Size(210, 23);
            this.cboSensor.TabIndex = 71;
            this.cboSensor.SelectedIndexChanged += new System.EventHandler(this.cboSensor_SelectedIndexChanged);
            // 
            // lbChIndex
            // 
            this.lbChIndex.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbChIndex.Location = new System.Drawing.Point(343, 6);
            this.lbChIndex.Name = "lbChIndex";
            this.lbChIndex.Size = new System.Drawing.Size(119, 20);
            this.lbChIndex.Text = "Select CH:0";
            // 
            // tView
            // 
            this.tView.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.tView.Location = new System.Drawing.Point(3, 6);
            this.tView.Name = "tView";
            this.tView.Size = new System.Drawing.Size(334, 325);
            this.tView.TabIndex = 10;
            this.tView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tView_AfterSelect);
            this.tView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tView_AfterExpand);
            // 
            // tbEvent
            // 
            this.tbEvent.Controls.Add(this.ckLogOption);
            this.tbEvent.Controls.Add(this.lstEvent);
            this.tbEvent.Controls.Add(this.btnSaveEvent);
            this.tbEvent.Controls.Add(this.btnClear);
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(922, 366);
            this.tbEvent.Text = "Event Log";
            // 
            // ckLogOption
            // 
            this.ckLogOption.Location = new System.Drawing.Point(315, 332);
            this.ckLogOption.Name = "ckLogOption";
            this.ckLogOption.Size = new System.Drawing.Size(147, 15);
            this.ckLogOption.TabIndex = 110;
            this.ckLogOption.Text = "Log All Commands";
            // 
            // lstEvent
            // 
            this.lstEvent.Location = new System.Drawing.Point(3, 3);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(950, 322);
            this.lstEvent.TabIndex = 109;
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Location = new System.Drawing.Point(3, 330);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(177, 23);
            this.btnSaveEvent.TabIndex = 108;
            this.btnSaveEvent.Text = "Save to path\\log_report\\";
            this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(198, 329);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(102, 23);
            this.btnClear.TabIndex = 107;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(922, 366);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(8, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(945, 338);
            this.lstAbout.TabIndex = 0;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 454);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(937, 24);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(0, 420);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(88, 28);
            this.btnExit.TabIndex = 63;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(0, 404);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(933, 10);
            // 
            // UI_Thermometer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(937, 478);
            this.Controls.Add(this.tabUI);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.pBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UI_Thermometer";
            this.Text = "UI_Thermometer";
            this.Deactivate += new System.EventHandler(this.UI_Thermometer_Deactivate);
            this.Load += new System.EventHandler(this.UI_Thermometer_Load);
            this.Activated += new System.EventHandler(this.UI_Thermometer_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.UI_Thermometer_Closing);
            this.tabUI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAI.ResumeLayout(false);
            this.tbEvent.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

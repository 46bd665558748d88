/*
 * Hosts one module's configuration and power-train (fan) controller page, wiring a ConfigCtrl into
 * the first tab and four rows of fan combos to AOProtocol reads and writes. The constructor
 * subscribes to EventCenter events and builds the configuration control; Load fills each channel
 * row from the module; the first Activated event then sits in a polling loop driven by runFlag
 * until Exit, a closing config event or Closing clears it. Closing optionally saves a command log
 * and unsubscribes the handlers added in the constructor. When OfflineFlag is set, fan rows are
 * never read from or written to the module.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;


using System.Threading;

namespace LANNOTRA
{
    public partial class frmPTO : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// Assembly name and version of this form's own assembly, shown first in the About list.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// Set on the first Activated event; gates OnConfigEvent and keeps the monitor loop from
        /// being started twice.
        /// </summary>
        private bool frmActivated = false;
        /// <summary>
        /// Gates OnExceptionMessage, so exception pop-ups appear only while the form is active.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// Keeps RunMonitor looping; clearing it is the only way that loop ends.
        /// </summary>
        private bool runFlag = false;
        private bool OfflineFlag = false;

                
        /// <summary>
        /// Filled by ConfigCtrl.GetConfig through a ref argument in ConfigID.
        /// </summary>
        private byte useTT = 0;
               
        private byte useFF = 0;
        
        /// <summary>
        /// Passed to the ConfigCtrl constructor in ConfigID.
        /// </summary>
        private bool supportParity = true;
        private bool supportDelay = true;

        /// <summary>
        /// The module this form talks to; each open frmPTO keeps its own.
        /// </summary>
        private CIO gIO;
               
        public frmPTO(CIO io, bool ifOffline)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = asm.GetName();
            assemName = assemblyName.Name;
            assemVer = assemblyName.Version.ToString();

            gIO = io;
            activated = false; frmActivated = false;
            // OfflineFlag is assigned after this but before ConfigID, which passes it to
            // ConfigCtrl, so that order must hold.
            InitializeComponent();

            // Each subscription here is removed in frmPTO_Closing; removing with a new delegate
            // works because delegates compare equal on target and method.
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            
            try
            {
                OfflineFlag= ifOffline;
               
                ConfigID();
                
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }


        private void ConfigID()
        {   
            
            try
            {
                string id = gIO.module.ID;
                int fw = Firmware;

                supportDelay = true;

                // The configuration control is created at run time and added to the first tab
                // page, the Configuration tab.
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, false, false);
                this.tab84.TabPages[0].Controls.Add(ioConfig);

                ioConfig.GetConfig(ref useTT, ref useFF);

                // With debugging off, the Event Log tab is removed; the designer adds it third, so
                // the search stops at index 2.
                int i;
                if (gIO.ifDebug == 0)
                {
                    i = 0;
                    foreach (TabPage tabPage in tab84.TabPages)
                    {
                        if (tabPage.Name == "tbEvent") break;
                        i++;
                    }
                    tab84.TabPages.RemoveAt(i);
                }

            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "ConfigID failed ");
            }
        }

      
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // Clearing runFlag lets the RunMonitor loop started in frmPTO_Activated return before
            // the form closes.
            runFlag = false;
            activated = false;
            this.Close();

        }

        
  
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            try
            {
                byte tab = 0;

                short exit=0;

                // Tab 0 is passed to ConfigCtrl.UpdateModuleConfig; any nonzero result stops the
                // monitor loop and closes the form.
                exit=ioConfig.UpdateModuleConfig(tab);
                
                if (exit != 0)
                {
                    runFlag = false;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Show type code error");
            }
        }

      
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (this.activated)
            {
                // The first argument becomes the box text and the second its caption.
                MessageBox.Show(exceptionSource, msg);
            }
        }

        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote == true)
            {
                
            }
        }

        /// <summary>
        /// Grades choose the reaction: 0 and 4 update the status bar (0 also logs when Log All
        /// Commands is checked), 1, 3 and 5 show a box and always log, and 2 may log, shows a box,
        /// then stops the loop and closes; other grades are ignored, as is every event before the
        /// first activation.
        /// </summary>
        private void OnConfigEvent(int grade, string title, string message)
        {
            if (frmActivated == true)
            {
                switch (grade)
                {
                    case 0:
                        
                        if (ckLogOption.Checked == true)
                        {

                            if (grade == 0) this.lstEvent.Items.Add(title + "==>" + message);
                            
                        }
                        this.statusBar.Text = title + "==>" + message;
                        break;
                    case 1:
                        MessageBox.Show(message, title);
                        this.lstEvent.Items.Add(title + "==>" + message);
                        break;

                    case 2:
                        if (ckLogOption.Checked == true)
                        {
                            this.lstEvent.Items.Add(title + "==>" + message);
                            
                        }
                        MessageBox.Show(Var.communicationConfigInfo, message);
                        runFlag = false;
                        this.Close();
                        break;

                    case 3:
                        this.lstEvent.Items.Add(title + "==>" + message);
                        MessageBox.Show(Var.communicationConfigError, message);

                        break;

                    case 4:

                        this.statusBar.Text = title + "==>" + message;
                        break;
                    case 5:
                        MessageBox.Show(Var.possibleInitConfigInfo, title);
                        this.lstEvent.Items.Add(title + "==>" + message);
                        break;

                }
            }
        }
             
        
        private void LoadVer()
        {
                       
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
            
        }

        /// <summary>
        /// Reads every analog-output channel into its row; the row arrays in GetPTO hold four
        /// entries, so AOCh must be at most 4 and a failing channel stops the loop through the
        /// catch below.
        /// </summary>
        private void frmPTO_Load(object sender, System.EventArgs e)
        {

            try
            {
                activated = false;
                LoadVer();
                
                for (short iCh = 0; iCh < AOCh; iCh++)
                {
                    GetPTO(iCh);
                } 
                    Thread.Sleep(100);

                
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at FormLoad");
            }

            // Firmware is printed as four upper-case hex digits, so 258 shows as "0102"; remote
            // modules also get the offline label, local offline ones get only the ID.
            if (gIO.isRemote)
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            else
            {
                if (gIO.isOffline && !gIO.isRemote)
                    this.Text = ID + " [Offline Configuration]";
                else
                    this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";
            }
            this.tab84.SelectedIndex = 0;
            EventCenter.ActivatedEvent(this.ID, this.Handle);
        }
        
    
        private void frmPTO_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            activated = false; frmActivated = false;
            if (Utility.LogProtocol == true)
            {
                // The log file is named from the ID and four-digit hex firmware, for example an ID
                // of M1 with firmware 258 gives "M1_0102.csv".
                gIO.SaveServiceCmd(Document.logPath, ID + "_" + Firmware.ToString("X4") + ".csv", ID);
                ModTable.UpdateModbusRegisterSupportModuleList();
            }
            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
        }

        /// <summary>
        /// Module values are read through gIO on each access, never cached by the form.
        /// </summary>
        public int Firmware
        {
            get
            {
                return Utility.ToFirmware(gIO.module.Firmware);
            }
        }

        public string ID
        {
            get
            {
                return gIO.module.ID;
            }
        }

        public Int16 DOCh
        {
            get
            {
                return gIO.module.doCh;
            }
        }

        public Int16 DICh
        {
            get
            {
                return gIO.module.diCh;
            }
        }

        public Int16 AICh
        {
            get
            {
                return gIO.module.aiCh;
            }
        }

        public Int16 AOCh
        {
            get
            {
                return gIO.module.aoCh;
            }
        }
        public Int16 CommunicationInterface
        {
            get
            {
                return gIO.useInterface;
            }
        }

        public Int16 Comport
        {
            get
            {
                return gIO.usePort;
            }
        }

       
        /// <summary>
        /// Runs only on the first activation; RunMonitor does not return until runFlag is cleared,
        /// so this handler stays on the stack while the form is used.
        /// </summary>
        private void frmPTO_Activated(object sender, System.EventArgs e)
        {
            if (frmActivated == false)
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
                    EventCenter.Raise(ex.Message, "RunMonitor failed ");
                    runFlag = false;
                }
            }
        }
        /// <summary>
        /// A nested message loop: every 100 ms it pumps pending window messages with
        /// Application.DoEvents so the form keeps responding while this call blocks.
        /// </summary>
        private void RunMonitor()
        {
            while (runFlag != false)
            {
                System.Threading.Thread.Sleep(100);

                Application.DoEvents();

               
            }
        }

              
        /// <summary>
        /// Shared Click handler for the four Set buttons; each button's Tag names its row, for
        /// example btnFAN2 has Tag "2" and reads cboFAN2, cboDir2, cboRate2 and cboL2.
        /// </summary>
        private void SetFAN(object sender, System.EventArgs e)
        {
            short exit= 0;
            ComboBox[] cboFANBuff = { cboFAN0, cboFAN1, cboFAN2, cboFAN3 };
            ComboBox[] cboDir = { cboDir0, cboDir1, cboDir2, cboDir3 };
            ComboBox[] cboRate = { cboRate0, cboRate1, cboRate2, cboRate3 };
            ComboBox[] cboL = { cboL0, cboL1, cboL2, cboL3 };

            short index = 0;
            short fanId=0;
            short dir=0;
            short rate=0;
            short light=0;
            

            index = short.Parse(((Button)sender).Tag.ToString());

            // Each combo's items run in value order from 0, so SelectedIndex is the value sent:
            // fan ID 0-15, direction 0 Forward or 1 Backward, rate 0-7, light 0 OFF or 1 ON; an
            // empty selection gives -1.
            fanId = (short)cboFANBuff[index].SelectedIndex;
            dir = (short)cboDir[index].SelectedIndex;
            rate = (short)cboRate[index].SelectedIndex;
            light = (short)cboL[index].SelectedIndex;

            CmdDebug cmdDebug = new CmdDebug("ClearCnt");

            // Offline, the row is neither sent nor read back.
            if (OfflineFlag == false)
            {
                try
                {
                    exit = AOProtocol.SetPowerTrainOutput(gIO, ref cmdDebug, index, fanId, dir, rate,light);
                    // The read-back runs only after a successful write, and its exceptions are
                    // shown like the write's.
                    if (exit == 0) GetPTO(index);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }    
            


        }
        /// <summary>
        /// Copies one channel's fan ID, direction, rate and light from the module into that row's
        /// combos; nothing changes when the read returns nonzero.
        /// </summary>
        private void GetPTO(short chIndex)
        {
            short exit=0;
            ComboBox[] cboFANBuff = { cboFAN0, cboFAN1, cboFAN2, cboFAN3 };
            ComboBox[] cboDir = { cboDir0, cboDir1, cboDir2, cboDir3 };
            ComboBox[] cboRate = { cboRate0, cboRate1, cboRate2, cboRate3 };
            ComboBox[] cboL = { cboL0, cboL1, cboL2, cboL3 };

            short fanId = 0;
            short dir = 0;
            short rate = 0;
            short light = 0;
            
            CmdDebug cmdDebug = new CmdDebug("ClearCnt");

            if (OfflineFlag == false)
            {
                // Exceptions are not caught here; frmPTO_Load and SetFAN each catch those from
                // their own calls.
                exit = AOProtocol.GetPowerTrainOutput(gIO, ref cmdDebug, chIndex, ref fanId, ref dir, ref rate, ref light);

                if (exit == 0)
                {

                    // Setting SelectedIndex outside a combo's item range throws
                    // ArgumentOutOfRangeException, so values must stay within 0-15, 0-1, 0-7 and
                    // 0-1.
                    cboFANBuff[chIndex].SelectedIndex = fanId;
                    cboDir[chIndex].SelectedIndex = dir;
                    cboRate[chIndex].SelectedIndex = rate;
                    cboL[chIndex].SelectedIndex = light;
                   
                }
            }
        }
               

        private void frmPTO_Deactivate(object sender, EventArgs e)
        {
            
        }

       
    }
}

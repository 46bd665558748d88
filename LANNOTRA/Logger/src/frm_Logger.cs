/*
 * Builds a list of serial commands, then sends them over and over on the UI thread while it shows
 * per-command results in a list view and can write CSV report rows. Each command carries its own
 * port settings, timeout, delay and expected response. The edit page fills its controls either
 * from a module found on a client port (lstID rows, paired with portIOList) or from an existing
 * entry (lstCmd rows, paired with loggerList). Add and Modify turn control indexes into LogPattern
 * values through the baud, timeoutArr and spanArr tables. Start opens the ports and then blocks in
 * runMonitor until btnStop_Click, which is reached through DoEvents, clears runFlag. Command lists
 * are saved to and loaded from CSV files with a fixed column order, and EventCenter search events
 * fill lstID while a search runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace LANNOTRA
{
    public partial class frm_Logger : Form
    {
        #region private data

        /// <summary>
        /// Set by the cboClientPort and cboComport handlers: 0 on WinCE or Linux and 1 on Win32,
        /// DOS or network platforms. It keeps 0 until one of those handlers runs. Add and Modify
        /// compare a command's port with it to decide whether cboSlotList holds a slot or a network
        /// address.
        /// </summary>
        private static short backPlanePort = 0;
        /// <summary>
        /// Counts complete passes over loggerList. btnStart_Click sets it to 0, and it grows only
        /// while Pause is unticked.
        /// </summary>
        private static uint totalLoopCnt = 0;
        /// <summary>
        /// The condition of runMonitor's main loop. Start sets it, and Stop, form closing and a
        /// grade-2 config event clear it. Because it is static, every instance of the form shares
        /// it.
        /// </summary>
        private static bool runFlag = false;
        /// <summary>
        /// Gates the message boxes in OnExceptionMessage and OnConfigEvent, so events raised before
        /// frm_Logger_Load finishes show nothing.
        /// </summary>
        private static bool activated = false;
        /// <summary>
        /// Holds the command-file name without an extension once btnLoad_Click or btnSave_Click has
        /// run. Before that it keeps "cmd_config.txt", so btnModify_Click saves to
        /// "cmd_config.txt.csv" and SaveFileMode writes "cmd_config.txt_FileConfig.csv".
        /// </summary>
        private static string configFile = "cmd_config.txt";
        /// <summary>
        /// Folder for the command file that btnModify_Click saves to automatically. A successful
        /// load or save replaces it with the folder the user picked.
        /// </summary>
        private static string configPath = FileUtil.GetAppPath() + "cmd_config\\";

        /// <summary>
        /// The configured commands, in lstCmd row order. During a run, entry i also owns row i of
        /// LV. The constructor replaces the list, so a new form instance starts from an empty one.
        /// </summary>
        private static List<LogPattern> loggerList;
        /// <summary>
        /// Modules of the selected client port. LoadClientIO fills it in step with lstID, so lstID
        /// row i pairs with portIOList[i] until a search adds rows.
        /// </summary>
        private static List<CIO> portIOList;
        /// <summary>
        /// COM number taken from cboClientPort when Search is clicked; the matching StopSearch
        /// closes the same number.
        /// </summary>
        private short port;
        /// <summary>
        /// Filled by LoadVer with the executing assembly's name and version for the About list.
        /// </summary>
        public String assemName = String.Empty;
        public String assemVer = String.Empty;
        /// <summary>
        /// True whenever no report StreamWriter is open. runMonitor clears it right after opening
        /// the report, and each path that closes the writer sets it again, so no path closes the
        /// writer twice.
        /// </summary>
        private bool fileClosed = true;

        /// <summary>
        /// Set only between StartSearch and StopSearch. The two search event handlers ignore events
        /// while it is false.
        /// </summary>
        private bool searchFlag = false;
        /// <summary>
        /// Collects the modules reported through FindIOEvent while a search runs. Some StartSearch
        /// branches clear it first.
        /// </summary>
        System.Collections.ArrayList IOList = new System.Collections.ArrayList();
        /// <summary>
        /// Report-file settings plus the open writer for a run. SaveFileMode replaces it at each
        /// Start, and runMonitor then fills in the file stamp and the writer.
        /// </summary>
        FilePattern fPattern = new FilePattern();

        /// <summary>
        /// Folder btnView_Click reads reports from. runMonitor builds the same folder from
        /// GetAppPath when it writes them.
        /// </summary>
        private string reportPath = FileUtil.GetAppPath() + "log_report\\";

        #endregion

        #region constructor

        /// <summary>
        /// Creates the static lists before InitializeComponent and subscribes to four static
        /// EventCenter events. frm_Logger_Closing removes the same four handlers.
        /// </summary>
        public frm_Logger()
        {
            #region create data
            loggerList = new List<LogPattern>();
            portIOList = new List<CIO>();
            #endregion

            InitializeComponent();
            
            #region subscribe event
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.SearchingEvent += new EventCenter.SearchingProgressHandler(OnSearchChagneEvent); 
            EventCenter.FindIOEvent += new EventCenter.IOFoundEventHandler(OnSearchEvent);
            #endregion
        }
        #endregion
        /// <summary>
        /// The first MessageBox.Show argument is the box text and the second is its caption. Here
        /// the exception source becomes the text and the message becomes the caption.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
                MessageBox.Show(exceptionSource, msg);
        }

        #region Event handler for exception
        /// <summary>
        /// Picks a reaction by grade. Grade 2 shows an info box, clears runFlag and closes the
        /// form; grade 3 shows an error box; grade 5 shows a box captioned with the title. Grades
        /// 0, 1 and 4, and any other value, show nothing.
        /// </summary>
        private void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        MessageBox.Show(Var.communicationConfigInfo , message);
                        runFlag = false;
                        // Closing the form runs frm_Logger_Closing, which closes the report file
                        // and the command ports.
                        this.Close();
                        break;
                    case 3:
                        MessageBox.Show(Var.communicationConfigError, message);
                        break;
                    case 4:
                        break;
                    case 5:
                        MessageBox.Show(Var.possibleInitConfigInfo,title);
                        break;
                }
                // Lets pending window messages run before control returns to the code that raised
                // the event.
                Application.DoEvents();
            }
        }
        #endregion

        #region form load & active
        /// <summary>
        /// Resets the lists, fills both COM combo boxes from the port list, preselects the port
        /// saved in the search options, and sets every edit and report combo box to its starting
        /// entry.
        /// </summary>
        private void frm_Logger_Load(object sender, EventArgs e)
        {
            try
            {
                // Any exception from clearing is caught and ignored.
                if (loggerList != null) loggerList.Clear();
                if (portIOList != null) portIOList.Clear();
            }
            catch (Exception)
            {
            }

            // Port number of the last search. It decides which client and which cboClientPort row
            // are preselected.
            int searchPort = Utility.sOption.portNumber;

            #region get Client COM Port 
            string portName = String.Empty;
            // Port names are expected in the form "COMn". Later code takes Substring(3) of them to
            // get the number.
            foreach (string s in IOAPI.GetPortList())
            {
                portName = s ;
                this.cboClientPort.Items.Add(portName);
            }
            int index = 0;
            int cnt = 0;

            if (IOAPI.InterfaceContainer.Count > 0)
            {
                #region Load All Serial Port Lists
                // Finds the client whose portIndex equals searchPort and keeps its position in
                // InterfaceContainer. For example, clients on COM1 and COM3 with searchPort 3 give
                // index 1. With no match, index stays 0 and client 0's modules are loaded.
                foreach (ClientInterface client in IOAPI.InterfaceContainer)
                {
                    int j= 0;
                    if (searchPort == client.portIndex)
                    {
                        foreach (string s in cboClientPort.Items)
                        {
                            portName = s;
                            if (portName == "COM" + searchPort.ToString())
                            {
                                // Setting SelectedIndex raises cboClientPort_SelectedIndexChanged,
                                // which loads the slot or address list and the client's module
                                // list.
                                this.cboClientPort.SelectedIndex = j;
                                break; 
                            }
                            j++;
                        }

                        index = cnt;
                    }
                    cnt++;
                }
                // Loads that client's modules into lstID and portIOList.
                LoadClientIOList(index);
                #endregion
            }

            // Picks the cboComport row whose name equals cboClientPort's text. If no name matches,
            // index keeps the value the client loop left.
            cnt = 0;
            foreach (string s in IOAPI.GetPortList())
            {
                portName = s ;
                this.cboComport.Items.Add(portName);
                if (portName == this.cboClientPort.Text) index = cnt;
                cnt++;
            }

            // Raises cboComport_SelectedIndexChanged, which enables the slot list for the
            // backplane port and disables it for any other port.
            this.cboComport.SelectedIndex = index;
            #endregion

            // Starting choices, read from the designer item lists: DCON, N,8,1, 115200, checksum
            // disabled, Full Match and Overwrite.
            this.cboProtocol.SelectedIndex = 0;
            this.cboFormat.SelectedIndex = 0;
            this.cboBaudrate.SelectedIndex = 0;
            this.cboChecksum.SelectedIndex = 0;
            // Moving cboCmpMode from no selection to 0 raises its handler, which replaces the
            // designer text of txtCmpResponse with "Input Compared Data".
            this.cboCmpMode.SelectedIndex = 0;
            this.cboFileMode.SelectedIndex = 0;
            
            // Index 1 in both lists is 200 ms, so the starting timeout and delay are equal.
            this.cboTimeout.SelectedIndex = 1;
            this.cboSpan.SelectedIndex = 1;
            // Index 0 is "1 Hr", which SaveFileMode turns into a saveInterval of 1.
            this.cboFileInterval.SelectedIndex = 0;

            // The designer already ticks this box, so no CheckStateChanged event fires here. The
            // next line disables the name box directly for that reason.
            ckFileName.Checked = true;

            txtFileName.Enabled = false;
            
            // Set last, so message boxes from EventCenter appear only once the form is fully
            // loaded.
            activated = true;
            // Stop stays disabled until ChangeEnableOption(0) runs at Start.
            this.btnStop.Enabled = false;
            LoadVer();
            tbDataLogger.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds one line per component to the About tab: this assembly's name and version, then the
        /// versions reported by IOAPI, Platform and Utility.
        /// </summary>
        private void LoadVer()
        {
            Assembly assem = Assembly.GetExecutingAssembly();
            AssemblyName assemName = assem.GetName();
            this.assemName = assemName.Name;
            this.assemVer = assemName.Version.ToString();
            lstAbout.Items.Add(this.assemName + ".dll Version :" + this.assemVer);

            //CommuIO.dll
            lstAbout.Items.Add("CommuIO.dll Version :" + IOAPI.GetVersion().ToString());
            //Platform.dll
            lstAbout.Items.Add("Platform.dll Version :" + Platform.GetVersion().ToString());
            //Utility.dll
            lstAbout.Items.Add("Utility.dll Version :" + Utility.GetVersion().ToString());
        }

        #endregion

        #region page 2 load
        /// <summary>
        /// Rebuilds lstID and portIOList together, so each list row has the module at the same
        /// position. The static portIOList gets a new instance here. The index is not range-checked
        /// against InterfaceContainer.
        /// </summary>
        private void LoadClientIO(int index)
        {
            this.lstID.Items.Clear();
            portIOList = new List<CIO>();
            //get client
            ClientInterface client = IOAPI.InterfaceContainer[index];
            //get io list
            foreach (CIO io in client)
            {
                // A negative slotLocate marks a module reached by network address. Such a module
                // is listed only when its useProtocol is 0, as "AA[<netAddress>],<ID>".
                if (io.slotLocate < 0)
                {
                    if (io.useProtocol == 0)
                    {
                        portIOList.Add(io);
                        this.lstID.Items.Add("AA[" + io.netAddress.ToString() + "]," + io.module.ID);    
                    }
                }
                else 
                {
                    // Slot modules are listed as "S[<slot>],<ID>" unless their ID starts with "80"
                    // or "81". Substring(0, 2) needs an ID of at least two characters.
                    if (io.module.ID.Substring(0, 2) != "80" && io.module.ID.Substring(0, 2) != "81")
                    {
                        portIOList.Add(io);
                        this.lstID.Items.Add("S[" + io.slotLocate.ToString() + "]," + io.module.ID);    
                    }
                }
            }
        }

        #endregion

        #region public function
        /// <summary>
        /// Mode 0 is the running state: the file settings and Start are locked and Stop is enabled.
        /// Any other value restores the idle state. The idle state enables the name box and file
        /// mode even when Use Default Name is ticked.
        /// </summary>
        private void ChangeEnableOption(int mode)
        {
            if (mode == 0)
            {
                this.ckFileName.Enabled = false;
                this.cboFileMode.Enabled = false;
                this.cboFileInterval.Enabled = false;
                this.txtFileName.Enabled = false;
                this.btnStart.Enabled = false;
                this.btnStop.Enabled = true;
            }
            else
            {
                this.ckFileName.Enabled = true;
                this.cboFileMode.Enabled = true;
                this.cboFileInterval.Enabled = true;
                this.txtFileName.Enabled = true;
                this.btnStart.Enabled = true;
                this.btnStop.Enabled = false;
            }
        }

        /// <summary>
        /// Builds a fresh fPattern from the Data Logger page and writes it as a single CSV line to
        /// configPath + configFile + "_FileConfig.csv". btnStart_Click calls it before any port is
        /// opened, so runMonitor reads these values.
        /// </summary>
        private void SaveFileMode()
        {
            string head = "UseDefaultName,FileName,SaveMode,SaveInterval(hr)";
            List<string> list = new List<string>();
            fPattern = new FilePattern();
            // Index 0 is Overwrite and 1 is Append, following cboFileMode's item order.
            fPattern.saveMode = (short)this.cboFileMode.SelectedIndex;

            // Turns the cboFileInterval index into hours, in item order: 0→1, 1→6, 2→12, 3→24,
            // 4→48, 5→72, 6 ("Endless")→-1. An index outside 0–6 leaves saveInterval as a new
            // FilePattern has it.
            switch (this.cboFileInterval.SelectedIndex)
            {
                case 0:
                    fPattern.saveInterval = 1;
                    break;
                case 1:
                    fPattern.saveInterval = 6;
                    break;
                case 2:
                    fPattern.saveInterval = 12;
                    break;
                case 3:
                    fPattern.saveInterval = 24;
                    break;
                case 4:
                    fPattern.saveInterval = 48;
                    break;
                case 5:
                    fPattern.saveInterval = 72;
                    break;
                case 6:
                    // runMonitor's rotation test requires saveInterval to differ from -1, so -1
                    // keeps one report file for the whole run.
                    fPattern.saveInterval = -1;
                    break;
            }

            fPattern.ifDefaultName = ckFileName.Checked;

            if (ckFileName.Checked)
            {
                // With the default name, report files are named "Logger" followed by the
                // month_day_hour stamp that runMonitor adds.
                fPattern.fileName =  "Logger";
            }
            else
            {
                // The box text is used as typed, with no check for characters a file name cannot
                // hold.
                fPattern.fileName = txtFileName.Text ;
            }

            // For the defaults, the line reads "True,Logger,Overwrite,1,", with the trailing
            // comma.
            string s = string.Empty;
            s += fPattern.ifDefaultName.ToString() + ",";
            s += fPattern.fileName.ToString() + ",";
            if (fPattern.saveMode == 0) s += "Overwrite,";
            else s += "Append,";
            s += fPattern.saveInterval.ToString() + ",";
            list.Add(s);

            // Creates the application's cmd_config folder. The file itself goes to configPath,
            // which a load or save may have pointed elsewhere.
            FileUtil.MKDir(FileUtil.GetAppPath() + "cmd_config\\");
            Log log = new Log(configPath, configFile + "_FileConfig.csv");
            log.OpenOverwrite(head);
            log.Overwrite(list);
        }

        
        #endregion

        #region command list button handler
        
        /// <summary>
        /// Builds a LogPattern from the edit controls, shows it as a new lstCmd row and appends it
        /// to loggerList. The new entry's position is loggerList.Count taken before the append.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            LogPattern pattern;
            pattern = new LogPattern();
            pattern.io = new CIO();
            // Takes the number after "COM", so "COM3" gives 3. An empty combo text makes
            // Substring(3) throw.
            pattern.io.usePort = Convert.ToInt16(this.cboComport.Text.Substring(3));

            // Stores a baud code that indexes the baud table. Index 0 (115200) gives code 10 and
            // baud[10] = 115200; index 7 (1200) gives code 3 and baud[3] = 1200.
            pattern.io.useBaudrate = 10 - this.cboBaudrate.SelectedIndex;
            pattern.io.useChecksum = (short)this.cboChecksum.SelectedIndex;

            // On the backplane port the combo holds slots. WinCE and Linux number slots from 0;
            // other platforms from 1, so index 0 there becomes slot 1, matching LoadSlotList's
            // "Slot1".
            if (pattern.io.usePort == backPlanePort)
            {
                if (Utility.OSPlatform == OS_WINCE || Utility.OSPlatform == OS_LINUX) pattern.io.slotLocate = (short) this.cboSlotList.SelectedIndex;
                else pattern.io.slotLocate = (short)(this.cboSlotList.SelectedIndex + 1);
                pattern.io.netAddress = 0;
            }
            else
            {
                // On other ports the combo holds addresses 0–255, so its index is the address.
                // With no row selected, the index is -1 and so is netAddress.
                pattern.io.slotLocate = -1;
                pattern.io.netAddress = (short)this.cboSlotList.SelectedIndex;
            }

            if (this.cboProtocol.SelectedIndex > 1) pattern.io.useProtocol = 3; // 3 - ASCII protocol
            else pattern.io.useProtocol = (short)this.cboProtocol.SelectedIndex; // 0 - DCON & 1 - RTU

            // Index 0 to 3 gives N,8,1, N,8,2, E,8,1 and O,8,1, with parity 0 for none, 2 for even
            // and 1 for odd. Any other index leaves the three fields as a new CIO has them.
            if (this.cboFormat.SelectedIndex == 0)
            {
                pattern.io.useDataBit = 8;
                pattern.io.useParity = 0;
                pattern.io.useStopBit = 1;
            }
            else if (this.cboFormat.SelectedIndex == 1)
            {
                pattern.io.useDataBit = 8;
                pattern.io.useParity = 0;
                pattern.io.useStopBit = 2;
            }
            else if (this.cboFormat.SelectedIndex == 2)
            {
                pattern.io.useDataBit = 8;
                pattern.io.useParity = 2;
                pattern.io.useStopBit = 1;
            }
            else if (this.cboFormat.SelectedIndex == 3)
            {
                pattern.io.useDataBit = 8;
                pattern.io.useParity = 1;
                pattern.io.useStopBit = 1;
            }

            // timeoutArr and spanArr hold the same values at indexes 0–6, so lifting the span
            // index to at least the timeout index keeps the delay no shorter than the timeout. For
            // example, timeout 1000 ms (index 4) with delay 300 ms (index 2) becomes a delay of
            // 1000 ms. Timeout 6000 (index 7) gives spanArr[7] = 10000. The -1 entry sits at index
            // 12, above every timeout index, so it is kept.
            pattern.io.useTimeout = (short)timeoutArr[this.cboTimeout.SelectedIndex];
            if (this.cboSpan.SelectedIndex <= this.cboTimeout.SelectedIndex)
            {
                this.cboSpan.SelectedIndex = this.cboTimeout.SelectedIndex;
                pattern.nextCmdTicks = spanArr[this.cboTimeout.SelectedIndex];
            }
            else
            {
                pattern.nextCmdTicks = spanArr[this.cboSpan.SelectedIndex];
            }

            // Names the command "Cmd<position>". cmd and originalCmd start out equal; runMonitor
            // sends originalCmd.
            pattern.cmdPtn = new CmdDebug("Cmd" + loggerList.Count.ToString());
            pattern.cmdPtn.cmd = this.txtSendCmd.Text;
            pattern.cmdPtn.originalCmd = this.txtSendCmd.Text;
            // For compare mode 1, runMonitor passes this text to Convert.ToInt32, so there it must
            // be a whole number.
            pattern.comparedStr = this.txtCmpResponse.Text;
            pattern.compareMode = (short) this.cboCmpMode.SelectedIndex;

            // With the designer's starting texts, the row reads "[0]$01M==>!017060".
            this.lstCmd.Items.Add("[" + loggerList.Count.ToString() + "]" + pattern.cmdPtn.cmd + "==>" + pattern.comparedStr);

            loggerList.Add(pattern);
        }

        /// <summary>
        /// Removes the selected entry, then rebuilds every lstCmd row from the remaining entries,
        /// so the "[n]" labels run from 0 again. With three entries, removing [1] shows the former
        /// [2] as [1].
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // With no selected row (-1), the click does nothing.
            int index = this.lstCmd.SelectedIndex;

            if (index != -1)
            {
                loggerList.RemoveAt(index);

                this.lstCmd.Items.Clear();

                for (int j = 0; j < loggerList.Count; j++)
                {
                    LogPattern pattern = loggerList[j ];
                    CmdDebug oldCmd = pattern.cmdPtn;
                    pattern.cmdPtn = new CmdDebug("Cmd" + j.ToString());
                    pattern.cmdPtn.cmd = oldCmd.cmd;
                    pattern.cmdPtn.originalCmd = oldCmd.originalCmd;
                    this.lstCmd.Items.Add("[" + j.ToString() + "]" + pattern.cmdPtn.cmd + "==>"+ pattern.comparedStr);
                }
            }
        }
        /// <summary>
        /// Puts the selected entry's settings back into the edit controls, inverting the mappings
        /// Add uses, and enables Modify.
        /// </summary>
        private void lstCmd_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = this.lstCmd.SelectedIndex;

            if (index != -1)
            {
                LogPattern pattern = loggerList[index];
                int comIndex = -1;
                // comIndex counts rows as they are read, so it is the index of the row being
                // compared. If no row matches, the combo keeps its old choice and the message box
                // reports the missing port.
                foreach (string s in this.cboComport.Items)
                {
                    comIndex++;
                    if ("COM" + (pattern.io.usePort).ToString() == s) this.cboComport.SelectedIndex = comIndex;
                }
                if (this.cboComport.Text != "COM" + pattern.io.usePort.ToString()) MessageBox.Show("Can not find COM" + pattern.io.usePort.ToString(), "Error");

                // Maps protocol codes 0, 1 and 3 back to combo indexes 0, 1 and 2.
                if (pattern.io.useProtocol == 0) this.cboProtocol.SelectedIndex = 0;
                else if (pattern.io.useProtocol == 1) this.cboProtocol.SelectedIndex = 1;
                else if (pattern.io.useProtocol == 3) this.cboProtocol.SelectedIndex = 2;
                else MessageBox.Show("Unknow Protocol " + pattern.io.useProtocol.ToString(), "Error");

                // Two stop bits are checked first, then even and then odd parity, the same order
                // SaveCmdConfig uses for its format text.
                if (pattern.io.useStopBit == 2) this.cboFormat.SelectedIndex = 1;
                else if (pattern.io.useParity == 2) this.cboFormat.SelectedIndex = 2;
                else if (pattern.io.useParity == 1) this.cboFormat.SelectedIndex = 3;
                else this.cboFormat.SelectedIndex = 0;

                this.cboChecksum.SelectedIndex = pattern.io.useChecksum;
                // Inverse of Add's mapping: code 6 (9600) gives index 4, which is the "9600" item.
                this.cboBaudrate.SelectedIndex = 10 - pattern.io.useBaudrate;

                // Network-address modules, and slot modules whose module has ru87K set, show the
                // address list; other slot modules show the slot list. Both lists are left
                // disabled.
                if (pattern.io.slotLocate == -1)
                {
                    UpdateCboAddress(1, pattern.io.netAddress, false);

                }
                else
                {
                    if (pattern.io.module.ru87K)
                    {
                        UpdateCboAddress(1, pattern.io.netAddress, false);
                    }
                    else
                    {
                        UpdateCboAddress(0, pattern.io.slotLocate, false);
                    }
                }
                bool findFlag;
                findFlag = false;
                // Searches for the stored timeout. The table values are distinct, so at most one
                // index matches. A value that is not in the table selects index 0 (100 ms).
                for (int i = 0; i < timeoutArr.Length ; i++)
                {
                    if (pattern.io.useTimeout == timeoutArr[i ] )
                    {
                        findFlag = true;
                        this.cboTimeout.SelectedIndex = i;
                    }
                }
                if (!findFlag) this.cboTimeout.SelectedIndex = 0;


                findFlag = false;
                // A delay loaded from a file that is not in spanArr selects index 0 (100 ms).
                for (int i = 0; i < spanArr.Length; i++)
                {
                    if (pattern.nextCmdTicks == spanArr[i])
                    {
                        findFlag = true;
                        this.cboSpan.SelectedIndex = i;
                    }
                }
                if (!findFlag) this.cboSpan.SelectedIndex = 0;


                this.txtSendCmd.Text = pattern.cmdPtn.cmd;
                this.txtCmpResponse.Text = pattern.comparedStr;
                // Modify is enabled only after a row has been loaded into the controls.
                // btnModify_Click disables it again.
                this.btnModify.Enabled = true;
            }
        }
        #endregion

        #region page 1 button handler

        /// <summary>
        /// A default name always uses Overwrite, so the mode box is reset to 0 and locked together
        /// with the name box.
        /// </summary>
        private void ckFileName_CheckStateChanged(object sender, EventArgs e)
        {
            if (this.ckFileName.Checked)
            {
                this.cboFileMode.SelectedIndex = 0;
                this.cboFileMode.Enabled = false;
                this.txtFileName.Enabled = false;
            }
            else
            {
                this.cboFileMode.Enabled = true;
                this.txtFileName.Enabled = true;                
            }

        }

        /// <summary>
        /// Saves the file settings, opens the port of every command with that command's settings,
        /// and starts the blocking run. If any open throws an IOException, every command's port is
        /// closed and the run does not start.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            short result = 0;
            bool openFailed = false;

            SaveFileMode();

            if (loggerList.Count > 0)
            {
                foreach (LogPattern pattern in loggerList)
                {
                    try
                    {
                        // Commands that share a port open it once per command.
                        result = IOAPI.uart_Open(pattern.io.usePort, baud[pattern.io.useBaudrate], (byte)pattern.io.useDataBit, (byte)pattern.io.useParity, (byte)pattern.io.useStopBit);

                        this.sbar.Text = "Open COM Port " + pattern.io.usePort.ToString() + " OK";

                    }
                    catch (IOException ex)
                    {
                        MessageBox.Show("Open COM Port error code =" + result.ToString() + " ;" + ex.Message, "Error");
                        openFailed = true;
                    }
                }

                // Closes the ports of all commands, including those that opened without error.
                if (openFailed)
                {
                    foreach (LogPattern pattern in loggerList)
                    {
                        IOAPI.uart_Close(pattern.io.usePort);

                        this.sbar.Text = "Open COM Port " + pattern.io.usePort.ToString() + " Failed and Closed" ;

                    }
                    return;
                }
            }

            // An empty loggerList also reaches runMonitor. Its loop then only pumps messages until
            // Stop.
            totalLoopCnt = 0;
            runFlag = true;
            this.LV.Items.Clear();
            // Locks the settings before runMonitor takes over the UI thread.
            ChangeEnableOption(0);
            // Does not return until the run ends, so this click handler stays on the call stack
            // for the whole run.
            runMonitor();
        }

        private void frm_Logger_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs the commands in list order, pass after pass, on the UI thread. Each send updates
        /// the command's counters, its LV row and, if a report is open, one CSV line. The loop
        /// exits once runFlag is false, and the report is closed afterwards. Clicks are handled
        /// only inside DoEvents calls, at the end of a pass or inside event handlers.
        /// </summary>
        private void runMonitor()
        {
            // Shared ref outputs of the IOAPI command calls, reused by every command.
            short sendCnt = 0;
            short rxByte = 0;
            // Twelve report columns in the order each row of logData is built. btnView_Click reads
            // fields 2–6 and 8–11 and skips the time, the command index and the compare mode.
            string headLog = "Time,Command Index,COM,Command,Response Data,Compared Data,Response Time,Compare Mode,Result,Send Count,Compared Error Count,Timeout Count";
            // Every branch of the compare step assigns this, so no result carries over from the
            // previous command.
            bool passed = false ;
            string logData = String.Empty;
            string response = String.Empty;
            string logFile = String.Empty;
            // Index of the last report name in cboReportList. It grows with each added name, so
            // the selection follows the newest report.
            int reportIndex = cboReportList.Items.Count - 1;

            string path = FileUtil.GetAppPath() + "log_report\\";

            #region make the file name for new report file

                 // The stamp is month_day_hour.csv with no zero padding. For example, 14:20 on 7
                 // March gives 3_7_14.csv, and with the default name the file is Logger3_7_14.csv.
                 // The loop compares this stamp with hourStamp to decide when to rotate files.
                 fPattern.fileStamp = System.DateTime.Now.Month.ToString() + "_" 
                        + System.DateTime.Now.Day.ToString() + "_" 
                        + System.DateTime.Now.Hour.ToString() + ".csv";
                 // The clock hour the report file starts at; saveInterval counts from it.
                 DateTime fileHour = System.DateTime.Today.AddHours(System.DateTime.Now.Hour);

            #endregion
            #region create report file and write the header
                // The report is created only if Log To File is ticked when Start is clicked.
                // Otherwise fileClosed stays true and no rows are written for this run.
                if (ckLogToFile.Checked)
                {
                    // With a custom name the box text comes first, so "run" at 14:00 on 7 March
                    // gives run3_7_14.csv.
                    logFile = FileUtil.GetAppPath() + "log_report\\" + fPattern.fileName + fPattern.fileStamp;
                    FileUtil.MKDir(path);

                    // mode = 0 ==> overwrite, mode == 1 ==> append
                    if (fPattern.saveMode == 0)
                    {
                        // Overwrite empties an existing file of the same name. Append keeps it and
                        // adds a fresh header line, so an appended file holds one header per run.
                        fPattern.useLog = new System.IO.StreamWriter(logFile, false, System.Text.Encoding.Default);

                    }
                    else
                    {
                        fPattern.useLog = new System.IO.StreamWriter(logFile, true, System.Text.Encoding.Default);
                    }

                    fPattern.useLog.WriteLine(headLog);
                    // Marks the writer as open, which the report-write step and every close path
                    // check.
                    this.fileClosed = false;
                }
            #endregion

            // create timer
            var hiResTimer = new HiResTimer();

            // clear initial loop counter and error counter
            for (int i = 0; i < loggerList.Count; i++)
            {
                // Clears each command's counters for the new run. The local is stored back into
                // the list slot so the cleared values stay in the list.
                LogPattern pattern = loggerList[i ];
                pattern.errorCnt = 0;
                pattern.sendLoopCnt = 0;
                pattern.timeoutCnt = 0;
                loggerList[i] = pattern;
            }

            // startTicks and spanTicks drive the wait after each send.
            long startTicks = 0;
            long spanTicks = 0;
            // The inner wait loop does not pump messages, so the window does not respond during a
            // command's delay.
            while (runFlag == true)
            {
                // While Pause is ticked, a pass sends nothing, leaves the counters alone and only
                // pumps messages.
                if (ckPause.Checked == false)
                {
                    #region test one time
                    for (int i = 0; i < loggerList.Count; i++)
                    {
                        short result = 0;

                        #region get time stamp
                        logData = String.Empty;
                        // Same format as fPattern.fileStamp, so the two differ once the month, day
                        // or hour has changed.
                        string hourStamp = System.DateTime.Now.Month.ToString() + "_"
                                   + System.DateTime.Now.Day.ToString() + "_"
                                   + System.DateTime.Now.Hour.ToString() + ".csv";
                        
                        // Not zero-padded: 14:05:09.042 on 7 March gives "3_7_14:5:9:42".
                        string ts = System.DateTime.Now.Month.ToString() + "_"
                                   + System.DateTime.Now.Day.ToString() + "_"
                                   + System.DateTime.Now.Hour.ToString() + ":"
                                   + System.DateTime.Now.Minute.ToString() + ":"
                                   + System.DateTime.Now.Second.ToString() +":"
                                   + System.DateTime.Now.Millisecond.ToString();
                        
                        // Slots 0–5 hold COM, command, response, compared text, elapsed time and
                        // result, in the order of the first LV columns.
                        string[] logoutStr = new string[6];
                        LogPattern pattern = loggerList[i];
                        #endregion


                        #region set log data 
                        logData += ts + ",";
                        logData += i.ToString() + ",";
                        #endregion

                        #region transfer to next loop
                        // preTicks is taken before the baud, format and slot changes, so the
                        // elapsed-time column includes them.
                        startTicks = hiResTimer.Value;
                        pattern.preTicks = hiResTimer.Value;
                        pattern.finished = false;
                        spanTicks = pattern.nextCmdTicks;

                        
                        // Each command is sent once, at the first turn of this loop, because
                        // finished becomes true after the send. The loop then busy-waits until
                        // nextCmdTicks has passed since startTicks, so the gap from one command's start
                        // to the next command's start is at least the span. With a span of -1 the
                        // condition is false at once and the next command follows with no wait.
                        do
                        {

                            if (pattern.finished == false)
                            {

                                #region select baud rate
                                // Baud rate and format are set again before every send, because
                                // commands that share a port may use different settings.
                                IOAPI.uart_ChangeBaudrate(pattern.io.usePort, baud[pattern.io.useBaudrate]);
                                #endregion

                                #region select comport
                                logoutStr[0] = "COM" + pattern.io.usePort.ToString();
                                logData += logoutStr[0] + ",";
                                #endregion

                                #region select format
                                IOAPI.uart_ChangeFormat(pattern.io.usePort, (byte)pattern.io.useDataBit, (byte)pattern.io.useParity, (byte)pattern.io.useStopBit);
                                #endregion

                                #region set command string
                                logoutStr[1] = pattern.cmdPtn.cmd;
                                logData += logoutStr[1] + ",";
                                #endregion

                                #region set compared string
                                // Filled here but added to logData only after the response, to
                                // keep the column order.
                                logoutStr[3] = pattern.comparedStr;
                                #endregion

                                // errType 0 means no error, 1 a compare failure and 2 a timeout.
                                // Log Error Only writes rows whose errType is not 0.
                                pattern.errType = 0;
                                // Only slot modules switch slots; modules with slotLocate -1 skip
                                // this step.
                                if (pattern.io.slotLocate >= 0)
                                {
                                    Platform.ChangeToSlot((byte)pattern.io.slotLocate);
                                }

                                #region issue comamnd
                                // Protocol 0 uses the DCON path, which returns the reply through
                                // the ref response argument. Every other protocol code takes the
                                // Modbus path.
                                if (pattern.io.useProtocol == 0)
                                    result = IOAPI.doDCONCmd(pattern.io, pattern.cmdPtn, ref rxByte, pattern.cmdPtn.originalCmd, ref response, ref sendCnt);
                                else
                                {
                                    byte[] buf;
                                    try
                                    {
                                        // Turns the command text into bytes. If the text cannot be
                                        // turned into bytes, the run ends below.
                                        buf = Modbus.ModbusStrToByte(pattern.cmdPtn.originalCmd);
                                    }
                                    catch (Exception e)
                                    {
                                        EventCenter.Raise("Command String Format Error", e.Message);
                                        // The run ends as Stop ends it, with the report closed.
                                        btnStop_Click(this, EventArgs.Empty);
                                        // btnStop_Click leaves the report open, so it is closed
                                        // here. The return skips the end of runMonitor, so this
                                        // report's name is not added to cboReportList.
                                        if (fileClosed == false) fPattern.useLog.Close();
                                        fileClosed = true;
                                        return;
                                    }

                                    // Reply buffer for one Modbus exchange. rxByte receives the
                                    // number of bytes used.
                                    byte[] rxBuf = new byte[1024];
                                    result = IOAPI.doModbusCmd(pattern.io, pattern.cmdPtn, (Int16)buf.Length, buf, ref rxByte, rxBuf, ref sendCnt);
                                    // The Modbus path sets rec to the decoded reply bytes on
                                    // success or on a Modbus exception, and to the error-code text
                                    // otherwise. response takes rec, so the compare below sees one or
                                    // the other.
                                    pattern.cmdPtn.cmd = pattern.cmdPtn.originalCmd;
                                    if (result == ERR_NO_ERROR || result == ERR_MODBUS_EXCEPTION)
                                        pattern.cmdPtn.rec = Modbus.ModbusByteToStr(rxBuf, rxByte);
                                    else
                                        pattern.cmdPtn.rec = Var.ErrorCodeStr[result];

                                    response = pattern.cmdPtn.rec;
                                }
                                #endregion

                                #region compare result
                                // sendLoopCnt counts sends in this run. The value 1 marks the
                                // first send, which creates the LV row.
                                pattern.sendLoopCnt = pattern.sendLoopCnt + 1;
                                pattern.finished = true;

                                // Only ERR_TIMEOUT counts as a timeout. Any other non-zero result
                                // goes through the compare step with whatever response text it
                                // produced.
                                if (result != ERR_TIMEOUT) //Success
                                {
                                    logoutStr[2] = response;
                                    logData += logoutStr[2] + ",";
                                    logData += logoutStr[3] + ",";
                                    // Mode 0 compares with ==, which is an ordinal, case-sensitive
                                    // string comparison.
                                    if (pattern.compareMode == 0)
                                    {
                                        if (response == pattern.comparedStr)
                                            passed = true;

                                        else
                                        {
                                            pattern.errType = 1; //compare error
                                            pattern.errorCnt = pattern.errorCnt + 1;
                                            passed = false;
                                        }
                                    }
                                    else if (pattern.compareMode == 1)
                                    {
                                        // Mode 1 compares the reply length with the number in
                                        // comparedStr. For example, "7" passes any 7-character
                                        // reply. Text that is not a number makes Convert.ToInt32
                                        // throw.
                                        if (response.Length == Convert.ToInt32(pattern.comparedStr))
                                           passed = true;

                                        else
                                        {
                                            pattern.errType = 1;//compare error
                                            pattern.errorCnt = pattern.errorCnt + 1;
                                            passed = false;
                                        }
                                    }
                                    else if (pattern.compareMode == 2)
                                    {
                                        // Mode 2 passes when comparedStr appears anywhere in the
                                        // reply. An empty comparedStr is found at position 0, so
                                        // every reply passes.
                                        if (response.IndexOf(pattern.comparedStr) >= 0)
                                            passed = true;

                                        else
                                        {
                                            pattern.errType = 1;//compare error
                                            pattern.errorCnt = pattern.errorCnt + 1;
                                            passed = false;
                                        }

                                    }
                                    else
                                    {
                                        // Mode 3, and any other value, passes without comparing
                                        // and leaves errType at 0.
                                        passed = true;
                                    }
                                }

                                else //Timeout occured!
                                {
                                    // On a timeout the expected text is still logged in the
                                    // compared column.
                                    pattern.errType = 2;//Timeout
                                    pattern.timeoutCnt = pattern.timeoutCnt + 1;
                                    logoutStr[2] = "Timeout Error";
                                    logData += "Timeout Error,";
                                    logData += logoutStr[3] + ",";
                                    passed = false;
                                }

                                #endregion
                                logoutStr[4] = (hiResTimer.Value - pattern.preTicks).ToString();
                                logData += logoutStr[4] + ",";

                                #region compared mode
                                // Labels the compare mode in the report. Mode 3 and any other
                                // value are written as "No Compared".
                                if (pattern.compareMode == 0) logData += "Full Match,";
                                else if (pattern.compareMode == 1) logData += "String Length Match,";
                                else if (pattern.compareMode == 2) logData += "Partial Match,";
                                else logData += "No Compared,";
                                #endregion

                                // bool.ToString gives "True" or "False".
                                logoutStr[5] = passed.ToString();
                                logData += logoutStr[5] + ",";


                                #region create new row OR update new row in  the report table
                                //first instance ==> create a new row
                                if (pattern.sendLoopCnt == 1)
                                {
                                    // LV is cleared at Start, and every command makes its first
                                    // send in the first unpaused pass, in list order. So the rows
                                    // are added in command order and row i belongs to command i.
                                    System.Windows.Forms.ListViewItem item;
                                    item = new System.Windows.Forms.ListViewItem();
                                    item.Text = logoutStr[0];
                                    LV.Items.Add(item);


                                    System.Windows.Forms.ListViewItem.ListViewSubItem
                                          it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                                    it.Text = logoutStr[1];
                                    // Sub-items follow the column order: Command, Response Data,
                                    // Compared Data, Response(ms), Result, Sent, Error, Timeout.
                                    LV.Items[i].SubItems.Add(it);

                                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                                    it.Text = logoutStr[2];
                                    LV.Items[i].SubItems.Add(it);

                                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                                    it.Text = logoutStr[3];
                                    LV.Items[i].SubItems.Add(it);

                                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                                    it.Text = logoutStr[4];
                                    LV.Items[i].SubItems.Add(it);

                                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                                    it.Text = logoutStr[5];
                                    LV.Items[i].SubItems.Add(it);

                                    

                                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                                    it.Text = pattern.sendLoopCnt.ToString();
                                    LV.Items[i].SubItems.Add(it);
                                    // The three counters are added to logData in both branches, so
                                    // every report line has all twelve columns.
                                    logData += pattern.sendLoopCnt.ToString() + ",";

                                    

                                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                                    it.Text = pattern.errorCnt.ToString();
                                    LV.Items[i].SubItems.Add(it);
                                    logData += pattern.errorCnt.ToString() + ",";


                                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                                    it.Text = pattern.timeoutCnt.ToString();
                                    LV.Items[i].SubItems.Add(it);
                                    logData += pattern.timeoutCnt.ToString() + ",";
                                    


                                }
                                //modify the old row
                                else
                                {
                                    // Sub-item 0 is the COM text. Only the response (2), elapsed
                                    // time (4), result (5) and the counters (6–8) change after the
                                    // first send.
                                    LV.Items[i].SubItems[2].Text = logoutStr[2];
                                    LV.Items[i].SubItems[4].Text = logoutStr[4];
                                    LV.Items[i].SubItems[5].Text = logoutStr[5];
                                    LV.Items[i].SubItems[6].Text = pattern.sendLoopCnt.ToString();
                                    logData += pattern.sendLoopCnt.ToString() + ",";
                                    
                                    LV.Items[i].SubItems[7].Text = pattern.errorCnt.ToString();
                                    logData += pattern.errorCnt.ToString() + ",";
                                    
                                    LV.Items[i].SubItems[8].Text = pattern.timeoutCnt.ToString();
                                    logData += pattern.timeoutCnt.ToString() + ",";
                                    
                                }

                                #endregion

                                #region update report file
                                // fileClosed is false only while this run's report file is
                                // open, so Log To File ticked in a run started without it writes
                                // nothing.
                                if (ckLogToFile.Checked && fileClosed == false)
                                {
                                    // A new report file is started when the month_day_hour
                                    // stamp changes and saveInterval clock hours have passed, so
                                    // each file holds at most saveInterval clock hours; Endless
                                    // (-1) keeps one file.
                                    // The closed file's name is added to cboReportList before
                                    // fileStamp moves on, and the header is written again in both
                                    // modes.
                                    if (fPattern.fileStamp != hourStamp && fPattern.saveInterval != -1 && System.DateTime.Now >= fileHour.AddHours(fPattern.saveInterval))
                                    {


                                        // Records the report that is being closed before fileStamp
                                        // moves on to the new hour.
                                        cboReportList.Items.Add(fPattern.fileName + fPattern.fileStamp);
                                        reportIndex++;
                                        cboReportList.SelectedIndex = reportIndex;
                                        fPattern.fileStamp = hourStamp;
                                        fileHour = System.DateTime.Today.AddHours(System.DateTime.Now.Hour);

                                        // Flushes and closes the old writer before the new file is
                                        // opened.
                                        fPattern.useLog.Flush();
                                        fPattern.useLog.Close();

                                        logFile = path + fPattern.fileName + fPattern.fileStamp;

                                        //overwrite    
                                        if (fPattern.saveMode == 0)
                                        {
                                            // In Overwrite mode, a file with the new name left
                                            // from an earlier run is emptied.
                                            fPattern.useLog = new System.IO.StreamWriter(logFile, false, System.Text.Encoding.Default);
                                            fPattern.useLog.WriteLine(headLog);

                                        }
                                                //append mode
                                        else
                                        {
                                            fPattern.useLog = new System.IO.StreamWriter(logFile, true, System.Text.Encoding.Default);
                                            fPattern.useLog.WriteLine(headLog);

                                        }
                                    }

                                    // Log Error Only keeps compare failures and timeouts, that is,
                                    // rows whose errType is not 0.
                                    if (ckErrorOnly.Checked)
                                    {
                                        if (pattern.errType != 0) fPattern.useLog.WriteLine(logData);
                                    }
                                    else
                                    {
                                        fPattern.useLog.WriteLine(logData);
                                    }

                                    // Flushing after each row keeps the file on disk current even
                                    // if the run ends without a close.
                                    fPattern.useLog.Flush();
                                }
                                #endregion

                                // Stores the updated local back into the list so the counters and
                                // finished flag carry over to the next pass.
                                loggerList[i ] = pattern;
                            }
                                
                        }
                        while ((int)(hiResTimer.Value - startTicks) < spanTicks);
                        
                        #endregion
                    }

                    // Counts a pass only when Pause was unticked.
                    totalLoopCnt++;

                    #endregion



                }

                // The only point in a pass where Stop, Pause and the other controls are handled.
                System.Windows.Forms.Application.DoEvents();
            }

            // Adds the current report's name unless it is already the combo's text. This happens
            // when a rerun in the same hour reuses a name already listed and selected.
            if (fileClosed == false && cboReportList.Text != fPattern.fileName + fPattern.fileStamp)
            {
                cboReportList.Items.Add(fPattern.fileName + fPattern.fileStamp);
                reportIndex++;
                cboReportList.SelectedIndex = reportIndex;
            }
            // Closes the writer that is still open when the loop exits.
            if (fileClosed == false)
            {
                fPattern.useLog.Flush();
                fPattern.useLog.Close();
            }
            fileClosed = true;


        }

        /// <summary>
        /// This handler runs from inside the DoEvents call in runMonitor, so the ports are closed
        /// between two passes. The loop then sees runFlag false and closes the report file after
        /// this returns. runMonitor also calls it when a Modbus command cannot be parsed, and
        /// closes the report file itself.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            runFlag = false;
            // Returns the Data Logger page to its idle state.
            ChangeEnableOption(1);
            #region close comport
            // A port shared by several commands is closed once per command.
            foreach (LogPattern pattern in loggerList)
            {
                IOAPI.uart_Close(pattern.io.usePort);
                this.sbar.Text = "Stop Data Logger COM Port " + pattern.io.usePort.ToString() + " Closed";

            }
            #endregion
        }

        /// <summary>
        /// Stops the loop, closes an open report, unsubscribes from EventCenter and closes every
        /// command's port.
        /// </summary>
        private void frm_Logger_Closing(object sender, CancelEventArgs e)
        {
            runFlag = false;

            // Setting fileClosed keeps the end of runMonitor from closing the writer again if that
            // loop is still on the call stack.
            if (fileClosed == false)
            {
                fPattern.useLog.Flush();
                fPattern.useLog.Close();
                fileClosed = true;
            }

            try
            {

                #region un-subscribe event
                // Removing a new delegate works because delegates compare equal when they have the
                // same target and method.
                EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                EventCenter.SearchingEvent -= new EventCenter.SearchingProgressHandler(OnSearchChagneEvent);
                EventCenter.FindIOEvent -= new EventCenter.IOFoundEventHandler(OnSearchEvent);
                #endregion

                // An exception while unsubscribing or closing ports is caught, and the handler
                // only clears runFlag again.
                if (loggerList.Count > 0)
                {
                    foreach (LogPattern pattern in loggerList)
                    {
                        IOAPI.uart_Close(pattern.io.usePort);
                    }
                }
            }
            catch (Exception)
            {
                runFlag = false;
            }
        }
        #endregion

        #region Command File Button

        /// <summary>
        /// Asks for a target file and saves the whole list as &lt;name&gt;.csv in the chosen
        /// folder, whatever extension was typed. configFile and configPath then point there, so
        /// later Modify clicks save to the same file.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {


            string path = FileUtil.GetAppPath() + "cmd_config\\";
            // Creates the folder so the dialog's starting directory exists.
            FileUtil.MKDir(path);

            // A local dialog, separate from the designer's svDlg field, so the designer's name and
            // filter are not used.
            SaveFileDialog svDlg = new SaveFileDialog();
            svDlg.InitialDirectory = path;
            if (svDlg.ShowDialog() == DialogResult.OK)
            {
                String s = svDlg.FileName;
                String[] pathParts = s.Split('\\');
                String fName = pathParts[pathParts.Length - 1].Split('.')[0];

                // The chosen path is split on '\' and rebuilt with a trailing '\'. For example,
                // \a\b\x gives path \a\b\ and name x. The name is cut at its first '.' as
                // btnLoad_Click cuts it, so \a\b\x.csv also gives name x.
                path = String.Empty;
                for (int i = 0; i < pathParts.Length - 1; i++)
                    path += pathParts[i] + "\\";

                // Stored without an extension; SaveCmdConfig and btnModify_Click add ".csv".
                configFile = fName;
                configPath = path;
                
                SaveCmdConfig(path, fName +".csv");
            }
        }

        /// <summary>
        /// Writes one row per command in loggerList, replacing the file's contents. With the
        /// starting values, the first command is saved as
        /// "COM3,DCON,115200,N81,0,&lt;address&gt;,-1,200,200,$01M,!017060,Full Match," for a port
        /// named COM3.
        /// </summary>
        private void SaveCmdConfig(string path, string fileName)
        {
            // The column order here is the one btnLoad_Click reads by position (fields[0] to
            // fields[11]).
            string headLog = "COM,Protocol,Baudrate,DataFormat,Checksum,Address,Slot,Timeout(ms),Timespan(ms),SendCmd,ComparedStr,ComparedMode"; ;
            List<string> configCmd = new List<string>();

            for (int i = 0; i < loggerList.Count; i++)
            {
                LogPattern pattern = loggerList[i];
                string s = string.Empty;

                s += "COM" + pattern.io.usePort.ToString() + ",";
                // Protocol codes 0, 1 and 3 are written as DCON, RTU and ASCII, the names
                // btnLoad_Click maps back.
                if (pattern.io.useProtocol == 0) s += "DCON,";
                else if (pattern.io.useProtocol == 1) s += "RTU,";
                else if (pattern.io.useProtocol == 3) s += "ASCII,";

                // Writes the rate itself, for example code 10 as 115200, not the code.
                s += baud[pattern.io.useBaudrate].ToString() + ",";

                // Stop bits are checked before parity, as in lstCmd_SelectedIndexChanged.
                if (pattern.io.useStopBit == 2) s += "N82,";
                else if (pattern.io.useParity == 2) s += "E81,";
                else if (pattern.io.useParity == 1) s += "O81,";
                else s += "N81,";

                s += pattern.io.useChecksum.ToString() + ",";

                // The address is written in hex, so 26 is saved as "1A". btnLoad_Click reads it
                // back in base 16.
                s += pattern.io.netAddress.ToString("X") + ",";

                s += pattern.io.slotLocate.ToString() + ",";

                s += pattern.io.useTimeout.ToString() + ",";

                // Written as stored, including -1 for the one-time entry.
                s += pattern.nextCmdTicks.ToString() + ",";

                // Saves originalCmd, the text the Modbus path sends.
                s += pattern.cmdPtn.originalCmd + ",";

                s += pattern.comparedStr + ",";

                if (pattern.compareMode == 0) s += "Full Match,";
                else if (pattern.compareMode == 1) s += "Length Match,";
                else s += "Partial Match,";


                configCmd.Add(s);
                
            }

            Log log = new Log(path, fileName);
            log.OpenOverwrite(headLog);
            log.Overwrite(configCmd);
        }

        /// <summary>
        /// Replaces the whole command list with the rows of the chosen file. It always opens
        /// &lt;name&gt;.csv in the chosen folder, so picking x.txt reads x.csv.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog opDlg = new OpenFileDialog();
            opDlg.InitialDirectory = FileUtil.GetAppPath() + "cmd_config\\";

            string path = FileUtil.GetAppPath() + "cmd_config\\";
            FileUtil.MKDir(path);

            if (opDlg.ShowDialog() == DialogResult.OK)
            {
                String s = opDlg.FileName;
                String[] pathParts = s.Split('\\');
                // configFile is changed here even when the file turns out to hold no commands.
                configFile = pathParts[pathParts.Length - 1];
                string[] values = configFile.Split('.');
                configFile = values[0];
                
                path = String.Empty;

                for (int i = 0; i < pathParts.Length - 1; i++)
                    path += pathParts[i] + "\\";
                Log log = new Log(path, configFile + ".csv");
                List<string> list = log.ReadAll( -1, ',', 0,true);
                int j = 0;
                // More than one line is needed, the header plus at least one command; otherwise
                // the list and lstCmd stay as they were.
                if (list.Count > 1)
                {
                    this.lstCmd.Items.Clear();
                    loggerList = new List<LogPattern>();
                    foreach (string line in list)
                    {
                        // j counts lines read, so j = 0 skips the header and command k sits on
                        // line k + 1.
                        if (j > 0)
                        {
                            string[] fields = line.Split(',');
                            LogPattern pattern = new LogPattern();
                            pattern.io = new CIO();
                            // Fields are read by position in SaveCmdConfig's column order.
                            pattern.io.usePort = Convert.ToInt16(fields[0].Substring(3));
                            if (fields[1] == "DCON") pattern.io.useProtocol = 0;
                            else if (fields[1] == "RTU") pattern.io.useProtocol = 1;
                            else if (fields[1] == "ASCII") pattern.io.useProtocol = 3;

                            // Turns the rate text back into a baud code. An unknown rate becomes
                            // code 6 (9600).
                            if (fields[2] == "115200") pattern.io.useBaudrate = 10;
                            else if (fields[2] == "57600") pattern.io.useBaudrate = 9;
                            else if (fields[2] == "38400") pattern.io.useBaudrate = 8;
                            else if (fields[2] == "19200") pattern.io.useBaudrate = 7;
                            else if (fields[2] == "9600") pattern.io.useBaudrate = 6;
                            else if (fields[2] == "4800") pattern.io.useBaudrate = 5;
                            else if (fields[2] == "2400") pattern.io.useBaudrate = 4;
                            else if (fields[2] == "1200") pattern.io.useBaudrate = 3;
                            else pattern.io.useBaudrate = 6;

                            // Data bits are always 8. An unknown format text falls back to N81.
                            pattern.io.useDataBit = 8;
                            if (fields[3] == "N81")
                            {
                                pattern.io.useParity = 0;
                                pattern.io.useStopBit = 1;
                            }
                            else if (fields[3] == "N82")
                            {
                                pattern.io.useParity = 0;
                                pattern.io.useStopBit = 2;
                            }

                            else if (fields[3] == "E81")
                            {
                                pattern.io.useParity = 2;
                                pattern.io.useStopBit = 1;
                            }
                            else if (fields[3] == "O81")
                            {
                                pattern.io.useParity = 1;
                                pattern.io.useStopBit = 1;
                            }
                            else
                            {
                                pattern.io.useParity = 0;
                                pattern.io.useStopBit = 1;
                            }

                            pattern.io.useChecksum = Convert.ToInt16(fields[4]);

                            // Reads the address as hex, matching SaveCmdConfig.
                            pattern.io.netAddress = Convert.ToInt16(fields[5], 16);

                            pattern.io.slotLocate = Convert.ToInt16(fields[6]);

                            pattern.io.useTimeout = Convert.ToInt16(fields[7]);


                            // Read as Int32; the largest table value, 600000, does not fit in a
                            // short.
                            pattern.nextCmdTicks = Convert.ToInt32(fields[8]);


                            // j - 1 removes the header line from the numbering, so the first
                            // command is Cmd0.
                            pattern.cmdPtn = new CmdDebug("Cmd" + (j - 1).ToString());
                            pattern.cmdPtn.cmd = fields[9];
                            pattern.cmdPtn.originalCmd = fields[9];
                            pattern.comparedStr = fields[10];

                            this.lstCmd.Items.Add("[" + (j - 1).ToString() + "]" + pattern.cmdPtn.originalCmd + "==>" + pattern.comparedStr);

                            // Any mode text other than the two names shown becomes mode 2.
                            if (fields[11] == "Full Match") pattern.compareMode = 0;
                            else if (fields[11] == "Length Match") pattern.compareMode = 1;
                            else pattern.compareMode = 2;

                            loggerList.Add(pattern);
                        }
                        j++;
                    }
                    // Selecting row 0 raises lstCmd_SelectedIndexChanged, which loads the first
                    // command into the edit controls.
                    this.lstCmd.SelectedIndex = 0;
                    // configPath changes only when commands were actually loaded.
                    configPath = path;
                }
            }
        }
        #endregion

        #region page 2 button handler

        /// <summary>
        /// Sets backPlanePort for the platform, shows the slot list (enabled, slot 0) for the
        /// backplane port or the address list (enabled, address 1) for any other port, and then
        /// loads that client's modules. Platform codes outside the five constants leave
        /// backPlanePort unchanged.
        /// </summary>
        private void cboClientPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ( Utility.OSPlatform == OS_WINCE || Utility.OSPlatform == OS_LINUX ) backPlanePort = 0;
            else if (Utility.OSPlatform == OS_WIN32 || Utility.OSPlatform == OS_DOS || Utility.OSPlatform == OS_NETWORK) backPlanePort = 1;

            if (this.cboClientPort.Text == "COM" + backPlanePort.ToString())
            {
                UpdateCboAddress(0, 0, true); 
            }
            else
            {
                UpdateCboAddress(1, 1, true);
            }



            if (this.cboClientPort.SelectedIndex != -1)
            {
                String s = (string)this.cboClientPort.Items[this.cboClientPort.SelectedIndex];
                // "COM3" gives 3.
                int p = Convert.ToInt16(s.Substring(3));
                int index = GetClientPortIndex(p);
                // A port with no client in InterfaceContainer keeps the current module list.
                if (index != -1) LoadClientIOList(index);
            }
        }

        /// <summary>
        /// Returns the position in InterfaceContainer of the client with the given portIndex, or -1
        /// when there is none. The loop does not stop at a match, so the last matching client wins.
        /// </summary>
        private int GetClientPortIndex(int portNo)
        {
            int result = -1;
            int index = 0;
            if (IOAPI.InterfaceContainer.Count > 0)
            {
                foreach (ClientInterface client in IOAPI.InterfaceContainer)
                {
                    if (portNo == client.portIndex)
                    {
                        result = index;
                    }
                    index++;
                }
            }

            return result;
        }

        /// <summary>
        /// Does nothing when InterfaceContainer is empty; otherwise it rebuilds the module list for
        /// the given position.
        /// </summary>
        private void LoadClientIOList(int clientIndex)
        {
            if (IOAPI.InterfaceContainer.Count > 0)
            {
                LoadClientIO(clientIndex);
            }
        }

        /// <summary>
        /// Fills the edit controls from the module on the selected row. If the rows no longer line
        /// up with portIOList and the lookup throws, the exception is caught and its message is
        /// written to the console with the list count and the row index.
        /// </summary>
        private void lstID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lstID.SelectedIndex != -1)
            {
                try
                {
                    CIO io = portIOList[this.lstID.SelectedIndex];
                    UpdateFunction(io);
                }
                catch (Exception ex)
                {
                    Console.WriteLine( ex.Message + "  ioCnt ={0}, index ={1}", portIOList.Count, this.lstID.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Copies a searched module's port, protocol, format, checksum, baud and timeout into the
        /// edit controls. It then shows the slot or address, fills the command reference list from
        /// CmdParser, and sets the compared text to the module's searchedIDResult.
        /// </summary>
        private void UpdateFunction(CIO io)
        {
            int i = 0;
            #region switch to selceted value in combo box for port
            foreach (string s in cboComport.Items)
            {
                // Selects the first row whose number equals the module's port. If none matches,
                // the combo keeps its choice.
                if (Convert.ToInt16(s.Substring(3)) == io.usePort)
                {
                    this.cboComport.SelectedIndex = i;
                    break;
                }
                i++;
            }
            #endregion

            #region switch to selceted value in combo box Protocol
            if (io.useProtocol == 0) this.cboProtocol.SelectedIndex = 0;
            else if (io.useProtocol == 1) this.cboProtocol.SelectedIndex = 1;
            else if (io.useProtocol == 3) this.cboProtocol.SelectedIndex = 2;
            else MessageBox.Show("Unknow Protocol " + io.useProtocol.ToString(), "Error");
            #endregion

            #region switch to selceted value in combo box data format
            if (io.useStopBit == 2) this.cboFormat.SelectedIndex = 1;
            else if (io.useParity == 2) this.cboFormat.SelectedIndex = 2;
            else if (io.useParity == 1) this.cboFormat.SelectedIndex = 3;
            else this.cboFormat.SelectedIndex = 0;
            #endregion

            #region checksum
            // Only DCON modules (protocol 0) enable the checksum box. For other protocols the box
            // keeps its old selection, which Add still reads.
            if (io.useProtocol > 0)
            {
                this.cboChecksum.Enabled = false;
            }
            else
            {
                this.cboChecksum.Enabled = true;
                this.cboChecksum.SelectedIndex = io.useChecksum;
            }
            #endregion

            #region switch to selceted value in combo box baudrate
            // Same 10 - code inversion as in lstCmd_SelectedIndexChanged.
            this.cboBaudrate.SelectedIndex = 10 - io.useBaudrate;
            #endregion

            #region switch to selceted value in combo box timeout
            bool found = false;
            for (int j = 0; j < timeoutArr.Length; j++)
            {
                if (io.useTimeout == timeoutArr[j])
                {
                    found = true;
                    this.cboTimeout.SelectedIndex = j;
                }
            }
            if (!found ) this.cboTimeout.SelectedIndex = 0;
            #endregion

            // Same slot or address rule as in lstCmd_SelectedIndexChanged, with the list left
            // disabled.
            if (io.slotLocate == -1) 
            {
                 UpdateCboAddress(1, io.netAddress, false);
            }
            else 
            {
                if (io.module.ru87K)
                {
                    UpdateCboAddress(1, io.netAddress, false);
                }
                else
                {
                    UpdateCboAddress(0, io.slotLocate, false);
                }


            }
            #region update command name list
            this.cboCmdSelector.Items.Clear();
            List<string> cmdList = new List<string>();
            if (CmdParser.LoadSupportCmdName(io, cmdList))
            {
                foreach (string s in cmdList )
                    this.cboCmdSelector.Items.Add(s);
            }
            // Raises cboCmdSelector_SelectedIndexChanged_1, which puts the first reference command
            // into txtSendCmd.
            this.cboCmdSelector.SelectedIndex = 0;
            #endregion

            #region update compare respond string
            this.txtCmpResponse.Text = io.module.searchedIDResult;
            #endregion
        }

        /// <summary>
        /// The backplane port gets an enabled slot list. Any other port disables the combo and
        /// clears its selection, so Add then reads index -1.
        /// </summary>
        private void cboComport_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ( Utility.OSPlatform == OS_WINCE || Utility.OSPlatform == OS_LINUX ) backPlanePort = 0;
            else if (Utility.OSPlatform == OS_WIN32 || Utility.OSPlatform == OS_DOS || Utility.OSPlatform == OS_NETWORK) backPlanePort = 1;

            if (this.cboComport.Text == "COM" + backPlanePort.ToString())
                LoadSlotList();
            else
            {
                this.cboSlotList.Enabled = false;
                this.cboSlotList.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Fills cboSlotList with slot names. WinCE and Linux number them from 0 and other listed
        /// platforms from 1: a slot count of 4 gives Slot0–Slot3 or Slot1–Slot4. The byte casts
        /// keep only the low eight bits of the count. Other platform codes leave the list empty but
        /// enabled.
        /// </summary>
        private void LoadSlotList()
        {
            this.cboSlotList.Enabled = true;
            int cnt = 0;
            this.cboSlotList.Items.Clear();
            if (Utility.OSPlatform == OS_WINCE || Utility.OSPlatform == OS_LINUX )
            {
                cnt = (byte)Platform.GetSlotCount();
                for (int i = 0; i < cnt; i++)
                {
                    this.cboSlotList.Items.Add("Slot" + i.ToString());
                }
            }
            else if (Utility.OSPlatform == OS_WIN32 || Utility.OSPlatform == OS_DOS || Utility.OSPlatform == OS_NETWORK)
            {
                cnt = (byte)(((int)Platform.GetSlotCount()) + 1);
                for (int i = 1; i < cnt; i++)
                {
                    this.cboSlotList.Items.Add("Slot" + i.ToString());
                }
            }
        }


        /// <summary>
        /// Writes the edit controls back into the selected entry with the same mappings as
        /// btnAdd_Click, then saves the whole list. The save also runs when no row is selected.
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {

            int index = this.lstCmd.SelectedIndex;

            if (index != -1)
            {
                LogPattern pattern = loggerList[index];
                // Same port, baud, slot or address, protocol and format rules as btnAdd_Click.
                pattern.io.usePort = Convert.ToInt16(this.cboComport.Text.Substring(3));

                pattern.io.useBaudrate = 10 - this.cboBaudrate.SelectedIndex;
                pattern.io.useChecksum = (short)this.cboChecksum.SelectedIndex;

                if (pattern.io.usePort == backPlanePort)
                {
                    if (Utility.OSPlatform == OS_WINCE || Utility.OSPlatform == OS_LINUX) pattern.io.slotLocate = (short)this.cboSlotList.SelectedIndex;
                    else pattern.io.slotLocate = (short)(this.cboSlotList.SelectedIndex + 1);
                    pattern.io.netAddress = 0;
                }
                else
                {
                    pattern.io.slotLocate = -1;
                    pattern.io.netAddress = (short)this.cboSlotList.SelectedIndex;
                }

                if (this.cboProtocol.SelectedIndex > 1) pattern.io.useProtocol = 3; // 3 - ASCII protocol
                else pattern.io.useProtocol = (short)this.cboProtocol.SelectedIndex;

                if (this.cboFormat.SelectedIndex == 0)
                {
                    pattern.io.useDataBit = 8;
                    pattern.io.useParity = 0;
                    pattern.io.useStopBit = 1;
                }
                else if (this.cboFormat.SelectedIndex == 1)
                {
                    pattern.io.useDataBit = 8;
                    pattern.io.useParity = 0;
                    pattern.io.useStopBit = 2;
                }
                else if (this.cboFormat.SelectedIndex == 2)
                {
                    pattern.io.useDataBit = 8;
                    pattern.io.useParity = 2;
                    pattern.io.useStopBit = 1;
                }
                else if (this.cboFormat.SelectedIndex == 3)
                {
                    pattern.io.useDataBit = 8;
                    pattern.io.useParity = 1;
                    pattern.io.useStopBit = 1;
                }

                // Same rule as in btnAdd_Click that keeps the delay no shorter than the timeout.
                pattern.io.useTimeout = (short)timeoutArr[this.cboTimeout.SelectedIndex];
                if (this.cboSpan.SelectedIndex <= this.cboTimeout.SelectedIndex)
                {
                    this.cboSpan.SelectedIndex = this.cboTimeout.SelectedIndex;
                    pattern.nextCmdTicks = spanArr[this.cboTimeout.SelectedIndex];
                }
                else
                {
                    pattern.nextCmdTicks = spanArr[this.cboSpan.SelectedIndex];
                }

                pattern.cmdPtn = new CmdDebug("Cmd" + index.ToString());
                pattern.cmdPtn.cmd = this.txtSendCmd.Text;
                pattern.cmdPtn.originalCmd = this.txtSendCmd.Text;
                pattern.comparedStr = this.txtCmpResponse.Text;
                // Rewrites only this row's text; the other rows keep their labels.
                this.lstCmd.Items[index] = "[" + index.ToString() + "]" + pattern.cmdPtn.cmd + "==>" + pattern.comparedStr;
                pattern.compareMode = (short)this.cboCmpMode.SelectedIndex;
                loggerList[index] = pattern;

                
            }
            // configPath starts as the app's cmd_config folder, so before any load or save the
            // list goes to cmd_config.txt.csv there.
            if (configPath != String.Empty)
            {
                SaveCmdConfig(configPath, configFile + ".csv");
            }
            this.btnModify.Enabled = false;
        }

        /// <summary>
        /// Shows the soft input panel when either command text box gets focus.
        /// </summary>
        private void ShowKeyBoard(object sender, EventArgs e)
        {
            this.inputPanel1.Enabled = true;
        }

        /// <summary>
        /// Hides the input panel when the edit page itself gets focus.
        /// </summary>
        private void tbEditPage_GotFocus(object sender, EventArgs e)
        {
            this.inputPanel1.Enabled = false;
        }

        /// <summary>
        /// Mode 3 (None) empties and disables the compared box. Mode 1 puts a length prompt in it
        /// and modes 0 and 2 a data prompt, each replacing any text already there.
        /// </summary>
        private void cboCmpMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cboCmpMode.SelectedIndex == 3)
            {
                txtCmpResponse.Text = "";
                txtCmpResponse.Enabled = false;
            }
            else
            {
                if (this.cboCmpMode.SelectedIndex == 1)
                {
                    txtCmpResponse.Text = "Input Data Length";
                }
                else 
                {
                    txtCmpResponse.Text = "Input Compared Data";
                }

                txtCmpResponse.Enabled = true;
            }
        }

        #endregion

        #region page 2 search COM port

        /// <summary>
        /// The button text decides the action: "Start Search" starts a search on the chosen port
        /// and "Stop Search" stops it. lstID is disabled on every click, and only StopSearch
        /// enables it again.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {

            this.lstID.Enabled = false;

            // Returns when no client port is chosen.
            if (this.cboClientPort.SelectedIndex == -1) return;
            
            // "COM2" gives 2.
            port = Convert.ToInt16(this.cboClientPort.Text.Substring(3));

            if (btnSearch.Text == "Start Search")
            {
                btnSearch.Text = "Stop Search";
                StartSearch(port);
            }
            else
            {
                btnSearch.Text = "Start Search";
                StopSearch(port);
                int index = GetClientPortIndex(port);

                // The search events fill IOList while lstID gets rows. After stopping, the list is
                // rebuilt from InterfaceContainer so its rows line up with portIOList again. A port
                // with no client there has no modules to list.
                if (index != -1) LoadClientIOList(index);
                else ClearLstV();
            }

        }

        /// <summary>
        /// Searches the backplane when p is the platform's backplane port (0 on WinCE and Linux, 1
        /// on Win32, DOS and network). Any other port has its search options saved, is opened and
        /// is searched as a serial port. portNumber is set first so OnSearchChagneEvent shows the
        /// port being searched. Unknown platform codes always search as a serial port.
        /// </summary>
        private void StartSearch(int p)
        {
            searchFlag = true;

            if (Utility.OSPlatform == OS_WINCE)
            {
                if (p == 0)
                {
                    //search back plane
                    Utility.sOption.portNumber = (short)p;
                    ClearLstV();
                    Utility.SearchBackPlane();
                }
                else
                {
                    //search com port
                    Utility.sOption.portNumber = (short)p;
                    Document.SaveSearchOption();
                    ClearLstV();
                    Utility.OpenCom(p);
                    Utility.SearchComport();
                }
            }

            else if (Utility.OSPlatform == OS_WIN32)
            {
                if (p == 1)
                {
                    //search back plane
                    Utility.sOption.portNumber = (short)p;
                    IOList.Clear();
                    ClearLstV();

                    Utility.SearchBackPlane();
                }
                else
                {
                    Utility.sOption.portNumber = (short)p;
                    Document.SaveSearchOption();
                    ClearLstV();
                    Utility.OpenCom(p);
                    Utility.SearchComport();

                }

            }

            else if (Utility.OSPlatform == OS_DOS)
            {
                if (p == 1)
                {
                    //search back plane
                    Utility.sOption.portNumber = (short)p;
                    ClearLstV();
                    Utility.SearchBackPlane();
                }
                else
                {
                    Utility.sOption.portNumber = (short)p;
                    Document.SaveSearchOption();
                    IOList.Clear();
                    ClearLstV();
                    Utility.OpenCom(p);
                    Utility.SearchComport();

                }

            }

            else if (Utility.OSPlatform == OS_NETWORK)
            {
                if (p == 1)
                {
                    //search back plane
                    Utility.sOption.portNumber = (short)p;
                    ClearLstV();
                    Utility.SearchBackPlane();

                }
                else
                {
                    Utility.sOption.portNumber = (short)p;
                    Document.SaveSearchOption();
                    IOList.Clear();
                    ClearLstV();
                    Utility.OpenCom(p);
                    Utility.SearchComport();

                }

            }

            else if (Utility.OSPlatform == OS_LINUX)
            {
                if (p == 0)
                {
                    //search back plane
                    Utility.sOption.portNumber = (short)p;
                    ClearLstV();
                    Utility.SearchBackPlane();
                }
                else
                {
                    //search com port
                    Utility.sOption.portNumber = (short)p;
                    Document.SaveSearchOption();
                    IOList.Clear();
                    ClearLstV();
                    Utility.OpenCom(p);
                    Utility.SearchComport();
                }
            }
            else
            {
                Utility.sOption.portNumber = (short)p;
                Document.SaveSearchOption();
                ClearLstV();
                Utility.OpenCom(p);
                Utility.SearchComport();
            }
            // Runs after every branch, so the options are saved even for backplane searches.
            Document.SaveSearchOption();

        }

        /// <summary>
        /// Empties only the lstID rows; portIOList keeps its modules.
        /// </summary>
        private void ClearLstV()
        {
            lstID.Items.Clear();
        }

        /// <summary>
        /// Closes port p whichever kind of search StartSearch ran.
        /// </summary>
        private void StopSearch(short p)
        {
            this.lstID.Enabled = true;
            searchFlag = false;
            Utility.CloseCom(p);
        }


        /// <summary>
        /// While a search runs, shows the settings being tried in the status bar. For example,
        /// address 26 appears as "Address:26[1Ah]". The format index comes from the first option
        /// flag that is set, in the order N81, N82, even, odd, and is 0 when none is set.
        /// </summary>
        private void OnSearchChagneEvent(CIO io)
        {
            if (searchFlag)
            {
                int formatIndex = 0;
                if (Utility.sOption.useN81) formatIndex = 0;
                else if (Utility.sOption.useN82) formatIndex = 1;
                else if (Utility.sOption.useEven) formatIndex = 2;
                else if (Utility.sOption.useOdd) formatIndex = 3;
                string s = "COM:" + Utility.sOption.portNumber.ToString() + "[" +  Var.parityS[formatIndex] + "]";

                if (io.slotLocate >= 0) s += " || Slot:" + io.slotLocate.ToString() + string.Format( "[{0:X2}h]", io.slotLocate );
                else s += " || Address:" + io.netAddress.ToString() + string.Format("[{0:X2}h]", io.netAddress);
                
                // useBaudrate and useChecksum are used as indexes into the Var tables.
                s += " || Baud Rate:" + Var.BaudRateSelection[io.useBaudrate].ToString();
                s += " || Checksum:" + Var.checksumStr[io.useChecksum];
                sbar.Text = s;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Lists a found module only if its useProtocol is below 1 and its ID does not start with
        /// "80" or "81". Rows go to lstID and modules to IOList, not to portIOList.
        /// </summary>
        private void OnSearchEvent(CIO io)
        {
            if (searchFlag)
            {

                if (io.useProtocol < 1 && io.module.ID.Substring(0, 2) != "80" && io.module.ID.Substring(0, 2) != "81")
                {
                    if ( io.slotLocate == -1 ) lstID.Items.Add("AA[" + io.netAddress.ToString() + "]," + io.module.ID);
                    else  lstID.Items.Add("S[" + io.slotLocate.ToString() + "]," + io.module.ID);
                    IOList.Add(io);
                }
                Application.DoEvents();
            }
        }

        #endregion

        /// <summary>
        /// Same steps as cboCmdSelector_SelectedIndexChanged_1 below.
        /// </summary>
        private void cboCmdSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lstID.SelectedIndex != -1)
            {
                CIO io = portIOList[this.lstID.SelectedIndex];
                CmdDebug cmdPtn = new CmdDebug("");
                if (this.cboCmdSelector.SelectedIndex != -1)
                {
                    cmdPtn.cmdName = this.cboCmdSelector.Items[this.cboCmdSelector.SelectedIndex].ToString();
                    CmdParser.GetCmdByName(io, ref cmdPtn);

                }
                this.txtSendCmd.Text = cmdPtn.cmd;
                if (this.cboCmdSelector.SelectedIndex == 0) this.txtCmpResponse.Text = io.module.searchedIDResult;
                else this.txtCmpResponse.Text = "";
            }
        }

        /// <summary>
        /// Loads the selected report from reportPath into LV, one row per line after the header.
        /// Field 2 (COM) becomes the item text and fields 3–6 and 8–11 the sub-items, skipping the
        /// compare mode so the row matches LV's columns.
        /// </summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            if (this.cboReportList.Items.Count > 0)
            {
                string reportName = (string)cboReportList.Items[cboReportList.SelectedIndex];
                this.LV.Items.Clear();
                Log cmdLog = new Log(this.reportPath, reportName);
                List<string> list = cmdLog.ReadAll(-1, ',',0,true);
                // Removes the header line written by runMonitor.
                list.RemoveAt(0);
                int lvIdx = 0;
                
                foreach (string line in list )
                {
                    string[] values = line.Split(',');


                    System.Windows.Forms.ListViewItem item;
                    item = new System.Windows.Forms.ListViewItem();
                    item.Text = values[2];
                    LV.Items.Add(item);


                    System.Windows.Forms.ListViewItem.ListViewSubItem
                          it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    it.Text = values[3];
                    LV.Items[lvIdx].SubItems.Add(it);

                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    it.Text = values[4];
                    LV.Items[lvIdx].SubItems.Add(it);

                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    it.Text = values[5];
                    LV.Items[lvIdx].SubItems.Add(it);

                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    it.Text = values[6];
                    LV.Items[lvIdx].SubItems.Add(it);

                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    it.Text = values[8];
                    LV.Items[lvIdx].SubItems.Add(it);

                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    it.Text = values[9];
                    LV.Items[lvIdx].SubItems.Add(it);

                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    it.Text = values[10];
                    LV.Items[lvIdx].SubItems.Add(it);

                    it = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                    it.Text = values[11];
                    LV.Items[lvIdx].SubItems.Add(it);


                    lvIdx++;
                }
            }
        }



        /// <summary>
        /// Looks up the chosen reference command for the selected module and puts its text into
        /// txtSendCmd. Entry 0 uses the module's searchedIDResult as the expected reply; other
        /// entries leave the reply empty. With no command selected, txtSendCmd gets the cmd of a
        /// CmdDebug created with an empty name.
        /// </summary>
        private void cboCmdSelector_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (this.lstID.SelectedIndex != -1)
            {
                CIO io = portIOList[this.lstID.SelectedIndex];
                CmdDebug cmdPtn = new CmdDebug("");
                if (this.cboCmdSelector.SelectedIndex != -1)
                {
                    cmdPtn.cmdName = this.cboCmdSelector.Items[this.cboCmdSelector.SelectedIndex].ToString();
                    CmdParser.GetCmdByName(io, ref cmdPtn);

                }
                this.txtSendCmd.Text = cmdPtn.cmd;
                if (this.cboCmdSelector.SelectedIndex == 0) this.txtCmpResponse.Text = io.module.searchedIDResult;
                else this.txtCmpResponse.Text = "";
            }
        }
        #region UI function

        /// <summary>
        /// Fills cboSlotList either with slots (addType 0) or with addresses 0–255 (addType 1),
        /// selects the given slot or address, and enables or disables the combo. On Win32, DOS and
        /// network platforms slots start at 1, so slot 3 selects index 2 ("Slot3") and slot 0 also
        /// selects index 0.
        /// </summary>
        private void UpdateCboAddress(int addType, int address, bool enable)
        {
            //address type =0 : slot
            //address type =1 : address

            if (addType == 0)
            {
                this.lbAA.Text = "Slot";
                LoadSlotList();
                if (Utility.OSPlatform == OS_WINCE || Utility.OSPlatform == OS_LINUX) 
                    this.cboSlotList.SelectedIndex = address;
                else
                {
                    if (address == 0) this.cboSlotList.SelectedIndex = 0;
                    else this.cboSlotList.SelectedIndex = address - 1;
                }
            }
            else
            {
                this.lbAA.Text = "Address";
                cboSlotList.Items.Clear();
                // Each address shows its decimal and hex forms, for example "26[1Ah]", so the row
                // index equals the address.
                for (int j = 0; j < 256; j++) this.cboSlotList.Items.Add(j.ToString() + "[" + j.ToString("X2") + "h]");
                // The address is used as the row index, so it must be within 0–255.
                this.cboSlotList.SelectedIndex = address;
            }

            this.cboSlotList.Enabled = enable;
        }


        #endregion

        
        private void frm_Logger_Deactivate(object sender, EventArgs e)
        {
        }

        #region Data

        // the value must be keaped in the same with combo box then use index to get the corresponding value
        static int[] baud = new int[] { 0, 0, 0, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        /// <summary>
        /// Same order as cboTimeout's items, so a combo index is also an index here.
        /// </summary>
        static int[] timeoutArr = new int[] { 100, 200, 300, 500, 1000, 1500, 3000, 6000 };
        /// <summary>
        /// Same order as cboSpan's items, ending with -1 for the one-time entry.
        /// </summary>
        static int[] spanArr = new int[] { 100, 200, 300, 500, 1000, 1500, 3000, 10000, 30000, 60000, 300000, 600000, -1 };

        // platform codes reported by Utility.OSPlatform
        private const int OS_WINCE = 1;
        private const int OS_WIN32 = 2;
        private const int OS_DOS = 3;
        private const int OS_NETWORK = 4;
        private const int OS_LINUX = 5;

        // result codes returned by the command functions
        private const short ERR_NO_ERROR = 0;
        /// <summary>
        /// Treated like ERR_NO_ERROR on the Modbus path: the reply bytes are decoded into the
        /// response text.
        /// </summary>
        private const short ERR_MODBUS_EXCEPTION = 13;
        /// <summary>
        /// The only result code runMonitor counts as a timeout.
        /// </summary>
        private const short ERR_TIMEOUT = 15;
        
        #endregion

    }

}

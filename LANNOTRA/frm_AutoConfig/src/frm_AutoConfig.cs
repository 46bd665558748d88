/*
 * Shows one row per backplane slot, reads each slot's module name over a serial port when the form
 * loads, and lets the user pick an INI file per slot that OffLineIO.Config applies to that module.
 * The constructor picks the port and first slot number from Utility.OSPlatform, subscribes to
 * EventCenter events and builds the rows. The load handler then fills the scanned-name labels that
 * later clicks rely on. The activated flag gates the EventCenter handlers that show UI, and Closed
 * detaches them. The INI folder is kept in Document and in a registry value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

using Microsoft.Win32;


namespace LANNOTRA
{
	public class frm_AutoConfig : System.Windows.Forms.Form
    {
        // Register for Windows(R)
        private RegistryKey programKey;    // HKEY_CURRENT_USER
        /// <summary>
        /// Root registry key, set in the load handler and reused by btnLoadConfig_Click, so that
        /// handler relies on the form having loaded first.
        /// </summary>
        private RegistryKey userKey;

        /// <summary>
        /// Passed to uart_Open, uart_Close, doDCONCmd and OffLineIO.Config; the constructor sets it
        /// from the OS platform.
        /// </summary>
        private short usePort = 0;			// Platform COM Port
        /// <summary>
        /// First slot number; the per-slot arrays are indexed by raw slot number, so slots run from
        /// slotBase to slotBase plus the slot count minus one.
        /// </summary>
        private byte slotBase = 0;          // Platform Backplane Slot Base
        private short[] slotConfigStatus = null;

        /// <summary>
        /// Each per-slot array has 8 entries indexed by slot number, so slotBase plus the slot
        /// count must not exceed 8.
        /// </summary>
        private Button[] lbConfigID;
        private Label[] lbSlotIndex;
        private Label[] lbSlotStatus;
        /// <summary>
        /// Holds the scanned module name per slot, or "Empty" until a read succeeds;
        /// LoadConfigHandle passes this text to OffLineIO.Config as the module ID.
        /// </summary>
        private Label[] lbScanIO;
   
        private string pathString = null;
		
		// Platform Key Name
        private string keyPathString = @"SOFTWARE\Apps\Dcon_Utility";

        private int slotCount = 0;

        // File pathString and name
        private static string configFile = string.Empty;

        /// <summary>
        /// Text for slot status codes from OffLineIO.Config or AutoConfigStruct.SlotStatus; only
        /// indices 0 to 11 are filled and the rest stay null.
        /// </summary>
        private static string[] SlotStatusStr = new string[20];
        /// <summary>
        /// Text for per-command codes 0 to 5, looked up from the iStatus array in LoadConfigHandle.
        /// </summary>
        private static string[] CmdStatusStr = new string[6];

        /// <summary>
        /// True only between Activated and Closing or Exit; every EventCenter handler here checks
        /// it before showing anything.
        /// </summary>
        private bool activated = false;

        /// <summary>
        /// Filled by LoadVer from the executing assembly's name and version.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;

        string savePath = string.Empty;

        private System.ComponentModel.IContainer components = null;

        private OpenFileDialog opDlg;
        private SaveFileDialog svDlg;
        private StatusBar statusBar;
        private Button btnExit;
        private TabControl tabAutoConfig;
        private TabPage tbAutoConfig;
        private Button btnLoadConfig;
        private Label lbScaned;
        private Label lbConfigStatus;
        private Label lbSlot;
        private Label lbConfigIO;
        private Button btnCancel;
        private Button btnOK;
        private ListBox lstComment;
        private TabPage tbEvent;
        private TabPage tbAbout;
        private ListBox lstAbout;
        private CheckBox ckLogOption;
        private ListBox lstEvent;
        private Button btnSaveEvent;
        private Button btnClear;

		/// <summary>
		/// InitUI must follow InitializeComponent because it adds rows to the first page of
		/// tabAutoConfig.
		/// </summary>
		public frm_AutoConfig()
        {
            #region Config Status String
            SlotStatusStr[ 0] = "OK";                               // Configuration OK
            SlotStatusStr[ 1] = "Module scanned in empty slot";     // Module scaned in empty slot
            SlotStatusStr[ 2] = "Commands not compiable";           // Commands not compile-able
            SlotStatusStr[ 3] = "Configuration failed";             // Configuration failed
            SlotStatusStr[ 4] = "Configuration command wrong format";// Configuration command wrong format
            SlotStatusStr[ 5] = "Read configuration failed";        // Read Config. Failed
            SlotStatusStr[ 6] = "Can not find module";              // Can not find module
            SlotStatusStr[ 7] = "Incorrect module name";
            SlotStatusStr[ 8] = "Internal INIT* pin failed";
            SlotStatusStr[ 9] = "Module address over 255 (FFh)";
            SlotStatusStr[10] = "Command count different";
            SlotStatusStr[11] = "Set response delay time failed";

            CmdStatusStr[0] = "OK";
            CmdStatusStr[1] = "Failed";
            CmdStatusStr[2] = "No response";
            CmdStatusStr[3] = "Not executed";
            CmdStatusStr[4] = "Not supported";
            CmdStatusStr[5] = "Checksum error";

            #endregion

            #region OS Platform 對應 Port 設定初始
            // Platforms 2, 3 and 4 use port 1 and number slots from 1; platforms 1 and 5 use port
            // 0 and slots from 0; any other value leaves both at 0.
            if (Utility.OSPlatform == 1)
            {
                usePort = 0;
                slotBase = 0;
            }
            else if (Utility.OSPlatform == 2)
            {
                usePort = 1;
                slotBase = 1;
            }
            else if (Utility.OSPlatform == 3)
            {
                usePort = 1;
                slotBase = 1;
            }
            else if (Utility.OSPlatform == 4)
            {
                usePort = 1;
                slotBase = 1;
            }
            else if (Utility.OSPlatform == 5)
            {
                usePort = 0;
                slotBase = 0;
            }
            #endregion

            // These static subscriptions stay in place until frm_AutoConfig_Closed removes them,
            // which is why each handler checks activated first.
            EventCenter.AutoConfigEvent += new EventCenter.AutoConfigEventHandler(this.OnAutoConfigResult);
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(this.OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(this.OnExceptionMessage);
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            slotCount = Platform.GetSlotCount();
            InitUI();
		}


        /// <summary>
        /// Shows the source as the box text and msg as its caption, and only while the form is
        /// active.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated == true)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }


        private void frm_AutoConfig_Load(object sender, System.EventArgs e)
        {
            short Port = usePort;

            #region Remove Event Page when not in debug mode
            // Outside debug mode the loop finds the index of the page named tbEvent, and that page
            // is removed, leaving Auto Configuration and About.
            if (Utility.Debug == false)
            {
                int i = 0;
                foreach (TabPage tb in tabAutoConfig.TabPages)
                {
                    if (tb.Name == "tbEvent") break;
                    i++;
                }
                tabAutoConfig.TabPages.RemoveAt(i);
            }
            #endregion


            // OpenSubKey opens read-only and returns null when the subkey does not exist, in which
            // case the status bar shows a placeholder instead of the saved path.
            userKey = Registry.CurrentUser;
            programKey = userKey.OpenSubKey(keyPathString);

            #region Self Directory Name
            if (programKey != null)
            {
                statusBar.Text = (string)programKey.GetValue("Path");
                programKey.Close();
            }
            else statusBar.Text = "Do not have value";
            #endregion


            #region Get Module Name
            // The slot scan runs only when uart_Open returns 0; the port is closed after this
            // block whether or not it opened.
            if (IOAPI.uart_Open(usePort, 115200, 8, 0, 1) == 0)
            {
                // For slotBase 1 and four slots, Slot takes 1, 2, 3 and 4, matching the rows
                // InitUI built.
                for (byte Slot = slotBase; Slot < Platform.GetSlotCount() + slotBase; Slot++)
                {
                    try
                    {
                        CmdDebug cmd = new CmdDebug("GetModuleName");
                        short rcSize = 0;
                        string rcString = string.Empty;
                        short timeout = 0;
                        short Ret = 0;
                        CIO IOStruct = new CIO();

                        IOStruct.useBaudrate = (byte)10;
                        IOStruct.useDataBit = (byte)8;
                        IOStruct.useParity = (byte)0;
                        IOStruct.useStopBit = (byte)1;
                        IOStruct.netAddress = (byte)0;
                        IOStruct.retry = (byte)1;
                        IOStruct.useTimeout = (byte)100;
                        IOStruct.slotLocate = Slot;

                        cmd.cmdType = 100;

                        IOStruct.usePort = Port;
                        // The backplane is switched to this slot before sending, and slotLocate
                        // carries the same number in the request.
                        Platform.ChangeToSlot(Slot);

                        // On a nonzero return the label keeps the "Empty" text from InitUI, which
                        // LoadConfigHandle later refuses.
                        Ret = IOAPI.doDCONCmd(IOStruct, cmd, ref rcSize, "$00M", ref rcString, ref timeout);

                        if (Ret == 0)
                        {
                            // The first three characters of the reply are dropped and the rest is
                            // shown as the module name; a reply shorter than three characters
                            // throws and lands in the catch.
                            lbScanIO[Slot].Text = rcString.Substring(3);
                        }
                    }
                    catch (Exception)
                    {
                        IOAPI.uart_Close(Port);
                    }
                }
            }
            IOAPI.uart_Close(Port);
            #endregion
            LoadVer();
        }

        /// <summary>
        /// Adds one About line for this assembly and one each for the IOAPI, Platform and Utility
        /// libraries, from their GetVersion results.
        /// </summary>
        private void LoadVer()
        {
            System.Reflection.Assembly assembly;
            System.Reflection.AssemblyName fileAssemName;
            
            // get reference to loaded assembly
            assembly = System.Reflection.Assembly.GetExecutingAssembly();
            fileAssemName = assembly.GetName();
            assemName = fileAssemName.Name;
            assemVer = fileAssemName.Version.ToString();

            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add("CommuIO.dll Version :" + IOAPI.GetVersion().ToString());
            lstAbout.Items.Add("Platform.dll Version :" + Platform.GetVersion().ToString());
            lstAbout.Items.Add("Utility.dll Version :" + Utility.GetVersion().ToString());
        }

        /// <summary>
        /// Routes a config event by grade: 0 and 4 update the status bar, 1, 3 and 5 show a box and
        /// log, 2 shows a box and closes the form; other grades only pump messages.
        /// </summary>
        private void OnConfigEvent(int grade, string title, string message)
        {
            if (activated == true)
            {
                switch (grade)
                {
                    // Grade 0 falls through into grade 4; both write the status bar, but only
                    // grade 0 is logged, and only when Log All Commands is ticked.
                    case 0:

                    case 4:
                        if (ckLogOption.Checked == true)
                            if (grade == 0)
                                lstEvent.Items.Add(title + "==>" + message);
                        statusBar.Text = title + "==>" + message;
                        break;
                    case 1:
                        MessageBox.Show(message, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 2:
                        if (ckLogOption.Checked == true)
                            lstEvent.Items.Add(title + "==>" + message);
                        MessageBox.Show(Var.communicationConfigInfo, message);
                        // Closing the form here runs Closing, which clears activated, and then
                        // Closed, which removes the subscriptions.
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

                }
                // Processes pending window messages so the new status text and list entries are
                // drawn before control returns to whoever raised the event.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Builds four controls per slot row at x 10, 130, 190 and 500: a Load Config. button, a
        /// slot label, a status label and a scanned-name label.
        /// </summary>
        private void InitUI()
        {
            const int Left = 40;
            const int Top = 15;

            const int BtnHeight = 25;

            const float fontSize = (float)11.0;

            const int seqOffset = 35;

            slotConfigStatus = new short[8];

            lbConfigID = new Button[8];
            lbSlotIndex = new Label[8];
            lbSlotStatus = new Label[8];
            lbScanIO = new Label[8];

            for (int Slot = slotBase; Slot < Platform.GetSlotCount() + slotBase; Slot++)
            {
                lbConfigID[Slot] = new Button();
                lbConfigID[Slot].Font = new Font("Tahoma", 12F, Font.Style);
                lbConfigID[Slot].Width = 100;
                lbConfigID[Slot].Height = BtnHeight;
                // The slot number in Tag lets the shared Click handler LoadConfigHandle tell which
                // row was clicked.
                lbConfigID[Slot].Tag = Slot;
                lbConfigID[Slot].Text = "Load Config.";
                lbConfigID[Slot].Name = "Config" + Slot.ToString();
                // Rows start 40 pixels down and step 35 per slot; with slotBase 1, slot 3 sits at
                // 15 + 25 + 2 * 35 = 110.
                lbConfigID[Slot].Location = new Point(10, Top + 25 + (Slot - slotBase) * seqOffset);
                lbConfigID[Slot].Click += new System.EventHandler(LoadConfigHandle);
                tabAutoConfig.TabPages[0].Controls.Add(lbConfigID[Slot]);

                lbSlotIndex[Slot] = new Label();
                lbSlotIndex[Slot].Font = new Font("Tahoma", 12F, Font.Style);
                lbSlotIndex[Slot].Width = 55;
                lbSlotIndex[Slot].Height = BtnHeight;
                lbSlotIndex[Slot].Name = "SlotIndex" + Slot.ToString();
                lbSlotIndex[Slot].Text = "Slot:" + Slot.ToString();
                lbSlotIndex[Slot].Location = new Point(130, Top + 25 + (Slot - slotBase) * seqOffset);
                tabAutoConfig.TabPages[0].Controls.Add(lbSlotIndex[Slot]);

                lbSlotStatus[Slot] = new Label();
                lbSlotStatus[Slot].Font = new Font("Tahoma", 12F, Font.Style);
                lbSlotStatus[Slot].Width = 280;
                lbSlotStatus[Slot].Height = BtnHeight;
                lbSlotStatus[Slot].TextAlign = ContentAlignment.MiddleCenter;
                lbSlotStatus[Slot].Name = "SlotStatus" + Slot.ToString();
                lbSlotStatus[Slot].Text = "-";
                lbSlotStatus[Slot].BackColor = Color.White;
                lbSlotStatus[Slot].Location = new Point(190, Top + 25 + (Slot - slotBase) * seqOffset);
                tabAutoConfig.TabPages[0].Controls.Add(lbSlotStatus[Slot]);

                lbScanIO[Slot] = new Label();
                lbScanIO[Slot].Font = new Font("Tahoma", 12F, Font.Style);
                lbScanIO[Slot].Width = 80;
                lbScanIO[Slot].Height = BtnHeight;
                lbScanIO[Slot].BackColor = Color.Aqua;
                lbScanIO[Slot].Name = "ScanIO" + Slot.ToString();
                // Starts as "Empty"; the load handler overwrites it only on a successful read.
                lbScanIO[Slot].Text = "Empty";
                lbScanIO[Slot].ForeColor = Color.Black;
                lbScanIO[Slot].BackColor = Color.White;
                lbScanIO[Slot].Location = new Point(500, Top + 25 + (Slot - slotBase) * seqOffset);
                tabAutoConfig.TabPages[0].Controls.Add(lbScanIO[Slot]);
            }

            // With btnLoadConfig.Top at 342 from the designer, the comment list gets a height of
            // 312.
            lstComment.Height = btnLoadConfig.Top - 30;
        }



        /// <summary>
        /// Configures one slot from an INI file the user picks, then shows the slot status text and
        /// one event line per command.
        /// </summary>
        private void LoadConfigHandle(object sender, System.EventArgs e)
        {
            // Tag holds the boxed int slot set in InitUI; ToString then Parse turns it into a
            // short.
            short Slot = short.Parse(((Button)(sender)).Tag.ToString());
            short Status = 0;
            short iSize = 0;
            // OffLineIO.Config fills iStatus and sets iSize to the number of valid entries.
            short[] iStatus = new short[128];
            string scanID = lbScanIO[Slot].Text;
            string curPath;

            // A slot whose name was not read at load, or whose text is shorter than three
            // characters, has nothing to configure.
            if (scanID == null || scanID.Length < 3 || scanID == "Empty")
            {
                MessageBox.Show("No Module At Slot " + Slot.ToString(), "Configure Error");
                return;
            }

          

            // Config File
            OpenFileDialog openFile = new OpenFileDialog();

            // Filter File Extesion
            openFile.Filter = "INI Files (*.ini)|*.INI";

            //INIT狀態顯示檔案目錄
            if (Document.autoConfigPath == string.Empty ||
                Document.autoConfigPath == @"\")
            {
                // An empty path, or the "\" that btnLoadConfig_Click stores for an empty
                // selection, falls back to the auto_Config folder under the application path.
                openFile.InitialDirectory = FileUtil.GetAppPath() + "auto_Config\\";
            }
            else
                openFile.InitialDirectory = Document.autoConfigPath;

            curPath = openFile.InitialDirectory;
            // Creates the start folder if needed before the dialog opens on it.
            FileUtil.MKDir(curPath);
            
            // 顯示開啟檔案對話框
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string[] pathParts;
                    string configPath;
                    string fileName;
                    // Splits the chosen file into folder and name: C:\cfg\a.ini gives fileName
                    // a.ini and configPath C:\cfg\ with its trailing backslash.
                    pathParts = openFile.FileName.Split('\\');
                    fileName = pathParts[pathParts.Length - 1];
                    configPath = string.Empty;
                    for (int i = 0; i < pathParts.Length - 1; i++)
                        configPath += pathParts[i] + "\\";
                    savePath = configPath;
                    // The returned status indexes SlotStatusStr and each iStatus entry indexes
                    // CmdStatusStr, so a code outside those tables throws and reaches the catch.
                    Status = OffLineIO.Config(usePort, scanID, configPath, fileName, (byte)Slot, ref iSize, ref iStatus);
                    lbSlotStatus[Slot].Text = SlotStatusStr[Status];
                    // The event list is cleared and gets one line per command with position, code
                    // and text, e.g. CmdStatus[0][2] = No response.
                    lstEvent.Items.Clear();
                    for (int i = 0; i < iSize; i++)
                    {
                        lstEvent.Items.Add(string.Format("CmdStatus[{0}][{1}] = {2}", i, iStatus[i], CmdStatusStr[iStatus[i]]));
                    }
                    
                }
                catch (Exception exp)
                {
                    Console.WriteLine(exp.Message);
                    EventCenter.Raise(exp.Message, "Exception at LoadConfigHandle");
                }
            }
        }

        /// <summary>
        /// Updates one slot's row from an auto-config result; a null result changes nothing.
        /// </summary>
        private void OnAutoConfigResult(short slot, AutoConfigStruct configStruct)
        {
            try
            {
                if (configStruct != null)
                {
                    lbScanIO[slot].Text = configStruct.ScanedID;

                    {
                        // The button shows the config ID only when the result carries at least one
                        // command; otherwise it keeps its current text.
                        if (configStruct.ConfigCmd.Count > 0)
                        {
                            lbConfigID[slot].Text = configStruct.ConfigID;
                        }
                        // Shows the code as two hex digits plus its text, e.g. code 6 gives [06h]
                        // Can not find module.
                        lbSlotStatus[slot].Text = string.Format("[{0:X2}h] {1}", configStruct.SlotStatus, SlotStatusStr[configStruct.SlotStatus]);
                    }
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine("exception 444" + exp.Message);
            }
        }


        private void btnSaveConfig_Click(object sender, System.EventArgs e)
        {
            Document.SaveSlotAutoConfigCmd(configFile);
        }

        /// <summary>
        /// Stores the chosen folder with a trailing backslash in Document, then writes it to the
        /// registry so the next load shows it in the status bar.
        /// </summary>
        private void btnLoadConfig_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Choose New Device configuration path
                FolderBrowserDialog fd = new FolderBrowserDialog();

                if (fd.ShowDialog() == DialogResult.OK)
                {
                    //INIT狀態顯示檔案目錄
                    if (fd.SelectedPath == "") Document.autoConfigPath = @"\";
                    else Document.autoConfigPath = fd.SelectedPath + "\\";

                    Document.SetAutoConfigPath(Document.autoConfigPath);

                    // CreateSubKey opens the key for writing and creates it if it is absent. The
                    // key that frm_AutoConfig_Load opened was read-only.
                    programKey = userKey.CreateSubKey(keyPathString);
                    programKey.SetValue("Path", Document.autoConfigPath);
                    programKey.Close();
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// Switches the config tab between the comment view with OK and Cancel and the slot header
        /// view; comments load from configFile on every call, even when hiding.
        /// </summary>
        private void ShowComment(bool show)
        {
            lstComment.DataSource = Document.LoadConfigComments(configFile);
            btnOK.Visible = show;
            btnCancel.Visible = show;
            lstComment.Visible = show;
            btnLoadConfig.Visible = !show;
            lbConfigIO.Visible = !show;
            lbSlot.Visible = !show;
            lbConfigStatus.Visible = !show;
            lbScaned.Visible = !show;
        }

        /// <summary>
        /// Clears activated before closing so events raised during shutdown show nothing.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            activated = false;
            this.Close();
        }

        private void frm_AutoConfig_Activated(object sender, System.EventArgs e)
        {
            activated = true;

        }

        private void frm_AutoConfig_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            activated = false;
        }

        /// <summary>
        /// A new delegate for the same instance and method compares equal to the one added in the
        /// constructor, so these lines detach those handlers.
        /// </summary>
        private void frm_AutoConfig_Closed(object sender, System.EventArgs e)
        {

            // 解除轉換事件Delegate
            EventCenter.AutoConfigEvent -= new EventCenter.AutoConfigEventHandler(this.OnAutoConfigResult);

            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(this.OnConfigEvent);

            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(this.OnExceptionMessage);
        }


        /// <summary>
        /// Returns to the slot view, waits 20 ms on the UI thread, then loads commands from
        /// configFile and reports when Document cannot find it.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            ShowComment(false);
            Thread.Sleep(20);
            if (Document.LoadAutoConfigCmd(configFile) == false)
            {
                MessageBox.Show("Can not find " + configFile, "Error");
            }

        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            ShowComment(false);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            lstEvent.Items.Clear();
        }


        /// <summary>
        /// Appends each event line through Document.TLog; a failure partway leaves earlier lines
        /// written and is reported through EventCenter.Raise instead of the status text.
        /// </summary>
        private void btnSaveEvent_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < lstEvent.Items.Count; i++)
                {
                    Document.TLog(configFile, lstEvent.Items[i].ToString());
                }
                statusBar.Text = "Save Event Log OK";
            }
            catch (Exception exp)
            {
                EventCenter.Raise(exp.Message, "Exception at SaveEventMessage");
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the designer container; otherwise control goes
			// straight to the base.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.opDlg = new System.Windows.Forms.OpenFileDialog();
            this.svDlg = new System.Windows.Forms.SaveFileDialog();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.tabAutoConfig = new System.Windows.Forms.TabControl();
            this.tbAutoConfig = new System.Windows.Forms.TabPage();
            this.lbScaned = new System.Windows.Forms.Label();
            this.lbConfigStatus = new System.Windows.Forms.Label();
            this.lbSlot = new System.Windows.Forms.Label();
            this.lbConfigIO = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lstComment = new System.Windows.Forms.ListBox();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.ckLogOption = new System.Windows.Forms.CheckBox();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.btnLoadConfig = new System.Windows.Forms.Button();
            this.tabAutoConfig.SuspendLayout();
            this.tbAutoConfig.SuspendLayout();
            this.tbEvent.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // opDlg
            // 
            this.opDlg.FileName = "Cmd_Config";
            this.opDlg.Filter = "*.txt | *.csv";
            // 
            // svDlg
            // 
            this.svDlg.FileName = "Cmd_Config";
            this.svDlg.Filter = "*.txt | *.csv";
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 382);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(622, 24);
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnExit.Location = new System.Drawing.Point(7, 342);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(104, 34);
            this.btnExit.TabIndex = 22;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // tabAutoConfig
            // 
            this.tabAutoConfig.Controls.Add(this.tbAutoConfig);
            this.tabAutoConfig.Controls.Add(this.tbEvent);
            this.tabAutoConfig.Controls.Add(this.tbAbout);
            this.tabAutoConfig.Location = new System.Drawing.Point(3, 3);
            this.tabAutoConfig.Name = "tabAutoConfig";
            this.tabAutoConfig.SelectedIndex = 0;
            this.tabAutoConfig.Size = new System.Drawing.Size(619, 333);
            this.tabAutoConfig.TabIndex = 31;
            // 
            // tbAutoConfig
            // 
            this.tbAutoConfig.Controls.Add(this.lbScaned);
            this.tbAutoConfig.Controls.Add(this.lbConfigStatus);
            this.tbAutoConfig.Controls.Add(this.lbSlot);
            this.tbAutoConfig.Controls.Add(this.lbConfigIO);
            this.tbAutoConfig.Controls.Add(this.btnCancel);
            this.tbAutoConfig.Controls.Add(this.btnOK);
            this.tbAutoConfig.Controls.Add(this.lstComment);
            this.tbAutoConfig.Location = new System.Drawing.Point(4, 25);
            this.tbAutoConfig.Name = "tbAutoConfig";
            this.tbAutoConfig.Size = new System.Drawing.Size(611, 304);
            this.tbAutoConfig.Text = "Auto Configuration";
            // 
            // lbScaned
            // 
            this.lbScaned.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbScaned.Location = new System.Drawing.Point(492, 10);
            this.lbScaned.Name = "lbScaned";
            this.lbScaned.Size = new System.Drawing.Size(105, 21);
            this.lbScaned.Text = "Scaned I/O";
            // 
            // lbConfigStatus
            // 
            this.lbConfigStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbConfigStatus.Location = new System.Drawing.Point(206, 10);
            this.lbConfigStatus.Name = "lbConfigStatus";
            this.lbConfigStatus.Size = new System.Drawing.Size(228, 21);
            this.lbConfigStatus.Text = " Configured Status";
            this.lbConfigStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbSlot
            // 
            this.lbSlot.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbSlot.Location = new System.Drawing.Point(147, 10);
            this.lbSlot.Name = "lbSlot";
            this.lbSlot.Size = new System.Drawing.Size(44, 21);
            this.lbSlot.Text = "Slot";
            // 
            // lbConfigIO
            // 
            this.lbConfigIO.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbConfigIO.Location = new System.Drawing.Point(7, 10);
            this.lbConfigIO.Name = "lbConfigIO";
            this.lbConfigIO.Size = new System.Drawing.Size(116, 21);
            this.lbConfigIO.Text = "Restore I/O";
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Location = new System.Drawing.Point(506, 266);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(102, 35);
            this.btnCancel.TabIndex = 28;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnOK.Location = new System.Drawing.Point(7, 263);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(102, 35);
            this.btnOK.TabIndex = 27;
            this.btnOK.Text = "OK";
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lstComment
            // 
            this.lstComment.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lstComment.Location = new System.Drawing.Point(0, 34);
            this.lstComment.Name = "lstComment";
            this.lstComment.Size = new System.Drawing.Size(608, 209);
            this.lstComment.TabIndex = 26;
            this.lstComment.Visible = false;
            // 
            // tbEvent
            // 
            this.tbEvent.Controls.Add(this.ckLogOption);
            this.tbEvent.Controls.Add(this.lstEvent);
            this.tbEvent.Controls.Add(this.btnSaveEvent);
            this.tbEvent.Controls.Add(this.btnClear);
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(611, 304);
            this.tbEvent.Text = "Event Log";
            // 
            // ckLogOption
            // 
            this.ckLogOption.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ckLogOption.Location = new System.Drawing.Point(234, 270);
            this.ckLogOption.Name = "ckLogOption";
            this.ckLogOption.Size = new System.Drawing.Size(165, 31);
            this.ckLogOption.TabIndex = 116;
            this.ckLogOption.Text = "Log All Commands";
            // 
            // lstEvent
            // 
            this.lstEvent.Location = new System.Drawing.Point(3, 3);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(605, 242);
            this.lstEvent.TabIndex = 114;
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.btnSaveEvent.Location = new System.Drawing.Point(3, 270);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(180, 31);
            this.btnSaveEvent.TabIndex = 115;
            this.btnSaveEvent.Text = "Save To path\\Log\\";
            this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
            // 
            // btnClear
            // 
            this.btnClear.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.btnClear.Location = new System.Drawing.Point(445, 270);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(102, 31);
            this.btnClear.TabIndex = 113;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(611, 304);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(3, 15);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(605, 274);
            this.lstAbout.TabIndex = 1;
            // 
            // btnLoadConfig
            // 
            this.btnLoadConfig.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.btnLoadConfig.Location = new System.Drawing.Point(129, 342);
            this.btnLoadConfig.Name = "btnLoadConfig";
            this.btnLoadConfig.Size = new System.Drawing.Size(293, 34);
            this.btnLoadConfig.TabIndex = 37;
            this.btnLoadConfig.Text = "Set Auto Configuration INI Path";
            this.btnLoadConfig.Click += new System.EventHandler(this.btnLoadConfig_Click);
            // 
            // frm_AutoConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(622, 406);
            this.Controls.Add(this.btnLoadConfig);
            this.Controls.Add(this.tabAutoConfig);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_AutoConfig";
            this.Text = "Auto Configuration For Backplane I-87K";
            this.Load += new System.EventHandler(this.frm_AutoConfig_Load);
            this.Closed += new System.EventHandler(this.frm_AutoConfig_Closed);
            this.Activated += new System.EventHandler(this.frm_AutoConfig_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frm_AutoConfig_Closing);
            this.tabAutoConfig.ResumeLayout(false);
            this.tbAutoConfig.ResumeLayout(false);
            this.tbEvent.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}

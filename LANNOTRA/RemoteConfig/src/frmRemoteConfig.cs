/*
 * Lets the user configure a remote I/O module on a chosen serial port, either as factory default
 * by picking a module ID or from a saved configuration file. Both paths build up the shared io
 * field, load the module's INI settings and run Utility.SearchINITIO to check that a module
 * answers in init mode. They then hand io to Utility.LoadIO together with the module's DLL from
 * system\ioLib. The ID path runs in cboRemoteID_SelectedIndexChanged after btnConfig shows the
 * selectors and a radio button fills the ID list. The file path is split between btnByFile_Click,
 * which reads the file and shows its comments, and btnOK_Click ("Next"), which loads the DLL; they
 * share io and the static configFile.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using AdvIO.Utility;
using System.Reflection;

namespace LANNOTRA
{
	/// <summary>
	/// Summary description for frmRemoteConfig.
	/// </summary>
	public class frmRemoteConfig : System.Windows.Forms.Form
	{
		/// <summary>
		/// The EventCenter handlers are attached before InitializeComponent and detached in
		/// frmRemoteConfig_Closing, so each form instance adds and removes one handler per event.
		/// </summary>
		public frmRemoteConfig()
		{
			// The assembly name and version read here are shown on the About tab by LoadVer.
			Assembly assem = Assembly.GetExecutingAssembly();
			AssemblyName fileAssemName = assem.GetName();
			assemName = fileAssemName.Name;
			assemVer = fileAssemName.Version.ToString();
			//
			// Required for Windows Form Designer support
			//
			EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
			EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
			InitializeComponent();
		}
		#region Controls
		/// <summary>
		/// InitializeComponent creates these. The protocol, parity, checksum, address and baud rate
		/// combo boxes, their labels and btnSaveAs start hidden and sit on the form itself rather
		/// than on a tab page, although Load still fills the combo boxes.
		/// </summary>
		private System.Windows.Forms.TabControl tabAutoConfig;
		private System.Windows.Forms.TabPage tbAutoConfig;
		private System.Windows.Forms.TabPage tbAbout;
		private System.Windows.Forms.ListBox lstAbout;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.OpenFileDialog opDlg;
		private System.Windows.Forms.Button btnByFile;
		private System.Windows.Forms.Button btnConfig;
		private System.Windows.Forms.ComboBox cboRemoteID;
		private System.Windows.Forms.Label lbSelIO;
		private System.Windows.Forms.ComboBox cboComport;
		private System.Windows.Forms.Label lbComport;
		private System.Windows.Forms.SaveFileDialog saveDlg;
		private System.Windows.Forms.Button btnSaveAs;
		private System.Windows.Forms.Label lbProtocol;
		private System.Windows.Forms.ComboBox cboProtocol;
		private System.Windows.Forms.Label lbParity;
		private System.Windows.Forms.ComboBox cboAddress;
		private System.Windows.Forms.Label lbBaudrate;
		private System.Windows.Forms.ComboBox cboParity;
		private System.Windows.Forms.ComboBox cboChecksum;
		private System.Windows.Forms.Label lbAddress;
		private System.Windows.Forms.ComboBox cboBaudrate;
		private System.Windows.Forms.Label lbChecksum;
		private System.Windows.Forms.Label lbComments;
		private System.Windows.Forms.TextBox txtComment;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.RadioButton rdo87K;
		private System.Windows.Forms.RadioButton rdo7K;
		private System.Windows.Forms.Label lbNote;
		private System.Windows.Forms.RadioButton rdoOthers;
		private System.ComponentModel.IContainer components = null;
		#endregion
		#region Private  Variable 
		/// <summary>
		/// Holds only the file name, without its folder; the folder is kept in
		/// Document.remoteConfigPath. Being static, it is shared by every instance of the form.
		/// btnByFile_Click sets it, and ShowComment and btnOK_Click read it.
		/// </summary>
		private static string configFile       = string.Empty; 
		private RegistryKey         programKey;
		private RegistryKey         userKey;
		private string              pathString = null;
		/// <summary>
		/// Relative to HKEY_CURRENT_USER; btnByFile_Click opens or creates this key to store the
		/// "Remote" folder.
		/// </summary>
		private string              keyPathString = "SOFTWARE\\Apps\\Dcon_Utility";
        public string               assemName = string.Empty;
        public string               assemVer = string.Empty;
        public string               protoVer = string.Empty;
		private string              savePath = string.Empty;
		private CmdDebug            p = new CmdDebug("");
		private CIO                 io = new CIO();
		private short 				readCnt = 0;
		private short 				wT = 0;
		private string				recStr = string.Empty;
		private short				maxAA = 255;
		private short				miniAA = 0;
		/// <summary>
		/// Copied from the saved search options in Load.
		/// </summary>
		private short 				port = 1;
        private short               useTimeout = 500;
		private static string[] 	SlotStatusStr = new string[20];
		private static string[]	    CmdStatusStr = new string[6];
		/// <summary>
		/// Set on every Activated event and cleared by btnExit_Click; OnExceptionMessage reads it.
		/// </summary>
		private bool				activated = false;
		#endregion
		#region << Events >>
		/// <summary>
		/// handle extended exception
		/// </summary>
		private void OnExceptionMessage(string exceptionSource,string msg) {
			// Exception messages are shown only once the form has been activated. btnExit_Click
			// clears the flag, so nothing pops up while the form is closing.
			if (activated) {
				// MessageBox.Show takes the text first and the caption second, so exceptionSource
				// appears as the message body and msg in the title bar.
				MessageBox.Show(exceptionSource,msg);
			}
		}
		private void OnConfigEvent(int grade,string title,string message){
		}
		/// <summary>
		/// Removing with a new delegate instance works because delegates compare by target and
		/// method, so this detaches the handlers added in the constructor. Without it the events
		/// would still reach this form after it closes.
		/// </summary>
		private void frmRemoteConfig_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
			EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
		}

		/// <summary>
		/// Runs each time the form becomes active, not only the first time, so the flag is restored
		/// whenever focus returns to the form.
		/// </summary>
		private void frmRemoteConfig_Activated(object sender, System.EventArgs e)
		{
			activated = true;
		}
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			activated = false;
			this.Close();
		}
		#endregion
		#region <Form  Events>
		/// <summary>
		/// Fills every selector before any SelectedIndex is set, because setting an index past the
		/// item count throws ArgumentOutOfRangeException. LoadVer then fills the About tab, and
		/// checking rdo7K last loads the module list.
		/// </summary>
		private void frmRemoteConfig_Load(object sender, System.EventArgs e)
		{
            int i;
            // Utility.sOption supplies the saved port number; the timeout field is set to 500
            // regardless of the options.
            SearchComportOption Op = Utility.sOption;
            port = Op.portNumber;
            useTimeout = 500;
            cboProtocol.Items.Add(Var.protocolStr[0]);
            cboProtocol.Items.Add(Var.protocolStr[1]);
            cboProtocol.Items.Add(Var.protocolStr[2]);

            // Only the initial io gets this address here. cboRemoteID_SelectedIndexChanged
            // replaces io with a new CIO(), while btnByFile_Click passes this one to
            // GetOfflineIOFromFile.
            io.netAddress = 1;

			i=0;
			int index = -1;
			// The port from the saved search options is matched by name, for example portNumber 3
			// gives "COM3". If it is not in the list, the first port is selected, if there is one.
			String ConfigCOM = "COM" + Op.portNumber.ToString();
			List < string >lPort = IOAPI.GetPortList();
			foreach(String name in lPort)
			{
				cboComport.Items.Add(name);
                if (name == ConfigCOM) index = i;
				i++;
			}
			// With no ports, index stays -1 and the else branch sets SelectedIndex to -1, leaving
			// nothing selected. Example: ports COM1 and COM3 with portNumber 3 give index 1.
			if (index == -1 && lPort.Count > 0) cboComport.SelectedIndex = 0;
			else cboComport.SelectedIndex = index;

			// The baud rates are added from table index 10 down to 3. Selecting item 0 below
			// therefore picks BaudRateSelection[10].
			for (i=10; i>=3; i--) {
				// This adds eight items, for indices 10 down to 3, so the table needs at least 11
				// entries. Item k holds BaudRateSelection[10 - k]; for example item 2 is entry 8.
				cboBaudrate.Items.Add(Var.BaudRateSelection[i].ToString());
			}
			cboChecksum.Items.Add(Var.checksumStr[0]);
			cboChecksum.Items.Add(Var.checksumStr[1]);

			for (i=0; i<4; i++) {
				// Four items; each joins the parityS entry and the parityString entry at the same
				// index with "-".
				cboParity.Items.Add(Var.parityS[i] + "-" + Var.parityString[i]);
			}
			// Each item reads as decimal then hex, for example 26 gives "26[1A]". The item index
			// equals the address, so selecting index 1 matches io.netAddress = 1.
			for (i=0; i<256; i++) {
				cboAddress.Items.Add(string.Format("{0}[{1:X2}]", i, i));
			}

			// Every index set here is in range: protocol has three items, checksum two, parity
			// four and baud rate eight, so 0 is valid for each.
			cboAddress.SelectedIndex = 1;
			cboProtocol.SelectedIndex = 0;
			cboBaudrate.SelectedIndex = 0;
			cboChecksum.SelectedIndex = 0;
			cboParity.SelectedIndex = 0;

			// Adds three version lines to the About tab.
			LoadVer();

			// Checking this radio button raises rdo7K_CheckedChanged. That replaces the designer's
			// fixed module list with the 7K list.
			rdo7K.Checked = true;
		}
		#endregion
		#region Configure from Module ID
		/// <summary>
		/// Only shows the selectors; nothing is searched until a real ID is chosen. They stay
		/// visible until cboRemoteID_SelectedIndexChanged hides them.
		/// </summary>
		private void btnConfig_Click(object sender, System.EventArgs e) {
			lbSelIO.Visible = true;
			cboRemoteID.Visible = true;
			// Index 0 is the "Select I/O" placeholder. cboRemoteID_SelectedIndexChanged acts only
			// when the index is above 0, so this reset does not start a search.
			cboRemoteID.SelectedIndex=0;
			rdo7K.Visible = true;
			rdo87K.Visible = true;
			rdoOthers.Visible = true;
		}

		/// <summary>
		/// Every path through a real selection ends with the ID selectors hidden again: a name
		/// mismatch, a failed search, an unsupported module, a load error and a successful load all
		/// hide them. The user must press btnConfig again to pick another ID.
		/// </summary>
		private void cboRemoteID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int retryCnt;
			string modStr;
			bool initFound = false;
			string msg;
            // Only a real module entry (index above 0) starts the search. The placeholder and the
            // -1 reset below are ignored.
            if (cboRemoteID.SelectedIndex > 0)
            {
                // A fresh CIO is built for every selection, so nothing from an earlier module or
                // file carries over.
                io = new CIO();
                // These defaults are assigned before LoadModuleINI, which receives io by reference
                // afterward, so any value it sets replaces them.
                io.useInterface = 0;
                io.useTimeout = 500;
                io.useParity = 0;
                io.useDataBit = 8;
                io.useStopBit = 1;
                io.FF = 0;
                io.useProtocol = 0;
                io.slotLocate = 0;
                io.module.configFirmware = String.Empty;
                // The ID is the selected item's text, for example "7017R".
                io.module.ID = cboRemoteID.Text;
                // Utility.Debug maps to ifDebug 1 when true and 0 otherwise.
                if (Utility.Debug) io.ifDebug = 1;
                else io.ifDebug = 0;
                io.isRemote = true;
                io.isOffline = true;
                // This assumes port names of the form "COMn"; the digits after "COM" become the
                // port number, for example "COM12" gives 12.
                io.usePort = Convert.ToInt16(cboComport.Text.Substring(3));
                io.netAddress = 1;
                // IDs starting with "7" or "t", or containing "LC" or "SC", start at baud index 6.
                // All others use index 10. The value is set before LoadModuleINI, which receives
                // io by reference.
                if ((io.module.ID.Substring(0, 1) == "7") || (io.module.ID.Substring(0, 1).ToLower() == "t") || (io.module.ID.IndexOf("LC") >= 0) || (io.module.ID.IndexOf("SC") >= 0))
                {
                    {
                        // For example "7017R" starts with "7" and gets 6, while "87018Z" starts
                        // with "8" and contains neither "LC" nor "SC", so it gets 10.
                        io.useBaudrate = 6;
                    }
                }
                else
                {
                    io.useBaudrate = 10;
                }
                Document.LoadModuleINI(io.module.ID, ref io);
                // IDs starting with "80" or "81" get moduleType 0, all others -1. This is set
                // before SearchINITIO, which receives io.
                if ((io.module.ID.Substring(0, 2) == "80") || (io.module.ID.Substring(0, 2) == "81"))
                {
                    // For example "87016" gives "87" and so moduleType -1; only IDs whose first
                    // two characters are "80" or "81" reach this line.
                    io.module.moduleType = 0;
                }
                else
                {
                    io.module.moduleType = -1;
                }
                retryCnt = 0;
                modStr = string.Empty;
                // SearchINITIO reports through retryCnt. A value of 0 means a module answered and
                // modStr holds its name; -1 and -2 select the two messages below.
                initFound = Utility.SearchINITIO(io, ref modStr, ref retryCnt);
                // The module is again treated as offline after the search, whatever state
                // SearchINITIO left.
                io.isOffline = true;
                msg = string.Empty;
                // A module answered, but its name differs from the chosen ID. The selectors are
                // hidden and nothing is loaded.
                if (retryCnt == 0)
                {
                    // The comparison is exact and case-sensitive against the item text.
                    if (modStr != cboRemoteID.Text)
                    {
                        msg = "Searched Module found " + modStr + " is not the same as Configure ID " + io.module.ID + "\n";
                        msg += "\n";
                        msg += "Please select the correct module ID\n";
                        msg += "And try again.";
                        MessageBox.Show(msg);
                        lbSelIO.Visible = false;
                        cboRemoteID.Visible = false;
                        rdo7K.Visible = false;
                        rdo87K.Visible = false;
                        rdoOthers.Visible = false;
                        return;
                    }
                }
                // For a retryCnt other than -1 or -2 no message is shown, but the selectors are
                // still hidden below.
                if (initFound == false)
                {
                    if (retryCnt == -1)
                    {
                        msg = "Module Address is not 0,\n";
                        msg += "Module INIT* switch is not at Init side,\n";
                        msg += "or INIT* is not connected to GND, \n";
                        msg += "Please set INIT* switch to Init side or connected to GND\n";
                        msg += "And reset the power.";

                        MessageBox.Show(msg, "Error Operation");
                    }
                    if (retryCnt == -2)
                    {
                        msg = "Module INIT* switch is not at Init side,\n";
                        msg += "or INIT* is not connected to GND, \n";
                        msg += "Please set INIT* switch to Init side or connected to GND\n";
                        msg += "And reset the power.";
                        MessageBox.Show(msg, "Error Operation");
                    }
                    lbSelIO.Visible = false;
                    cboRemoteID.Visible = false;
                    rdo7K.Visible = false;
                    rdo87K.Visible = false;
                    rdoOthers.Visible = false;
                }
                else
                {
                    try
                    {
                        // The command list is emptied before GetOffLineIO. The Count check below
                        // then reflects only this module: an empty list means the module is not
                        // supported.
                        OffLineIO.AutoConfigCmd[0] = new List<string>();
                        // remoteProtocol takes the value of supportedProtocol before GetOffLineIO
                        // receives io.
                        io.remoteProtocol = io.supportedProtocol;
                        OffLineIO.GetOffLineIO(io);
                    }
                    catch (Exception ex)
                    {
                        lbSelIO.Visible = false;
                        cboRemoteID.Visible = false;
                        rdo7K.Visible = false;
                        rdo87K.Visible = false;
                        rdoOthers.Visible = false;
                        // The exception's message becomes the first argument and the selected ID
                        // is named in the second.
                        EventCenter.Raise(ex.Message, "Select IO Not Support For " + cboRemoteID.Text);
                        // Setting the index to -1 re-enters this handler, which does nothing for
                        // an index not above 0.
                        cboRemoteID.SelectedIndex = -1;
                        return;
                    }
                    if ((io == null) || (OffLineIO.AutoConfigCmd[0].Count == 0))
                    {
                        lbSelIO.Visible = false;
                        cboRemoteID.Visible = false;
                        rdo7K.Visible = false;
                        rdo87K.Visible = false;
                        rdoOthers.Visible = false;
                        EventCenter.Raise("Select IO", "Not Support For " + cboRemoteID.Text);
                        return;
                    }
                    try
                    {
                        io.netAddress = 1;
                        // The module's settings screen is loaded from system\ioLib under the
                        // application folder, named after io.module.moduleDLL.
                        Utility.LoadIO(FileUtil.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll",
                                        io, true);
                        lbSelIO.Visible = false;
                        cboRemoteID.Visible = false;
                        rdo7K.Visible = false;
                        rdo87K.Visible = false;
                        rdoOthers.Visible = false;
                    }
                    catch (Exception ex)
                    {
                        lbSelIO.Visible = false;
                        cboRemoteID.Visible = false;
                        rdo7K.Visible = false;
                        rdo87K.Visible = false;
                        rdoOthers.Visible = false;
                        // io stays as prepared here; btnByFile_Click later passes whatever io
                        // holds to GetOfflineIOFromFile.
                        EventCenter.Raise(ex.Message, "Load " + io.module.ID + " UI Failed ");
                    }
                }
            }
		}
		#endregion
		#region Configure Offline IO/Module by configuration files
		/// <summary>
		/// Reads a configuration file, remembers its folder, checks that the module named in the
		/// file answers in init mode and then shows the file's comments. Unlike the ID path, a name
		/// mismatch or failed search hides no selectors and leaves the Next/Cancel panel hidden.
		/// Any exception in the steps below is caught and reported with the file name.
		/// </summary>
		private void btnByFile_Click(object sender, System.EventArgs e)
		{
			try {
				// A new dialog is built on each click and replaces the designer's, so the
				// designer's FileName and Filter do not apply. It opens in the last saved folder.
				opDlg = new OpenFileDialog();
                opDlg.InitialDirectory = Document.remoteConfigPath;
                string dirStr = Document.remoteConfigPath;
				if (opDlg.ShowDialog()==DialogResult.OK) {
					string cfgPath = opDlg.FileName;
					// The chosen path is split at '\' and '/'. The last part is the file name; the
					// rest rebuilds the directory with a trailing backslash.
					string[] pathParts = cfgPath.Split('\\', '/');
                    configFile=pathParts[pathParts.Length-1];
					dirStr = string.Empty;
					// Example: "C:\cfg\a.txt" splits into "C:", "cfg" and "a.txt", giving
					// configFile "a.txt" and dirStr "C:\cfg\".
					for (int i=0;i<pathParts.Length-1;i++) dirStr += pathParts[i] + "\\";
                    // Another backslash is appended, so the example becomes "C:\cfg\\" with two
                    // trailing backslashes; btnOK_Click joins it directly with configFile.
                    Document.remoteConfigPath = dirStr+"\\";
					// The directory is written under HKCU\SOFTWARE\Apps\Dcon_Utility as "Remote",
					// so the next file dialog opens there.
					userKey = Registry.CurrentUser;				
					// CreateSubKey opens the key if it exists and creates it otherwise; Close
					// releases the handle after the one value is written.
					programKey = userKey.CreateSubKey(keyPathString);
                    programKey.SetValue("Remote", Document.remoteConfigPath);
					programKey.Close();

					// The port is set on the current io before GetOfflineIOFromFile receives it.
					// modStr comes back holding the module name from the file.
					io.usePort = Convert.ToInt16(cboComport.Text.Substring(3));
					string modStr = string.Empty;
					// The returned value replaces io; the current io is only the input.
					io = OffLineIO.GetOfflineIOFromFile(io, Document.remoteConfigPath, configFile, ref modStr);
					if (io == null) {
						// A file with no module: the next file starts from a fresh module object.
						io = new CIO();
						MessageBox.Show("Invalid Configuration file for " + configFile, "Load File Error");
						return;
					}
					// Set after the file load, so any ifDebug value the file load assigned is
					// overridden by Utility.Debug.
					if (Utility.Debug) io.ifDebug = 1;
					else io.ifDebug = 0;
                    // From here the module ID comes from the file, not from cboRemoteID.
                    Document.LoadModuleINI(io.module.ID, ref io);
                    // The same rule as in the ID handler, applied to the ID read from the file:
                    // "80" or "81" gives 0, anything else -1.
                    if ((io.module.ID.Substring(0, 2) == "80") || (io.module.ID.Substring(0, 2) == "81"))
                    {
                        io.module.moduleType = 0;
                    }
                    else
                    {
                        io.module.moduleType = -1;
                    }
                    int retryCnt = 0;
					string searchedModStr = string.Empty;
                    bool initFound = Utility.SearchINITIO(io, ref searchedModStr, ref retryCnt);
                    io.isOffline = true;
					string msg = string.Empty;
                    // Unlike the ID path, a mismatch here returns without hiding any controls, so
                    // the user can pick another file straight away.
                    if (retryCnt == 0)
                    {
                        // The name the module reports is compared with the name in the file, not
                        // with any combo box selection.
                        if (searchedModStr != modStr)
                        {
                            msg = "Searched Module found " + searchedModStr + " is not the same as Configure ID " + modStr + "\n";
                            msg += "\n";
                            msg += "Please select the correct module ID\n";
                            msg += "And try again.";
                            MessageBox.Show(msg);
                            return;
                        }
                    }
                    if (initFound == false)
                    {
                        // Every non-zero retryCnt gets the same message here, whereas the ID path
                        // words -1 and -2 differently. When retryCnt is 0 no message is shown and
                        // the method ends.
                        if (retryCnt != 0)
                        {
                            msg = "Module INIT* switch is not at Init side,\n";
                            msg += "or INIT* is not connected to GND, \n";
                            msg += "Please set INIT* switch to Init side or connected to GND\n";
                            msg += "And reset the power.";
                            MessageBox.Show(msg);
                        }

                    }
                    else
                    {
                        // The file's comments are shown only when the module is found in init
                        // mode. btnOK ("Next") then opens the settings screen.
                        ShowComment(true);
                    }
				}
			} catch(Exception ex) {
				// The exception goes to the console and to EventCenter.Raise, with the file name
				// in the second argument.
				Console.WriteLine(ex.Message);
				EventCenter.Raise(ex.Message, "Load " + configFile + " Failed");
			}
			
		}
		/// <summary>
		/// When s is true, the comment label, text box and Next/Cancel buttons are shown, and the
		/// text box is refilled from the current configFile. When s is false, they are only hidden.
		/// </summary>
		public void ShowComment(bool s) {
			lbComments.Visible = s;
			txtComment.Visible = s;
			btnOK.Visible = s;
			btnCancel.Visible = s;
			if (s) {
				txtComment.Text = "";
                // INIComment is replaced with an empty list before the file is read again.
                OffLineIO.INIComment = new List<string>();
                // LoadRemoteComment receives the folder and the file name separately.
                List<string> comments = OffLineIO.LoadRemoteComment(Document.remoteConfigPath, configFile);
				// The text box stays empty when the file has no comments.
				if (comments.Count > 0) {
                    foreach (string comment in comments)
                    {
                        // Each comment ends with "\r\n", the break a multiline TextBox shows, so
                        // the text ends in a line break; two comments "a" and "b" give
                        // "a\r\nb\r\n".
                        txtComment.Text += comment + "\r\n";
                    }
				}
			}
		}
		#endregion
        #region Offline IO & Module
        private void LoadVer()
        {
            // Each line reads "<name>.dll Version :<version>"; the third uses this form's own
            // assembly values set in the constructor.
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
        }
        /// <summary>
        /// Next becomes visible through ShowComment(true), which this form calls only from
        /// btnByFile_Click. io is therefore the object that method set, unless an ID was chosen in
        /// the meantime.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The panel is hidden first, so it closes whether the load succeeds or fails.
            ShowComment(false);
            // The null check guards the loading below, which needs io.module.
            if (io == null)
                MessageBox.Show("Invalid Configuration file for " + configFile, "Load File Error");
            else
                try
                {

                    // The file and folder used are recorded in OffLineIO.oldFile and oldPath
                    // before the settings screen loads.
                    OffLineIO.oldFile = configFile;
                    OffLineIO.oldPath = Document.remoteConfigPath;
                    FileInfo ff = new FileInfo(Document.remoteConfigPath + configFile);
                    // btnByFile_Click does not set isRemote itself, unlike the ID handler, so it
                    // is set here before LoadIO receives io.
                    io.isRemote = true;
                    Utility.LoadIO(FileUtil.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll", io, true);

                }
                catch (Exception ex)
                {
                    // Exceptions from LoadIO are reported with the module ID; io stays as loaded
                    // from the file.
                    EventCenter.Raise(ex.Message, "Load " + io.module.ID + " UI Failed ");
                }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only the panel is hidden; configFile and io keep their values until the next file or
            // ID.
            ShowComment(false);
        }
        /// <summary>
        /// Clicking the tab page hides the comment panel, as Cancel does.
        /// </summary>
        private void tbAutoConfig_Click(object sender, EventArgs e)
        {
            ShowComment(false);
        }
        /// <summary>
        /// CheckedChanged also fires for the button that loses its check, so the Checked test keeps
        /// the list from being rebuilt on uncheck.
        /// </summary>
        private void rdo7K_CheckedChanged(object sender, EventArgs e)
        {
            if (rdo7K.Checked)
            {
                // Each family list starts with the "Select I/O" placeholder at index 0, which the
                // selection handler ignores.
                cboRemoteID.Items.Clear();
                cboRemoteID.Items.Add("Select I/O");
                // The list was cleared above, so switching families never mixes IDs.
                List<string> ids = IOList.Load7KList();
                foreach (string id in ids)
                {
                    cboRemoteID.Items.Add(id);
                }
            }
        }

        /// <summary>
        /// Same pattern as rdo7K_CheckedChanged, filled from the 87K list.
        /// </summary>
        private void rdo87K_CheckedChanged(object sender, EventArgs e)
        {
            if (rdo87K.Checked)
            {
                cboRemoteID.Items.Clear();
                cboRemoteID.Items.Add("Select I/O");
                List<string> ids = IOList.Load87KList();
                foreach (string id in ids)
                {
                    cboRemoteID.Items.Add(id);
                }
            }
        }

        /// <summary>
        /// This list comes from two sources: all of LoadtMList, then LoadOthers filtered below.
        /// </summary>
        private void rdoOthers_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoOthers.Checked)
            {
                cboRemoteID.Items.Clear();
                cboRemoteID.Items.Add("Select I/O");
                List<string> ids = IOList.LoadtMList();
                foreach (string id in ids)
                {
                    cboRemoteID.Items.Add(id);
                }
                // From the second list, entries starting with "Z" or "2" are left out of the
                // family lists.
                ids = IOList.LoadOthers();
                foreach (string id in ids)
                {
                    // For example an entry starting with "7" is added, while one starting with "2"
                    // or "Z" is skipped. The check is case-sensitive, so a leading "z" passes.
                    if (id.Substring(0, 1) != "Z" && id.Substring(0, 1) != "2")
                        cboRemoteID.Items.Add(id);
                }
            }
        }
        #endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Disposes the designer container when present, then the base form.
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
		/// Builds and places the controls and wires their event handlers, with layout suspended
		/// until all are added. The fixed ID list set on cboRemoteID here is replaced when Load
		/// checks rdo7K. rdoOthers and rdo87K are both set checked here; the 7K check in Load runs
		/// after them.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabAutoConfig = new System.Windows.Forms.TabControl();
			this.tbAutoConfig = new System.Windows.Forms.TabPage();
			this.rdoOthers = new System.Windows.Forms.RadioButton();
			this.lbNote = new System.Windows.Forms.Label();
			this.rdo87K = new System.Windows.Forms.RadioButton();
			this.rdo7K = new System.Windows.Forms.RadioButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lbComments = new System.Windows.Forms.Label();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.btnByFile = new System.Windows.Forms.Button();
			this.btnConfig = new System.Windows.Forms.Button();
			this.cboRemoteID = new System.Windows.Forms.ComboBox();
			this.lbSelIO = new System.Windows.Forms.Label();
			this.cboComport = new System.Windows.Forms.ComboBox();
			this.lbComport = new System.Windows.Forms.Label();
			this.tbAbout = new System.Windows.Forms.TabPage();
			this.lstAbout = new System.Windows.Forms.ListBox();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.btnExit = new System.Windows.Forms.Button();
			this.opDlg = new System.Windows.Forms.OpenFileDialog();
			this.saveDlg = new System.Windows.Forms.SaveFileDialog();
			this.btnSaveAs = new System.Windows.Forms.Button();
			this.lbProtocol = new System.Windows.Forms.Label();
			this.cboProtocol = new System.Windows.Forms.ComboBox();
			this.lbParity = new System.Windows.Forms.Label();
			this.cboAddress = new System.Windows.Forms.ComboBox();
			this.lbBaudrate = new System.Windows.Forms.Label();
			this.cboParity = new System.Windows.Forms.ComboBox();
			this.cboChecksum = new System.Windows.Forms.ComboBox();
			this.lbAddress = new System.Windows.Forms.Label();
			this.cboBaudrate = new System.Windows.Forms.ComboBox();
			this.lbChecksum = new System.Windows.Forms.Label();
			this.tabAutoConfig.SuspendLayout();
			this.tbAutoConfig.SuspendLayout();
			this.tbAbout.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabAutoConfig
			// 
			this.tabAutoConfig.Controls.Add(this.tbAutoConfig);
			this.tabAutoConfig.Controls.Add(this.tbAbout);
			this.tabAutoConfig.Location = new System.Drawing.Point(3, 3);
			this.tabAutoConfig.Name = "tabAutoConfig";
			this.tabAutoConfig.SelectedIndex = 0;
			this.tabAutoConfig.Size = new System.Drawing.Size(620, 333);
			this.tabAutoConfig.TabIndex = 67;
			// 
			// tbAutoConfig
			// 
			this.tbAutoConfig.Controls.Add(this.rdoOthers);
			this.tbAutoConfig.Controls.Add(this.lbNote);
			this.tbAutoConfig.Controls.Add(this.rdo87K);
			this.tbAutoConfig.Controls.Add(this.rdo7K);
			this.tbAutoConfig.Controls.Add(this.btnCancel);
			this.tbAutoConfig.Controls.Add(this.btnOK);
			this.tbAutoConfig.Controls.Add(this.lbComments);
			this.tbAutoConfig.Controls.Add(this.txtComment);
			this.tbAutoConfig.Controls.Add(this.btnByFile);
			this.tbAutoConfig.Controls.Add(this.btnConfig);
			this.tbAutoConfig.Controls.Add(this.cboRemoteID);
			this.tbAutoConfig.Controls.Add(this.lbSelIO);
			this.tbAutoConfig.Controls.Add(this.cboComport);
			this.tbAutoConfig.Controls.Add(this.lbComport);
			this.tbAutoConfig.Location = new System.Drawing.Point(4, 25);
			this.tbAutoConfig.Name = "tbAutoConfig";
			this.tbAutoConfig.Size = new System.Drawing.Size(612, 304);
			this.tbAutoConfig.Text = "Auto Configuration";
			this.tbAutoConfig.Click += new System.EventHandler(this.tbAutoConfig_Click);
			// 
			// rdoOthers
			// 
			this.rdoOthers.Checked = true;
			this.rdoOthers.Location = new System.Drawing.Point(520, 44);
			this.rdoOthers.Name = "rdoOthers";
			this.rdoOthers.Size = new System.Drawing.Size(76, 19);
			this.rdoOthers.TabIndex = 134;
			this.rdoOthers.Text = "Others";
			this.rdoOthers.Visible = false;
			this.rdoOthers.CheckedChanged += new System.EventHandler(this.rdoOthers_CheckedChanged);
			// 
			// lbNote
			// 
			this.lbNote.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.lbNote.Location = new System.Drawing.Point(233, 5);
			this.lbNote.Name = "lbNote";
			this.lbNote.Size = new System.Drawing.Size(363, 19);
			this.lbNote.Text = "Please make sure the INIT* is connected to GND ";
			// 
			// rdo87K
			// 
			this.rdo87K.Checked = true;
			this.rdo87K.Location = new System.Drawing.Point(462, 44);
			this.rdo87K.Name = "rdo87K";
			this.rdo87K.Size = new System.Drawing.Size(63, 19);
			this.rdo87K.TabIndex = 130;
			this.rdo87K.Text = "87K";
			this.rdo87K.Visible = false;
			this.rdo87K.CheckedChanged += new System.EventHandler(this.rdo87K_CheckedChanged);
			// 
			// rdo7K
			// 
			this.rdo7K.Location = new System.Drawing.Point(414, 44);
			this.rdo7K.Name = "rdo7K";
			this.rdo7K.Size = new System.Drawing.Size(42, 19);
			this.rdo7K.TabIndex = 129;
			this.rdo7K.TabStop = false;
			this.rdo7K.Text = "7K";
			this.rdo7K.Visible = false;
			this.rdo7K.CheckedChanged += new System.EventHandler(this.rdo7K_CheckedChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnCancel.Location = new System.Drawing.Point(123, 250);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(104, 34);
			this.btnCancel.TabIndex = 125;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Visible = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnOK.Location = new System.Drawing.Point(3, 250);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(104, 34);
			this.btnOK.TabIndex = 124;
			this.btnOK.Text = "Next";
			this.btnOK.Visible = false;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lbComments
			// 
			this.lbComments.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbComments.Location = new System.Drawing.Point(3, 102);
			this.lbComments.Name = "lbComments";
			this.lbComments.Size = new System.Drawing.Size(310, 17);
			this.lbComments.Text = "Check comments of the configuration";
			this.lbComments.Visible = false;
			// 
			// txtComment
			// 
			this.txtComment.AcceptsReturn = true;
			this.txtComment.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.txtComment.Location = new System.Drawing.Point(3, 122);
			this.txtComment.Multiline = true;
			this.txtComment.Name = "txtComment";
			this.txtComment.Size = new System.Drawing.Size(606, 122);
			this.txtComment.TabIndex = 123;
			this.txtComment.Visible = false;
			// 
			// btnByFile
			// 
			this.btnByFile.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnByFile.Location = new System.Drawing.Point(8, 69);
			this.btnByFile.Name = "btnByFile";
			this.btnByFile.Size = new System.Drawing.Size(272, 30);
			this.btnByFile.TabIndex = 81;
			this.btnByFile.Text = "Configure I/O by File";
			this.btnByFile.Click += new System.EventHandler(this.btnByFile_Click);
			// 
			// btnConfig
			// 
			this.btnConfig.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnConfig.Location = new System.Drawing.Point(8, 33);
			this.btnConfig.Name = "btnConfig";
			this.btnConfig.Size = new System.Drawing.Size(272, 30);
			this.btnConfig.TabIndex = 79;
			this.btnConfig.Text = "Configure as Factory Default";
			this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
			// 
			// cboRemoteID
			// 
			this.cboRemoteID.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
			this.cboRemoteID.Items.AddRange(new object[] {
			"Select I/O ",
			"7005",
			"7015",
			"7015P",
			"87018Z",
			"7017R",
			"87028U",
			"7016",
			"87016",
			"7011",
			"7012",
			"7013",
			"7014",
			"7014D",
			"7033",
			"7060D"});
			this.cboRemoteID.Location = new System.Drawing.Point(296, 37);
			this.cboRemoteID.Name = "cboRemoteID";
			this.cboRemoteID.Size = new System.Drawing.Size(104, 26);
			this.cboRemoteID.TabIndex = 78;
			this.cboRemoteID.Visible = false;
			this.cboRemoteID.SelectedIndexChanged += new System.EventHandler(this.cboRemoteID_SelectedIndexChanged);
			// 
			// lbSelIO
			// 
			this.lbSelIO.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lbSelIO.Location = new System.Drawing.Point(301, 10);
			this.lbSelIO.Name = "lbSelIO";
			this.lbSelIO.Size = new System.Drawing.Size(104, 19);
			this.lbSelIO.Visible = false;
			// 
			// cboComport
			// 
			this.cboComport.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
			this.cboComport.Location = new System.Drawing.Point(107, 3);
			this.cboComport.Name = "cboComport";
			this.cboComport.Size = new System.Drawing.Size(120, 26);
			this.cboComport.TabIndex = 76;
			// 
			// lbComport
			// 
			this.lbComport.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lbComport.Location = new System.Drawing.Point(12, 3);
			this.lbComport.Name = "lbComport";
			this.lbComport.Size = new System.Drawing.Size(86, 19);
			this.lbComport.Text = "COM Port";
			// 
			// tbAbout
			// 
			this.tbAbout.Controls.Add(this.lstAbout);
			this.tbAbout.Location = new System.Drawing.Point(4, 25);
			this.tbAbout.Name = "tbAbout";
			this.tbAbout.Size = new System.Drawing.Size(612, 304);
			this.tbAbout.Text = "About";
			// 
			// lstAbout
			// 
			this.lstAbout.Location = new System.Drawing.Point(3, 15);
			this.lstAbout.Name = "lstAbout";
			this.lstAbout.Size = new System.Drawing.Size(605, 258);
			this.lstAbout.TabIndex = 1;
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 378);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(625, 24);
			// 
			// btnExit
			// 
			this.btnExit.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnExit.Location = new System.Drawing.Point(7, 342);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(104, 34);
			this.btnExit.TabIndex = 66;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// opDlg
			// 
			this.opDlg.FileName = "Cmd_Config";
			this.opDlg.Filter = "*.txt | *.csv";
			// 
			// btnSaveAs
			// 
			this.btnSaveAs.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.btnSaveAs.Location = new System.Drawing.Point(202, 97);
			this.btnSaveAs.Name = "btnSaveAs";
			this.btnSaveAs.Size = new System.Drawing.Size(210, 30);
			this.btnSaveAs.TabIndex = 100;
			this.btnSaveAs.Text = "Save As";
			this.btnSaveAs.Visible = false;
			// 
			// lbProtocol
			// 
			this.lbProtocol.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lbProtocol.Location = new System.Drawing.Point(202, 138);
			this.lbProtocol.Name = "lbProtocol";
			this.lbProtocol.Size = new System.Drawing.Size(77, 19);
			this.lbProtocol.Text = "Protocol";
			this.lbProtocol.Visible = false;
			// 
			// cboProtocol
			// 
			this.cboProtocol.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
			this.cboProtocol.Location = new System.Drawing.Point(291, 138);
			this.cboProtocol.Name = "cboProtocol";
			this.cboProtocol.Size = new System.Drawing.Size(103, 26);
			this.cboProtocol.TabIndex = 95;
			this.cboProtocol.Visible = false;
			// 
			// lbParity
			// 
			this.lbParity.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lbParity.Location = new System.Drawing.Point(202, 168);
			this.lbParity.Name = "lbParity";
			this.lbParity.Size = new System.Drawing.Size(67, 19);
			this.lbParity.Text = "Parity";
			this.lbParity.Visible = false;
			// 
			// cboAddress
			// 
			this.cboAddress.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
			this.cboAddress.Location = new System.Drawing.Point(291, 231);
			this.cboAddress.Name = "cboAddress";
			this.cboAddress.Size = new System.Drawing.Size(104, 26);
			this.cboAddress.TabIndex = 99;
			this.cboAddress.Visible = false;
			// 
			// lbBaudrate
			// 
			this.lbBaudrate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lbBaudrate.Location = new System.Drawing.Point(202, 262);
			this.lbBaudrate.Name = "lbBaudrate";
			this.lbBaudrate.Size = new System.Drawing.Size(84, 19);
			this.lbBaudrate.Text = "Baudrate";
			this.lbBaudrate.Visible = false;
			// 
			// cboParity
			// 
			this.cboParity.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
			this.cboParity.Location = new System.Drawing.Point(292, 170);
			this.cboParity.Name = "cboParity";
			this.cboParity.Size = new System.Drawing.Size(103, 26);
			this.cboParity.TabIndex = 96;
			this.cboParity.Visible = false;
			// 
			// cboChecksum
			// 
			this.cboChecksum.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
			this.cboChecksum.Location = new System.Drawing.Point(291, 200);
			this.cboChecksum.Name = "cboChecksum";
			this.cboChecksum.Size = new System.Drawing.Size(104, 26);
			this.cboChecksum.TabIndex = 97;
			this.cboChecksum.Visible = false;
			// 
			// lbAddress
			// 
			this.lbAddress.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lbAddress.Location = new System.Drawing.Point(200, 231);
			this.lbAddress.Name = "lbAddress";
			this.lbAddress.Size = new System.Drawing.Size(74, 19);
			this.lbAddress.Text = "Address";
			this.lbAddress.Visible = false;
			// 
			// cboBaudrate
			// 
			this.cboBaudrate.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
			this.cboBaudrate.Location = new System.Drawing.Point(292, 262);
			this.cboBaudrate.Name = "cboBaudrate";
			this.cboBaudrate.Size = new System.Drawing.Size(103, 26);
			this.cboBaudrate.TabIndex = 98;
			this.cboBaudrate.Visible = false;
			// 
			// lbChecksum
			// 
			this.lbChecksum.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lbChecksum.Location = new System.Drawing.Point(196, 200);
			this.lbChecksum.Name = "lbChecksum";
			this.lbChecksum.Size = new System.Drawing.Size(91, 19);
			this.lbChecksum.Text = "Checksum";
			this.lbChecksum.Visible = false;
			// 
			// frmRemoteConfig
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(625, 402);
			this.Controls.Add(this.tabAutoConfig);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnSaveAs);
			this.Controls.Add(this.lbProtocol);
			this.Controls.Add(this.cboProtocol);
			this.Controls.Add(this.lbParity);
			this.Controls.Add(this.cboAddress);
			this.Controls.Add(this.lbBaudrate);
			this.Controls.Add(this.cboParity);
			this.Controls.Add(this.cboChecksum);
			this.Controls.Add(this.lbAddress);
			this.Controls.Add(this.cboBaudrate);
			this.Controls.Add(this.lbChecksum);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRemoteConfig";
			this.Text = "Remote I/O Configuration";
			this.Load += new System.EventHandler(this.frmRemoteConfig_Load);
			this.Activated += new System.EventHandler(this.frmRemoteConfig_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRemoteConfig_Closing);
			this.tabAutoConfig.ResumeLayout(false);
			this.tbAutoConfig.ResumeLayout(false);
			this.tbAbout.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

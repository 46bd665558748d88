/*
 * Monitors a stack light module and edits its table of combinatorial codes, with tabs for module
 * configuration, live DI/DO status, the code editor, an event log and version information. The
 * constructor subscribes to EventCenter, builds the configuration control and the nine editor
 * rows, fills the About list, then reads all 81 codes from the module into CombinatorialCode. On
 * Load, page 0 is selected, which draws the first page through LoadPageCode. The first Activated
 * event then runs RunMonitor on the UI thread until runFlag is cleared. The activated flag is
 * shared by every handler: it is lowered whenever the code sets controls itself, so those changes
 * are not sent back to the module.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
namespace LANNOTRA
{
	public class frmTSL : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabPage tbConfiguration;
		private System.Windows.Forms.Button btnSetting;
		private System.Windows.Forms.TabControl tabDIO;
		private System.Windows.Forms.TabPage tbDO;
		private System.Windows.Forms.TabPage tbDICode;
		private System.Windows.Forms.TabPage tbEvent;
		private System.Windows.Forms.CheckBox ckLogOption;
		private System.Windows.Forms.ListBox lstEvent;
		private System.Windows.Forms.Button btnSaveEvent;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.TabPage tbAbout;
		private System.Windows.Forms.ListBox lstAbout;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Label lbDSub;
		private System.Windows.Forms.CheckBox ckDO;
		private System.Windows.Forms.Label lbDI3;
		private System.Windows.Forms.Label L3;
		private System.Windows.Forms.Label lbDI2;
		private System.Windows.Forms.Label L2;
		private System.Windows.Forms.Label lbDI1;
		private System.Windows.Forms.Label L1;
		private System.Windows.Forms.Label lbDI0;
		private System.Windows.Forms.Label L0;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbTypeCode;
		private System.Windows.Forms.TextBox txtDSub;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.CheckBox ckSoftWDT;
		private System.Windows.Forms.Label lbDataFormat;
		private System.Windows.Forms.ComboBox cboDataFormat;
		private System.Windows.Forms.Label lbFastMode;
		private System.Windows.Forms.ComboBox cboFastMode;
		private System.Windows.Forms.Label lbFilter;
		private System.Windows.Forms.ComboBox cboInputFilter;
		private System.Windows.Forms.ComboBox cboTypeCode;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.ComboBox comboBox4;
		private System.Windows.Forms.ListBox lstPage;
		private System.Windows.Forms.Label lbCombinatorCode;
		private System.Windows.Forms.Label lbInput1;
		private System.Windows.Forms.Label lbInput0;
		private System.Windows.Forms.Label lbItemIndex;
		private System.Windows.Forms.Label lbInput3;
		private System.Windows.Forms.Label lbInput2;		
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lbCombStatus;
		private System.Windows.Forms.Label lbComb;
		private System.Windows.Forms.Label lbCombTime;
		private System.Windows.Forms.Label lbCombT;
		private System.Windows.Forms.Label lbSec;
		/// <summary>
		/// Stays null in the shown code, so Dispose only reaches the base disposal.
		/// </summary>
		private System.ComponentModel.IContainer components=null;

		/// <summary>
		/// Module connection given to the constructor; every protocol call and the ID, DOCh, DICh
		/// and Firmware properties read through it.
		/// </summary>
		private CIO gIO;
		/// <summary>
		/// Created by ConfigID and placed on the Configuration tab; LoadVer and btnSetting_Click
		/// depend on it existing.
		/// </summary>
		private ConfigCtrl ioConfig;
		/// <summary>
		/// Makes the monitor start only once; Closing resets it.
		/// </summary>
		private	bool frmActivated=false;
		/// <summary>
		/// Gate checked by the selection, checkbox and EventCenter handlers; while false they do
		/// nothing.
		/// </summary>
		private bool activated=false;
		/// <summary>
		/// Loop condition of RunMonitor; Exit, Closing, a failed setting and a grade-2 config event
		/// clear it.
		/// </summary>
		private	bool runFlag=false;
		private bool OfflineFlag=false;
		/// <summary>
		/// These four flags are passed unchanged to the ConfigCtrl constructor.
		/// </summary>
		private bool supportParity=true;
		private bool supportDelay=true;
		private bool supportModbusEngineer=false;
		private bool supportModuleTypeCode = false;
		/// <summary>
		/// Filled in the constructor from the executing assembly and shown in the About list.
		/// </summary>
		public string assemName=string.Empty;
		public string assemVer=string.Empty;

		/// <summary>
		/// Each of these arrays has one element per row (0-8), not per entry; the entry is row plus
		/// page*9.
		/// </summary>
		private Label[] lbItem=new Label[9];
		private Label[] lbCode=new Label[9];
		private ComboBox[] cboDI_0=new ComboBox[9];
		private ComboBox[] cboDI_1=new ComboBox[9];
		private ComboBox[] cboDI_2=new ComboBox[9];
		private ComboBox[] cboDI_3=new ComboBox[9];
		private ComboBox[] cboEn=new ComboBox[9];
		/// <summary>
		/// Holds 81 codes, indexed page*9+item. Each 16-bit code packs one 4-bit field per input:
		/// DI0 in bits 0-3, DI1 in 4-7, DI2 in 8-11 and DI3 in 12-15. The value 0xFFFF marks an
		/// entry as disabled.
		/// </summary>
		int[] CombinatorialCode=new int[9*9];

        public frmTSL(CIO io, bool ifOffline)
		{
			System.Reflection.Assembly assem=System.Reflection.Assembly.GetExecutingAssembly();
			System.Reflection.AssemblyName assemName0=assem.GetName();
			assemName=assemName0.Name;
			assemVer=assemName0.Version.ToString();
			InitializeComponent();
			// Both subscriptions are made before the try, and the catch removes both, so a failed
			// construction leaves no EventCenter handler pointing at this form.
			EventCenter.doConfigEvent+=new EventCenter.ConfigEventHandler(OnConfigEvent);
			EventCenter.ExceptionEvent+=new EventCenter.ExceptionHandler(OnExceptionMessage);
			
			// ConfigID must run before LoadVer because LoadVer reads ioConfig. A failure in any
			// step skips the remaining ones and goes to the caller, so no half-made form is shown.
			try
			{
				gIO=io;
                OfflineFlag = ifOffline;
				ConfigID(gIO,OfflineFlag);
				InitCombinatior();
				LoadVer();
                LoadCombinatorialCode();
			}
			catch(Exception)
			{
				EventCenter.doConfigEvent-=new EventCenter.ConfigEventHandler(OnConfigEvent);
				EventCenter.ExceptionEvent-=new EventCenter.ExceptionHandler(OnExceptionMessage);
				throw;
			}
		}

		/// <summary>
		/// Releases the designer container when disposing; the EventCenter subscriptions are
		/// removed in frmTSL_Closing, not here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing&&(components!=null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: five tab pages are added in the order Configuration, DI/DO,
		/// Combinatorial Editor, Event Log, About. The nine lstPage items give SelectedIndex 0-8,
		/// which the handlers use as the page number.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(frmTSL));
			this.tbConfiguration=new System.Windows.Forms.TabPage();
			this.btnSetting=new System.Windows.Forms.Button();
			this.tabDIO=new System.Windows.Forms.TabControl();
			this.tbDO=new System.Windows.Forms.TabPage();
			this.lbDI3=new System.Windows.Forms.Label();
			this.L3=new System.Windows.Forms.Label();
			this.lbDI2=new System.Windows.Forms.Label();
			this.L2=new System.Windows.Forms.Label();
			this.lbDI1=new System.Windows.Forms.Label();
			this.L1=new System.Windows.Forms.Label();
			this.lbDI0=new System.Windows.Forms.Label();
			this.L0=new System.Windows.Forms.Label();
			this.lbDSub=new System.Windows.Forms.Label();
			this.ckDO=new System.Windows.Forms.CheckBox();
			this.tbDICode=new System.Windows.Forms.TabPage();
			this.lbInput3=new System.Windows.Forms.Label();
			this.lbInput2=new System.Windows.Forms.Label();
			this.lbCombinatorCode=new System.Windows.Forms.Label();
			this.lbInput1=new System.Windows.Forms.Label();
			this.lbInput0=new System.Windows.Forms.Label();
			this.lbItemIndex=new System.Windows.Forms.Label();
			this.lstPage=new System.Windows.Forms.ListBox();
			this.tbEvent=new System.Windows.Forms.TabPage();
			this.ckLogOption=new System.Windows.Forms.CheckBox();
			this.lstEvent=new System.Windows.Forms.ListBox();
			this.btnSaveEvent=new System.Windows.Forms.Button();
			this.btnClear=new System.Windows.Forms.Button();
			this.tbAbout=new System.Windows.Forms.TabPage();
			this.lstAbout=new System.Windows.Forms.ListBox();
			this.btnExit=new System.Windows.Forms.Button();
			this.statusBar=new System.Windows.Forms.StatusBar();
			this.label1=new System.Windows.Forms.Label();
			this.lbTypeCode=new System.Windows.Forms.Label();
			this.txtDSub=new System.Windows.Forms.TextBox();
			this.button1=new System.Windows.Forms.Button();
			this.ckSoftWDT=new System.Windows.Forms.CheckBox();
			this.lbDataFormat=new System.Windows.Forms.Label();
			this.cboDataFormat=new System.Windows.Forms.ComboBox();
			this.lbFastMode=new System.Windows.Forms.Label();
			this.cboFastMode=new System.Windows.Forms.ComboBox();
			this.lbFilter=new System.Windows.Forms.Label();
			this.cboInputFilter=new System.Windows.Forms.ComboBox();
			this.cboTypeCode=new System.Windows.Forms.ComboBox();
			this.label2=new System.Windows.Forms.Label();
			this.label3=new System.Windows.Forms.Label();
			this.textBox1=new System.Windows.Forms.TextBox();
			this.button2=new System.Windows.Forms.Button();
			this.checkBox1=new System.Windows.Forms.CheckBox();
			this.label4=new System.Windows.Forms.Label();
			this.comboBox1=new System.Windows.Forms.ComboBox();
			this.label5=new System.Windows.Forms.Label();
			this.comboBox2=new System.Windows.Forms.ComboBox();
			this.label6=new System.Windows.Forms.Label();
			this.comboBox3=new System.Windows.Forms.ComboBox();
			this.comboBox4=new System.Windows.Forms.ComboBox();
			this.timer1=new System.Windows.Forms.Timer();
			this.lbCombStatus=new System.Windows.Forms.Label();
			this.lbComb=new System.Windows.Forms.Label();
			this.lbCombTime=new System.Windows.Forms.Label();
			this.lbCombT=new System.Windows.Forms.Label();
			this.lbSec=new System.Windows.Forms.Label();
			this.tbConfiguration.SuspendLayout();
			this.tabDIO.SuspendLayout();
			this.tbDO.SuspendLayout();
			this.tbDICode.SuspendLayout();
			this.tbEvent.SuspendLayout();
			this.tbAbout.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbConfiguration
			// 
			this.tbConfiguration.Controls.Add(this.btnSetting);
			this.tbConfiguration.Location=new System.Drawing.Point(4, 25);
			this.tbConfiguration.Name="tbConfiguration";
			this.tbConfiguration.Size=new System.Drawing.Size(677, 316);
			this.tbConfiguration.Text="Configuration";
			// 
			// btnSetting
			// 
			this.btnSetting.Font=new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.btnSetting.Location=new System.Drawing.Point(300, 231);
			this.btnSetting.Name="btnSetting";
			this.btnSetting.Size=new System.Drawing.Size(228, 27);
			this.btnSetting.TabIndex=60;
			this.btnSetting.Text="Set Module Configurations";
			this.btnSetting.Click+=new System.EventHandler(this.btnSetting_Click);
			// 
			// tabDIO
			// 
			this.tabDIO.Controls.Add(this.tbConfiguration);
			this.tabDIO.Controls.Add(this.tbDO);
			this.tabDIO.Controls.Add(this.tbDICode);
			this.tabDIO.Controls.Add(this.tbEvent);
			this.tabDIO.Controls.Add(this.tbAbout);
			this.tabDIO.Location=new System.Drawing.Point(3, 3);
			this.tabDIO.Name="tabDIO";
			this.tabDIO.SelectedIndex=0;
			this.tabDIO.Size=new System.Drawing.Size(685, 345);
			this.tabDIO.TabIndex=51;
			// 
			// tbDO
			// 
			this.tbDO.Controls.Add(this.lbSec);
			this.tbDO.Controls.Add(this.lbCombTime);
			this.tbDO.Controls.Add(this.lbCombT);
			this.tbDO.Controls.Add(this.lbCombStatus);
			this.tbDO.Controls.Add(this.lbComb);
			this.tbDO.Controls.Add(this.lbDI3);
			this.tbDO.Controls.Add(this.L3);
			this.tbDO.Controls.Add(this.lbDI2);
			this.tbDO.Controls.Add(this.L2);
			this.tbDO.Controls.Add(this.lbDI1);
			this.tbDO.Controls.Add(this.L1);
			this.tbDO.Controls.Add(this.lbDI0);
			this.tbDO.Controls.Add(this.L0);
			this.tbDO.Controls.Add(this.lbDSub);
			this.tbDO.Controls.Add(this.ckDO);
			this.tbDO.Location=new System.Drawing.Point(4, 25);
			this.tbDO.Name="tbDO";
			this.tbDO.Size=new System.Drawing.Size(677, 316);
			this.tbDO.Text="DI/DO";
			// 
			// lbDI3
			// 
			this.lbDI3.BackColor=System.Drawing.Color.FromArgb(224, 224, 224);
			this.lbDI3.Location=new System.Drawing.Point(432, 129);
			this.lbDI3.Name="lbDI3";
			this.lbDI3.Size=new System.Drawing.Size(95, 19);
			this.lbDI3.Text="DI: 0";
			// 
			// L3
			// 
			this.L3.Location=new System.Drawing.Point(432, 101);
			this.L3.Name="L3";
			this.L3.Size=new System.Drawing.Size(95, 19);
			this.L3.Text="L: 3";
			// 
			// lbDI2
			// 
			this.lbDI2.BackColor=System.Drawing.Color.FromArgb(224, 224, 224);
			this.lbDI2.Location=new System.Drawing.Point(300, 129);
			this.lbDI2.Name="lbDI2";
			this.lbDI2.Size=new System.Drawing.Size(95, 19);
			this.lbDI2.Text="DI: 0";
			// 
			// L2
			// 
			this.L2.Location=new System.Drawing.Point(300, 101);
			this.L2.Name="L2";
			this.L2.Size=new System.Drawing.Size(95, 19);
			this.L2.Text="L: 2";
			// 
			// lbDI1
			// 
			this.lbDI1.BackColor=System.Drawing.Color.FromArgb(224, 224, 224);
			this.lbDI1.Location=new System.Drawing.Point(164, 129);
			this.lbDI1.Name="lbDI1";
			this.lbDI1.Size=new System.Drawing.Size(95, 19);
			this.lbDI1.Text="DI: 0";
			// 
			// L1
			// 
			this.L1.Location=new System.Drawing.Point(164, 101);
			this.L1.Name="L1";
			this.L1.Size=new System.Drawing.Size(95, 19);
			this.L1.Text="L: 1";
			// 
			// lbDI0
			// 
			this.lbDI0.BackColor=System.Drawing.Color.FromArgb(224, 224, 224);
			this.lbDI0.Location=new System.Drawing.Point(33, 129);
			this.lbDI0.Name="lbDI0";
			this.lbDI0.Size=new System.Drawing.Size(95, 19);
			this.lbDI0.Text="DI: 0";
			// 
			// L0
			// 
			this.L0.Location=new System.Drawing.Point(33, 101);
			this.L0.Name="L0";
			this.L0.Size=new System.Drawing.Size(95, 19);
			this.L0.Text="L: 0";
			// 
			// lbDSub
			// 
			this.lbDSub.Location=new System.Drawing.Point(33, 72);
			this.lbDSub.Name="lbDSub";
			this.lbDSub.Size=new System.Drawing.Size(131, 19);
			this.lbDSub.Text="Stack Light Status";
			// 
			// ckDO
			// 
			this.ckDO.Location=new System.Drawing.Point(32, 13);
			this.ckDO.Name="ckDO";
			this.ckDO.Size=new System.Drawing.Size(90, 22);
			this.ckDO.TabIndex=114;
			this.ckDO.Text="DO: 0";
			this.ckDO.CheckStateChanged+=new System.EventHandler(this.ckDO_CheckStateChanged);
			// 
			// tbDICode
			// 
			this.tbDICode.Controls.Add(this.lbInput3);
			this.tbDICode.Controls.Add(this.lbInput2);
			this.tbDICode.Controls.Add(this.lbCombinatorCode);
			this.tbDICode.Controls.Add(this.lbInput1);
			this.tbDICode.Controls.Add(this.lbInput0);
			this.tbDICode.Controls.Add(this.lbItemIndex);
			this.tbDICode.Controls.Add(this.lstPage);
			this.tbDICode.Location=new System.Drawing.Point(4, 25);
			this.tbDICode.Name="tbDICode";
			this.tbDICode.Size=new System.Drawing.Size(677, 316);
			this.tbDICode.Text="Combinatorial Editor";
			// 
			// lbInput3
			// 
			this.lbInput3.Location=new System.Drawing.Point(52, 6);
			this.lbInput3.Name="lbInput3";
			this.lbInput3.Size=new System.Drawing.Size(76, 16);
			this.lbInput3.Text="DI:3 Status";
			// 
			// lbInput2
			// 
			this.lbInput2.Location=new System.Drawing.Point(130, 6);
			this.lbInput2.Name="lbInput2";
			this.lbInput2.Size=new System.Drawing.Size(75, 16);
			this.lbInput2.Text="DI:2 Status";
			// 
			// lbCombinatorCode
			// 
			this.lbCombinatorCode.Location=new System.Drawing.Point(374, 6);
			this.lbCombinatorCode.Name="lbCombinatorCode";
			this.lbCombinatorCode.Size=new System.Drawing.Size(128, 16);
			this.lbCombinatorCode.Text="Combinatorial Code";
			// 
			// lbInput1
			// 
			this.lbInput1.Location=new System.Drawing.Point(211, 6);
			this.lbInput1.Name="lbInput1";
			this.lbInput1.Size=new System.Drawing.Size(76, 16);
			this.lbInput1.Text="DI:1 Status";
			// 
			// lbInput0
			// 
			this.lbInput0.Location=new System.Drawing.Point(293, 6);
			this.lbInput0.Name="lbInput0";
			this.lbInput0.Size=new System.Drawing.Size(75, 16);
			this.lbInput0.Text="DI:0 Status";
			// 
			// lbItemIndex
			// 
			this.lbItemIndex.Location=new System.Drawing.Point(8, 6);
			this.lbItemIndex.Name="lbItemIndex";
			this.lbItemIndex.Size=new System.Drawing.Size(35, 16);
			this.lbItemIndex.Text="Item";
			// 
			// lstPage
			// 
			this.lstPage.Font=new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.lstPage.Items.Add("Page 1");
			this.lstPage.Items.Add("Page 2");
			this.lstPage.Items.Add("Page 3");
			this.lstPage.Items.Add("Page 4");
			this.lstPage.Items.Add("Page 5");
			this.lstPage.Items.Add("Page 6");
			this.lstPage.Items.Add("Page 7");
			this.lstPage.Items.Add("Page 8");
			this.lstPage.Items.Add("Page 9");
			this.lstPage.Location=new System.Drawing.Point(592, 27);
			this.lstPage.Name="lstPage";
			this.lstPage.Size=new System.Drawing.Size(72, 192);
			this.lstPage.TabIndex=173;
			this.lstPage.SelectedIndexChanged+=new System.EventHandler(this.lstPage_SelectedIndexChanged);
			// 
			// tbEvent
			// 
			this.tbEvent.Controls.Add(this.ckLogOption);
			this.tbEvent.Controls.Add(this.lstEvent);
			this.tbEvent.Controls.Add(this.btnSaveEvent);
			this.tbEvent.Controls.Add(this.btnClear);
			this.tbEvent.Location=new System.Drawing.Point(4, 25);
			this.tbEvent.Name="tbEvent";
			this.tbEvent.Size=new System.Drawing.Size(677, 316);
			this.tbEvent.Text="Event Log";
			// 
			// ckLogOption
			// 
			this.ckLogOption.Location=new System.Drawing.Point(234, 251);
			this.ckLogOption.Name="ckLogOption";
			this.ckLogOption.Size=new System.Drawing.Size(147, 15);
			this.ckLogOption.TabIndex=112;
			this.ckLogOption.Text="Log All Commands";
			// 
			// lstEvent
			// 
			this.lstEvent.Location=new System.Drawing.Point(3, 3);
			this.lstEvent.Name="lstEvent";
			this.lstEvent.Size=new System.Drawing.Size(580, 242);
			this.lstEvent.TabIndex=109;
			// 
			// btnSaveEvent
			// 
			this.btnSaveEvent.Location=new System.Drawing.Point(3, 251);
			this.btnSaveEvent.Name="btnSaveEvent";
			this.btnSaveEvent.Size=new System.Drawing.Size(177, 23);
			this.btnSaveEvent.TabIndex=111;
			this.btnSaveEvent.Text="Save to path\\log_report\\";
			this.btnSaveEvent.Click+=new System.EventHandler(this.btnSaveEvent_Click);
			// 
			// btnClear
			// 
			this.btnClear.Location=new System.Drawing.Point(413, 251);
			this.btnClear.Name="btnClear";
			this.btnClear.Size=new System.Drawing.Size(102, 23);
			this.btnClear.TabIndex=107;
			this.btnClear.Text="Clear";
			this.btnClear.Click+=new System.EventHandler(this.btnClear_Click);
			// 
			// tbAbout
			// 
			this.tbAbout.Controls.Add(this.lstAbout);
			this.tbAbout.Location=new System.Drawing.Point(4, 25);
			this.tbAbout.Name="tbAbout";
			this.tbAbout.Size=new System.Drawing.Size(677, 316);
			this.tbAbout.Text="About";
			// 
			// lstAbout
			// 
			this.lstAbout.Location=new System.Drawing.Point(15, 11);
			this.lstAbout.Name="lstAbout";
			this.lstAbout.Size=new System.Drawing.Size(615, 242);
			this.lstAbout.TabIndex=0;
			// 
			// btnExit
			// 
			this.btnExit.Location=new System.Drawing.Point(7, 354);
			this.btnExit.Name="btnExit";
			this.btnExit.Size=new System.Drawing.Size(74, 24);
			this.btnExit.TabIndex=50;
			this.btnExit.Text="Exit";
			this.btnExit.Click+=new System.EventHandler(this.btnExit_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location=new System.Drawing.Point(0, 387);
			this.statusBar.Name="statusBar";
			this.statusBar.Size=new System.Drawing.Size(691, 24);
			// 
			// label1
			// 
			this.label1.Location=new System.Drawing.Point(8, 313);
			this.label1.Name="label1";
			this.label1.Size=new System.Drawing.Size(109, 19);
			this.label1.Text="DSub Connector";
			this.label1.Visible=false;
			// 
			// lbTypeCode
			// 
			this.lbTypeCode.Location=new System.Drawing.Point(7, 219);
			this.lbTypeCode.Name="lbTypeCode";
			this.lbTypeCode.Size=new System.Drawing.Size(76, 16);
			this.lbTypeCode.Text="Type Code";
			// 
			// txtDSub
			// 
			this.txtDSub.Location=new System.Drawing.Point(114, 313);
			this.txtDSub.Name="txtDSub";
			this.txtDSub.Size=new System.Drawing.Size(94, 23);
			this.txtDSub.TabIndex=112;
			this.txtDSub.Text="0";
			this.txtDSub.Visible=false;
			// 
			// button1
			// 
			this.button1.Font=new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.button1.Location=new System.Drawing.Point(305, 283);
			this.button1.Name="button1";
			this.button1.Size=new System.Drawing.Size(234, 27);
			this.button1.TabIndex=106;
			this.button1.Text="Set Module Configurations";
			// 
			// ckSoftWDT
			// 
			this.ckSoftWDT.Location=new System.Drawing.Point(7, 288);
			this.ckSoftWDT.Name="ckSoftWDT";
			this.ckSoftWDT.Size=new System.Drawing.Size(292, 22);
			this.ckSoftWDT.TabIndex=101;
			this.ckSoftWDT.Text="Enable Check Command Received Timeout";
			this.ckSoftWDT.Visible=false;
			// 
			// lbDataFormat
			// 
			this.lbDataFormat.Location=new System.Drawing.Point(8, 147);
			this.lbDataFormat.Name="lbDataFormat";
			this.lbDataFormat.Size=new System.Drawing.Size(109, 16);
			this.lbDataFormat.Text="Analog Format";
			// 
			// cboDataFormat
			// 
			this.cboDataFormat.Location=new System.Drawing.Point(126, 142);
			this.cboDataFormat.Name="cboDataFormat";
			this.cboDataFormat.Size=new System.Drawing.Size(124, 23);
			this.cboDataFormat.TabIndex=78;
			// 
			// lbFastMode
			// 
			this.lbFastMode.Location=new System.Drawing.Point(7, 171);
			this.lbFastMode.Name="lbFastMode";
			this.lbFastMode.Size=new System.Drawing.Size(110, 16);
			this.lbFastMode.Text="Sample Mode";
			// 
			// cboFastMode
			// 
			this.cboFastMode.Location=new System.Drawing.Point(125, 166);
			this.cboFastMode.Name="cboFastMode";
			this.cboFastMode.Size=new System.Drawing.Size(124, 23);
			this.cboFastMode.TabIndex=75;
			// 
			// lbFilter
			// 
			this.lbFilter.Location=new System.Drawing.Point(7, 195);
			this.lbFilter.Name="lbFilter";
			this.lbFilter.Size=new System.Drawing.Size(110, 16);
			this.lbFilter.Text="60/50 Hz";
			// 
			// cboInputFilter
			// 
			this.cboInputFilter.Location=new System.Drawing.Point(125, 190);
			this.cboInputFilter.Name="cboInputFilter";
			this.cboInputFilter.Size=new System.Drawing.Size(124, 23);
			this.cboInputFilter.TabIndex=72;
			// 
			// cboTypeCode
			// 
			this.cboTypeCode.Location=new System.Drawing.Point(125, 214);
			this.cboTypeCode.Name="cboTypeCode";
			this.cboTypeCode.Size=new System.Drawing.Size(124, 23);
			this.cboTypeCode.TabIndex=69;
			// 
			// label2
			// 
			this.label2.Location=new System.Drawing.Point(8, 313);
			this.label2.Name="label2";
			this.label2.Size=new System.Drawing.Size(109, 19);
			this.label2.Text="DSub Connector";
			this.label2.Visible=false;
			// 
			// label3
			// 
			this.label3.Location=new System.Drawing.Point(7, 219);
			this.label3.Name="label3";
			this.label3.Size=new System.Drawing.Size(76, 16);
			this.label3.Text="Type Code";
			// 
			// textBox1
			// 
			this.textBox1.Location=new System.Drawing.Point(114, 313);
			this.textBox1.Name="textBox1";
			this.textBox1.Size=new System.Drawing.Size(94, 23);
			this.textBox1.TabIndex=112;
			this.textBox1.Text="0";
			this.textBox1.Visible=false;
			// 
			// button2
			// 
			this.button2.Font=new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.button2.Location=new System.Drawing.Point(305, 283);
			this.button2.Name="button2";
			this.button2.Size=new System.Drawing.Size(234, 27);
			this.button2.TabIndex=106;
			this.button2.Text="Set Module Configurations";
			// 
			// checkBox1
			// 
			this.checkBox1.Location=new System.Drawing.Point(7, 288);
			this.checkBox1.Name="checkBox1";
			this.checkBox1.Size=new System.Drawing.Size(292, 22);
			this.checkBox1.TabIndex=101;
			this.checkBox1.Text="Enable Check Command Received Timeout";
			this.checkBox1.Visible=false;
			// 
			// label4
			// 
			this.label4.Location=new System.Drawing.Point(8, 147);
			this.label4.Name="label4";
			this.label4.Size=new System.Drawing.Size(109, 16);
			this.label4.Text="Analog Format";
			// 
			// comboBox1
			// 
			this.comboBox1.Location=new System.Drawing.Point(126, 142);
			this.comboBox1.Name="comboBox1";
			this.comboBox1.Size=new System.Drawing.Size(124, 23);
			this.comboBox1.TabIndex=78;
			// 
			// label5
			// 
			this.label5.Location=new System.Drawing.Point(7, 171);
			this.label5.Name="label5";
			this.label5.Size=new System.Drawing.Size(110, 16);
			this.label5.Text="Sample Mode";
			// 
			// comboBox2
			// 
			this.comboBox2.Location=new System.Drawing.Point(125, 166);
			this.comboBox2.Name="comboBox2";
			this.comboBox2.Size=new System.Drawing.Size(124, 23);
			this.comboBox2.TabIndex=75;
			// 
			// label6
			// 
			this.label6.Location=new System.Drawing.Point(7, 195);
			this.label6.Name="label6";
			this.label6.Size=new System.Drawing.Size(110, 16);
			this.label6.Text="60/50 Hz";
			// 
			// comboBox3
			// 
			this.comboBox3.Location=new System.Drawing.Point(125, 190);
			this.comboBox3.Name="comboBox3";
			this.comboBox3.Size=new System.Drawing.Size(124, 23);
			this.comboBox3.TabIndex=72;
			// 
			// comboBox4
			// 
			this.comboBox4.Location=new System.Drawing.Point(125, 214);
			this.comboBox4.Name="comboBox4";
			this.comboBox4.Size=new System.Drawing.Size(124, 23);
			this.comboBox4.TabIndex=69;
			// 
			// lbCombStatus
			// 
			this.lbCombStatus.BackColor=System.Drawing.Color.FromArgb(224, 224, 224);
			this.lbCombStatus.Location=new System.Drawing.Point(33, 204);
			this.lbCombStatus.Name="lbCombStatus";
			this.lbCombStatus.Size=new System.Drawing.Size(95, 19);
			this.lbCombStatus.Text="DI: 0";
			// 
			// lbComb
			// 
			this.lbComb.Location=new System.Drawing.Point(32, 173);
			this.lbComb.Name="lbComb";
			this.lbComb.Size=new System.Drawing.Size(169, 19);
			this.lbComb.Text="Combinatorial Status";
			// 
			// lbCombTime
			// 
			this.lbCombTime.BackColor=System.Drawing.Color.FromArgb(224, 224, 224);
			this.lbCombTime.Location=new System.Drawing.Point(33, 277);
			this.lbCombTime.Name="lbCombTime";
			this.lbCombTime.Size=new System.Drawing.Size(95, 19);
			this.lbCombTime.Text="DI: 0";
			// 
			// lbCombT
			// 
			this.lbCombT.Location=new System.Drawing.Point(32, 248);
			this.lbCombT.Name="lbCombT";
			this.lbCombT.Size=new System.Drawing.Size(277, 19);
			this.lbCombT.Text="Time of the previous combinatorial status";
			// 
			// lbSec
			// 
			this.lbSec.Location=new System.Drawing.Point(149, 277);
			this.lbSec.Name="lbSec";
			this.lbSec.Size=new System.Drawing.Size(52, 19);
			this.lbSec.Text="Second";
			// 
			// frmTSL
			// 
			this.AutoScaleDimensions=new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll=true;
			this.ClientSize=new System.Drawing.Size(691, 411);
			this.Controls.Add(this.tabDIO);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.statusBar);
			this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon=((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox=false;
			this.MinimizeBox=false;
			this.Name="frmTSL";
			this.Text="frmTSL";
			this.Deactivate+=new System.EventHandler(this.frmTSL_Deactivate);
			this.Load+=new System.EventHandler(this.frmTSL_Load);
			this.Activated+=new System.EventHandler(this.frmTSL_Activated);
			this.Closing+=new System.ComponentModel.CancelEventHandler(this.frmTSL_Closing);
			this.tbConfiguration.ResumeLayout(false);
			this.tabDIO.ResumeLayout(false);
			this.tbDO.ResumeLayout(false);
			this.tbDICode.ResumeLayout(false);
			this.tbEvent.ResumeLayout(false);
			this.tbAbout.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Builds nine editor rows. Each row's Tag holds the row index 0-8, and the handlers add
		/// page*9 to it to find the array position.
		/// </summary>
		private void InitCombinatior()
		{
			// rowTop begins at 30 so the first row sits under the header labels; lbItemIndex is 16
			// high in design units, so rows fall at 30, 56, 82 and so on.
			for(int rowTop=30,j=0;j<9;j++)
			{
				lbItem[j]=new Label();
				tbDICode.Controls.Add(lbItem[j]);
				lbItem[j].Text=j.ToString();
				lbItem[j].Size=lbItemIndex.Size;					
				lbItem[j].Left=lbItemIndex.Left;
				lbItem[j].Top=rowTop;
				
				lbCode[j]=new Label();
				tbDICode.Controls.Add(lbCode[j]);
				lbCode[j].Text="0xFFFF";
				lbCode[j].Size=lbInput0.Size;
				// In design units the code label starts a third of the way into the header: 374 +
				// 128/3 = 416.
				lbCode[j].Left=lbCombinatorCode.Left+lbCombinatorCode.Width/3;
				lbCode[j].Top=lbItem[j].Top;

				cboDI_0[j]=new ComboBox();
				tbDICode.Controls.Add(cboDI_0[j]);
				cboDI_0[j].Size=lbInput0.Size;					
				cboDI_0[j].Left=lbInput0.Left;
				cboDI_0[j].Top=lbItem[j].Top;
				// The Tag holds the row index as a string; the change handlers parse it back with
				// Int16.Parse.
				cboDI_0[j].Tag=j.ToString();
				// Item order matters: the selected index is the 4-bit state value written into the
				// code, 0 OFF, 1 ON, 2 Blinking.
				cboDI_0[j].Items.Add("[0] OFF");
				cboDI_0[j].Items.Add("[1] ON");
				cboDI_0[j].Items.Add("[2] Blinking");
				cboDI_0[j].SelectedIndexChanged+=new EventHandler(DI_0_CodeChanged);
				

				cboDI_1[j]=new ComboBox();
				tbDICode.Controls.Add(cboDI_1[j]);
				cboDI_1[j].Size=lbInput0.Size;					
				cboDI_1[j].Left=lbInput1.Left;
				cboDI_1[j].Top=lbItem[j].Top;
				cboDI_1[j].Tag=j.ToString();
				cboDI_1[j].Items.Add("[0] OFF");
				cboDI_1[j].Items.Add("[1] ON");
				cboDI_1[j].Items.Add("[2] Blinking");
				cboDI_1[j].SelectedIndexChanged+=new EventHandler(DI_1_CodeChanged);
				

				cboDI_2[j]=new ComboBox();
				tbDICode.Controls.Add(cboDI_2[j]);
				cboDI_2[j].Size=lbInput0.Size;					
				cboDI_2[j].Left=lbInput2.Left;
				cboDI_2[j].Top=lbItem[j].Top;
				cboDI_2[j].Tag=j.ToString();
				cboDI_2[j].Items.Add("[0] OFF");
				cboDI_2[j].Items.Add("[1] ON");
				cboDI_2[j].Items.Add("[2] Blinking");
				cboDI_2[j].SelectedIndexChanged+=new EventHandler(DI_2_CodeChanged);
				

				cboDI_3[j]=new ComboBox();
				tbDICode.Controls.Add(cboDI_3[j]);
				cboDI_3[j].Size=lbInput0.Size;					
				cboDI_3[j].Left=lbInput3.Left;
				cboDI_3[j].Top=lbItem[j].Top;
				cboDI_3[j].Tag=j.ToString();
				cboDI_3[j].Items.Add("[0] OFF");
				cboDI_3[j].Items.Add("[1] ON");
				cboDI_3[j].Items.Add("[2] Blinking");
				cboDI_3[j].SelectedIndexChanged+=new EventHandler(DI_3_CodeChanged);
				

				cboEn[j]=new ComboBox();
				tbDICode.Controls.Add(cboEn[j]);
				cboEn[j].Size=lbInput0.Size;					
				// The Enable box sits just right of the header: 374 + 128 = 502 in design units.
				cboEn[j].Left=lbCombinatorCode.Left+lbCombinatorCode.Width;
				cboEn[j].Top=lbItem[j].Top;
				cboEn[j].Tag=j.ToString();
				// Index 0 means Disable, which UpdateCombinatorialCode sends as 0xFFFF, and
				// LoadPageCode selects it for any stored 0xFFFF.
				cboEn[j].Items.Add("Disable");
				cboEn[j].Items.Add("Enable");
				cboEn[j].SelectedIndexChanged+=new EventHandler(UpdateCombinatorialCode);	
				
				// The next row starts 10 px below the bottom of the current row's label.
				rowTop=rowTop+lbItem[j].Height+10;
				
			}	
		}

		private void DI_0_CodeChanged(object sender, System.EventArgs e)
		{
            if (true == activated)
            {
                // This clears bits 0-3 and inserts the chosen state. For example, 0xFFFF with ON
                // selected becomes 0xFFF1.
                int mask = 0xFFF0;
                ComboBox cbx = (ComboBox)sender;
                // The array position is page*9 plus row, so row 3 on the second page (index 1) is
                // entry 12.
                short Page = (short)(lstPage.SelectedIndex);
                short Item = Int16.Parse(((ComboBox)sender).Tag.ToString());
                short pos = (short)(Page * 9 + Item);
                // & binds tighter than |, so the old code is masked first and the selected index
                // is OR'd into bits 0-3.
                CombinatorialCode[pos] = (ushort)((CombinatorialCode[pos] & mask | cbx.SelectedIndex));
                lbCode[Item].Text = "0x" + CombinatorialCode[pos].ToString("X4");
            }
		}

		private void DI_1_CodeChanged(object sender, System.EventArgs e)
		{
            if (true == activated)
            {
                // Mask 0xFF0F clears bits 4-7; for example 0x0001 with Blinking selected becomes
                // 0x0021.
                int mask = 0xFF0F;
                ComboBox cbx = (ComboBox)sender;
                short Page = (short)(lstPage.SelectedIndex);
                short Item = Int16.Parse(((ComboBox)sender).Tag.ToString());
                short pos = (short)(Page * 9 + Item);
                CombinatorialCode[pos] = (ushort)((CombinatorialCode[pos] & mask) | (cbx.SelectedIndex << 4));
                lbCode[Item].Text = "0x" + CombinatorialCode[pos].ToString("X4");
            }

		}

		private void DI_2_CodeChanged(object sender, System.EventArgs e)
		{
            if (true == activated)
            {
                // Mask 0xF0FF clears bits 8-11; for example 0x0021 with ON selected becomes
                // 0x0121.
                int mask = 0xF0FF;
                ComboBox cbx = (ComboBox)sender;
                short Page = (short)(lstPage.SelectedIndex);
                short Item = Int16.Parse(((ComboBox)sender).Tag.ToString());
                short pos = (short)(Page * 9 + Item);
                CombinatorialCode[pos] = (ushort)((CombinatorialCode[pos] & mask) | (cbx.SelectedIndex << 8));
                lbCode[Item].Text = "0x" + CombinatorialCode[pos].ToString("X4");
            }
		}

		private void DI_3_CodeChanged(object sender, System.EventArgs e)
		{
            if (true == activated)
            {
                // Mask 0x0FFF clears bits 12-15; for example 0x0121 with ON selected becomes
                // 0x1121.
                int mask = 0x0FFF;
                ComboBox cbx = (ComboBox)sender;
                short Page = (short)(lstPage.SelectedIndex);
                short Item = Int16.Parse(((ComboBox)sender).Tag.ToString());
                short pos = (short)(Page * 9 + Item);
                // With items 0 to 2 the result is at most 0x2FFF, so it fits in a positive short.
                CombinatorialCode[pos] = (short)((CombinatorialCode[pos] & mask) | (cbx.SelectedIndex << 12));
                lbCode[Item].Text = "0x" + CombinatorialCode[pos].ToString("X4");
            }
		}

		/// <summary>
		/// The module is written only when the Enable/Disable box changes. The four DI boxes change
		/// nothing but the local array and label.
		/// </summary>
		private void UpdateCombinatorialCode(object sender, System.EventArgs e)
		{
			// Sender, page and position are worked out before the activated check, so the Tag is
			// parsed even when the change is ignored.
			ComboBox cbx=(ComboBox)sender;
			short Page=(short)(lstPage.SelectedIndex);
			short Item=Int16.Parse(((ComboBox)sender).Tag.ToString());
			short pos=(short)(Page*9+Item);
			short rtn=-1;
			ushort value;
			CmdDebug cmdDebugInfo;

			if(true==activated)
			{
				value=0;
				// The debug label carries the entry number so each write can be told apart.
				cmdDebugInfo=new CmdDebug("SetCombinatorialCode_"+pos.ToString());
				// Disable sends 0xFFFF. Enable builds the code from the four boxes, so DI3=ON,
				// DI2=OFF, DI1=Blinking and DI0=ON gives 0x1021.
				if(cbx.SelectedIndex==0)
				{
					value=0xFFFF;
				}
				else
				{
					// The code is rebuilt from the four boxes on this row, not from the stored
					// array value.
					value=(ushort)((cboDI_3[Item].SelectedIndex<<12)|(cboDI_2[Item].SelectedIndex<<8)|(cboDI_1[Item].SelectedIndex<<4)|(cboDI_0[Item].SelectedIndex));				
				}
				// If the write fails, nothing else happens: the array and code label keep the old
				// value while the Enable box keeps the new choice.
				rtn=tSLProtocol.SetStackLight_CombinatorialCode(gIO,ref cmdDebugInfo,pos,value);
				// After a successful write the code is read back, and the page is redrawn from the
				// value the module returned.
				if(rtn==0)
				{
					cmdDebugInfo=new CmdDebug("GetCombinatorialCode_"+pos.ToString());
					rtn=tSLProtocol.GetStackLight_CombinatorialCode(gIO,ref cmdDebugInfo,pos,ref value);
					if(rtn==0)
					{
						CombinatorialCode[pos]=value;		
						// Redrawing the whole page also ends with activated set to true.
						LoadPageCode(Page);
					}
				}
			}
		}

		private void ConfigID(CIO io, bool ifOffline)
		{
			// The four support flags decide what the configuration control offers.
			ioConfig=new ConfigCtrl(io, ifOffline, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);			
			tbConfiguration.Controls.Add(ioConfig);
			
			// Both flags start false, so no handler acts until the first page is loaded or the
			// form is first activated.
			activated=false;
			frmActivated=false;
				
			// Outside debug mode the Event Log tab is removed. Its index is found by name because
			// earlier tabs may differ.
			if(gIO.ifDebug==0)
			{
				int eventTabIndex=0;
				// The loop stops at the page named tbEvent; the count of pages before it is that
				// page's index.
				foreach(TabPage tp in tabDIO.TabPages)
				{
					if(tp.Name=="tbEvent")
						break;
					else
						eventTabIndex++;								
				}
				tabDIO.TabPages.RemoveAt(eventTabIndex);
			}
			// A module that configures itself while online cannot be reconfigured from this form.
			if((gIO.module.autoConfig==true)&&(!gIO.isOffline))
			{
				btnSetting.Enabled=false;
			}
		}

		/// <summary>
		/// The source is passed as the message box text and msg as its caption.
		/// </summary>
		private void OnExceptionMessage(string exceptionSource, string msg)
		{
			if(true==activated)
			{		
				MessageBox.Show (exceptionSource, msg);
			}
		}

		/// <summary>
		/// Events that arrive while activated is false, such as during LoadPageCode or after
		/// Closing, are dropped.
		/// </summary>
		private void OnConfigEvent(int grade,string title, string message)
		{
			if(true==activated)
			{
				// Grades 0 and 4 only update the status bar, and grade 0 is logged only when "Log
				// All Commands" is checked. Grade 2 closes the form.
				switch (grade)
				{
					case 0:
					case 4:
						if(true==ckLogOption.Checked)
						{
							if(0==grade)
								lstEvent.Items.Add(title+"==>"+message); 								
						}
						statusBar.Text=title+"==>"+message; 
						break;
					case 1:
						MessageBox.Show(message,title);
						lstEvent.Items.Add(title+"==>"+message);
						break;
					case 2://Communication failed
						if(true==ckLogOption.Checked)
							lstEvent.Items.Add(title+"==>"+message); 						
						// runFlag is cleared before Close, so the monitor loop stops at its next
						// check.
						MessageBox.Show(Var.communicationConfigInfo,message);
						runFlag=false;
						this.Close();
						break;
					case 3:
						lstEvent.Items.Add(title+"==>"+message); 
						MessageBox.Show (Var.communicationConfigError, message);
						break;
					case 5:
						MessageBox.Show (Var.possibleInitConfigInfo, title);						
						lstEvent.Items.Add(title+"==>"+message); 						
						break;
					case 6://ZT series
						MessageBox.Show (Var.ZTConfigInfo, title);						
						lstEvent.Items.Add(title+"==>"+message); 						
						break;
					default:
						break;	
				}
				// Lets the status bar and event list repaint while the monitor loop or a protocol
				// call is still running on the UI thread.
				Application.DoEvents();
			}		
		}

		private void LoadVer()
		{
			// Lists this assembly first, then the IO module, utility and configuration control
			// assemblies.
			lstAbout.Items.Add(assemName+".dll Version :"+assemVer);
			lstAbout.Items.Add(IOModule.assemName+".dll Version :"+IOModule.assemVer);	
			lstAbout.Items.Add(Utility.assemName+".dll Version :"+Utility.assemVer);
			lstAbout.Items.Add(ioConfig.assemName+".dll Version :"+ioConfig.assemVer);
		}

		/// <summary>
		/// Also used as the log key when btnSaveEvent_Click writes the event list.
		/// </summary>
		public string ID
		{
			get{return gIO.module.ID;}
		}
		
		public short DOCh
		{
			get{return gIO.module.doCh;}
		}

		public short DICh
		{
			get{return gIO.module.diCh;}
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			lstEvent.Items.Clear();			
		}

		private void btnSaveEvent_Click(object sender, System.EventArgs e)
		{
			int iCount=0;
			try
			{
				// Lines are written one at a time in list order; an exception stops the loop,
				// later lines are not written and the error is raised through EventCenter.
				for(iCount=0; iCount<lstEvent.Items.Count; iCount++)
				{
					Document.TLog(ID,lstEvent.Items[iCount].ToString());
				}
				statusBar.Text="Save Event Log OK";						
			}
			catch(Exception ex)
			{
				EventCenter.Raise(ex.Message,"Exception at SaveEventMessage");
			}	
		}

		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			short ret=0;
			ret=ioConfig.UpdateModuleConfig((byte)64);
			// A nonzero result from the configuration update closes the form and stops the
			// monitor.
			if(ret!=0)						
			{
				runFlag=false;
				this.Close();
			}
		}

		/// <summary>
		/// Converted by Utility.ToFirmware and shown as four hex digits in the window title.
		/// </summary>
		public int Firmware
		{
			get
			{
				return Utility.ToFirmware(gIO.module.Firmware);
			}
		}
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			runFlag=false;
			this.Close();
		}

		/// <summary>
		/// Setting SelectedIndex fires lstPage_SelectedIndexChanged, which numbers the rows and
		/// draws page 0; LoadPageCode then leaves activated true.
		/// </summary>
		private void frmTSL_Load(object sender, System.EventArgs e)
		{
			//Initial Setting
			lstPage.SelectedIndex=0;
			
			// A remote module shows firmware with an offline tag, a local offline module shows
			// only the tag, and an online module shows its firmware.
			if(true==gIO.isRemote)
				this.Text=gIO.module.Aliases+" Firmware["+string.Format("{0:X4}", Firmware)+"] [Offline Configuration]";
			else
			{
				if(true==gIO.isOffline&&false==gIO.isRemote)
					this.Text=gIO.module.Aliases+" [Offline Configuration]";
				else
					this.Text=gIO.module.Aliases+" Firmware["+string.Format("{0:X4}", Firmware)+"]";
			}
		}

		private void lstPage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int page=lstPage.SelectedIndex;
			for(int i=0;i<9;i++)
			{
				// Labels show the absolute entry number, so the row at index 4 on the third page
				// reads 22.
				lbItem[i].Text=(i+page*9).ToString();
			}	
			LoadPageCode(page);
		}

		private void LoadCombinatorialCode()
		{
			short rtn=-1;
			ushort value=0;
			
			// Runs in the constructor, so all 81 reads finish before the form is shown; value
			// carries over between reads but is stored only when a read succeeds.
			for(int i=0;i<9*9;i++)
			{
				CmdDebug cmdDebugInfo=new CmdDebug("GetCombinatorialCode_"+i.ToString());
				rtn=tSLProtocol.GetStackLight_CombinatorialCode(gIO,ref cmdDebugInfo,(short)i,ref value);
				if(rtn==0)
				{
					// An entry whose read fails keeps its previous value, which is 0 on first
					// load.
					CombinatorialCode[i]=value&0xFFFF;									
				}
			}
		}

		/// <summary>
		/// Fills the nine rows for one page from CombinatorialCode; it sends nothing to the module.
		/// </summary>
		private void LoadPageCode(int page)
		{
			int value=0;
			int code=0;
			// The selection handlers are muted while the boxes are filled. Otherwise each
			// SelectedIndex assignment would rewrite the array or send a code to the module.
			activated=false;

			for(int j=0;j<9;j++)
			{
				lbCode[j].Text="0x"+CombinatorialCode[page*9+j].ToString("X4");	
				// Only exactly 0xFFFF counts as disabled; any other value selects Enable.
				if(CombinatorialCode[page*9+j]==0xFFFF)
					cboEn[j].SelectedIndex=0;
				else
					cboEn[j].SelectedIndex=1;
				
				value=CombinatorialCode[page*9+j];
				// Every box is enabled again first, so a box disabled for an out-of-range field on
				// an earlier page can be used on this one.
				cboDI_0[j].Enabled=true;
				cboDI_1[j].Enabled=true;
				cboDI_2[j].Enabled=true;
				cboDI_3[j].Enabled=true;
				// Worked example: 0x1021 gives DI0 1 (ON), DI1 2 (Blinking), DI2 0 (OFF) and DI3 1
				// (ON).
				code=(value&0x0F);
				// A field of 0xF, as in a disabled entry, shows OFF. Values 3 to 0xE have no
				// matching item, so the box shows OFF and is disabled.
				if(code==0x0F)
					cboDI_0[j].SelectedIndex=0;
				else
				{
					if(code<3)
						cboDI_0[j].SelectedIndex=code;
					else
					{
						cboDI_0[j].SelectedIndex=0;
						cboDI_0[j].Enabled=false;
					}
				}

				code=((value&0xF0)>>4);
				if(code==0x0F)
					cboDI_1[j].SelectedIndex=0;
				else
				{
					if(code<3)
						cboDI_1[j].SelectedIndex=code;
					else
					{
						cboDI_1[j].SelectedIndex=0;
						cboDI_1[j].Enabled=false;
					}
				}


				code=((value&0xF00)>>8);
				if(code==0x0F)
					cboDI_2[j].SelectedIndex=0;
				else
				{
					if(code<3)
						cboDI_2[j].SelectedIndex=code;
					else
					{
						cboDI_2[j].SelectedIndex=0;
						cboDI_2[j].Enabled=false;
					}
				}

				code=((value&0xF000)>>12);
				if(code==0x0F)
					cboDI_3[j].SelectedIndex=0;
				else
				{
					if(code<3)
						cboDI_3[j].SelectedIndex=code;
					else
					{
						cboDI_3[j].SelectedIndex=0;
						cboDI_3[j].Enabled=false;
					}
				}
			}
			// This turns the handlers on even if they were off before the first activation.
			activated=true;
		}

		/// <summary>
		/// The monitor starts only on the first activation. RunMonitor blocks here until runFlag is
		/// cleared, and it keeps the form responsive through DoEvents.
		/// </summary>
		private void frmTSL_Activated(object sender, System.EventArgs e)
		{
			if(false==frmActivated)
			{			
				frmActivated=true;
				activated=true;
				runFlag=true;
				// If RunMonitor throws, monitoring ends and is not restarted, since frmActivated
				// stays true; the form stays open without live updates.
				try
				{
					RunMonitor();
					runFlag=false;
					System.Threading.Thread.Sleep(200);
				}
				catch (Exception ex)
				{
					ex.ToString();
						runFlag=false;
				}
			}
		}

		private void RunMonitor()
		{
			// The order of this array matches the channel index idx used in the read loop.
			Label[] lbStack=new Label[6]{lbDI0,lbDI1,lbDI2,lbDI3,lbCombStatus,lbCombTime};
			// Indexed by the returned code, in the same 0-2 order as the editor's DI items.
			String[] stateNames=new String[3]{"OFF","ON","Blinking"};

			short rtn=-1;
			float value=0;
			short code=0;
			short idx=0;
			
			// This loop runs on the UI thread. It stops when Exit, Close, a failed setting or a
			// grade-2 config event clears runFlag.
			while(runFlag)
			{
				// Channels 0-3 return a light state from 0 to 2, channel 4 returns the combined
				// status code and channel 5 returns its time in seconds.
				for(idx=0;idx<6;idx++)
				{
					CmdDebug cmdDebugInfo=new CmdDebug("StackLight_"+idx.ToString());
					rtn=AIProtocol.ReadAI(gIO,ref cmdDebugInfo,idx,(short)0x02,(short)0,ref value,ref code);
					if(rtn==0)
					{
						switch(idx)
						{
							case 0:
							case 1:
							case 2:
							case 3:
							{
								lbStack[idx].Text=stateNames[code];
								break;
							}
							case 4:
							{
								// The short is shown as its unsigned 16-bit pattern, so -1
								// displays as 0xFFFF.
								lbStack[idx].Text="0x"+((ushort)(code&0xFFFF)).ToString("X4");
								break;
							}
							case 5:
							{
								lbStack[idx].Text=code.ToString();
								break;
							}
							default:
								break;
						}						
					}
					// The DO read sits inside the channel loop, so it is repeated after each of
					// the six channel reads.
					CmdDebug readDODebug=new CmdDebug("ReadDO");
					UInt32 doValue=0;
					byte[] data=new byte[1];
					rtn=DIOProtocol.ReadDO(gIO,ref readDODebug,ref doValue,data);
					if(rtn==0)
					{
						// This mutes ckDO_CheckStateChanged so that mirroring the module's output
						// does not write it back.
						activated=false;
						// Any nonzero output value checks the box.
						if(doValue==0)
							ckDO.Checked=false;
						else
							ckDO.Checked=true;
						activated=true;
					}
					// runFlag is only tested before each pass, so a pass that has begun still
					// reads the rest of its six channels after Close.
					Application.DoEvents();
				}
			}
		}

		/// <summary>
		/// Clearing runFlag ends the monitor loop still running inside the Activated handler. The
		/// handlers are removed with new delegates, which works because delegate equality compares
		/// target and method.
		/// </summary>
		private void frmTSL_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Lowering activated here also stops EventCenter messages and control handlers from
			// acting while the form closes.
			runFlag=false;
			activated=false;
			frmActivated=false;
			System.Threading.Thread.Sleep(200);
			EventCenter.doConfigEvent-=new EventCenter.ConfigEventHandler(OnConfigEvent);
			EventCenter.ExceptionEvent-=new EventCenter.ExceptionHandler(OnExceptionMessage);
		}

		/// <summary>
		/// Writes output bit 0 as 1 or 0 to match the checkbox; RunMonitor lowers activated while
		/// it mirrors the module, so those updates are not written back.
		/// </summary>
		private void ckDO_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(true==activated)
			{
				CmdDebug cmdDebugInfo=new CmdDebug("WriteDOBit");
				if(ckDO.Checked==true)
					DIOProtocol.WriteDOBit(gIO,ref cmdDebugInfo,0,1);
				else
					DIOProtocol.WriteDOBit(gIO,ref cmdDebugInfo,0,0);
			}
		}

		/// <summary>
		/// Deactivation takes no action; the monitor keeps polling while another window has focus.
		/// </summary>
		private void frmTSL_Deactivate(object sender, System.EventArgs e)
		{
		
		}
	}
}

/*
 * Provides a Windows Forms panel that reads and writes a module's watchdog timer through
 * DIOProtocol calls on a shared CIO object. On creation it picks a range label by module ID, loads
 * the current timeout and enable flag into the text box and check box, and may disable the Set
 * button. Setting and resetting both reset the watchdog before writing the timeout; WDT03 modules
 * use a raw count, others tenths of a second. The public UpdateWDT optionally sends Host OK, then
 * reads the timeout status, raises a warning event and stores the flag on the CIO object.
 */
namespace LANNOTRA
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public class WDTCtrl : UserControl
    {
        private Label lbWDT;
        private Label lbWDTSec;
        private IContainer components = null;
        private CheckBox ckWDTEnable;
        private CheckBox ckHostOK;
        private TextBox txtWDTTime;
        private Button btnSetWDT;
        private Button btnResetWDT;
        private short wdtTimeout = 0xff;
        /// <summary>
        /// Enable flag last written by SetWDT. It starts at 0, so UpdateWDT re-reads the
        /// configuration on a timeout only after SetWDT has written 1 in this control.
        /// </summary>
        private short wdtEnable = 0;
        private CIO gIO;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;
        private bool OffLineFlag = false;
        private AutoConfigStruct offlineConfig = new AutoConfigStruct();

        public WDTCtrl(CIO io, bool ifOffline)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyName name = assembly.GetName();
            this.assemName = name.Name;
            this.assemVer = name.Version.ToString();
            this.InitializeComponent();
            this.gIO = io;
            this.OffLineFlag = ifOffline;
            string iD = this.gIO.module.ID;
            // Module IDs in this list get the 0.1 to 409.5 second label. WDT03 gets a 30 ms unit
            // label, and any other ID keeps the designer's default range text.
            if (((((iD == "8KE4") || (iD == "8KE8")) || (((iD == "8430") || (iD == "8830")) || (iD == "8431"))) || (((iD == "8831") || (iD == "iP-8441")) || ((iD == "iP-8841") || (iD == "8410")))) || ((((iD == "8810") || (iD == "8411")) || (iD == "8811")) || ((iD == "iP-8411") || (iD == "iP-8811"))))
            {
                this.lbWDTSec.Text = "(0.1 sec ~ 409.5 sec)";
            }
            else if (iD == "WDT03")
            {
                this.lbWDTSec.Text = "*30ms";
            }
            this.GetWDTConfig();
            // The Set button is disabled only when the module's ru87K and autoConfig flags are
            // both true and the CIO object is not offline.
            if (this.gIO.module.ru87K && this.gIO.module.autoConfig && !this.gIO.isOffline)
            {
                this.btnSetWDT.Enabled = false;
            }
        }

        private void btnResetWDT_Click(object sender, EventArgs e)
        {
            CmdDebug debug = new CmdDebug("ResetWDT");
            DIOProtocol.ResetWDT(this.gIO, ref debug);
            // Both boxes are checked before SetWDT runs, so SetWDT resets the watchdog a second
            // time and writes the timeout with enable 1.
            this.ckHostOK.Checked = true;
            this.ckWDTEnable.Checked = true;
            this.SetWDT();
        }

        private void btnSetWDT_Click(object sender, EventArgs e)
        {
            this.SetWDT();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void SetWDT()
        {
            CmdDebug debug = new CmdDebug("ResetWDT");
            DIOProtocol.ResetWDT(this.gIO, ref debug);
            if (this.gIO.module.ID == "WDT03")
            {
                // WDT03 takes the raw count as typed, in 30 ms units per its label. Text that is
                // not a whole number from 0 to 65535 is refused, and no setting is written.
                ushort count;
                if (!ushort.TryParse(this.txtWDTTime.Text, out count))
                {
                    MessageBox.Show("WDT Timeout must be a whole number from 0 to 65535.", "Set WDT");
                    return;
                }
                this.wdtTimeout = (short) count;
            }
            else
            {
                // The entered seconds are scaled to tenths for the module, so 2.5 becomes 25. The
                // raw value is capped at 32767.
                this.wdtTimeout = (short) Math.Min(Utility.Str2Float(this.txtWDTTime.Text) * 10f, 32767f);
            }
            // The check box state becomes the enable flag sent to the module: 1 when checked, 0
            // when not.
            if (this.ckWDTEnable.Checked)
            {
                this.wdtEnable = 1;
            }
            else
            {
                this.wdtEnable = 0;
            }
            CmdDebug setDebug = new CmdDebug("SetWDTTimeoutStatus");
            DIOProtocol.SetWDTTimer(this.gIO, ref setDebug, this.wdtTimeout, this.wdtEnable);
        }

        private void GetWDTConfig()
        {
            short status = 0;
            bool[] enableByCode = new bool[2];
            enableByCode[1] = true;
            short wdtTimeOut = 0;
            short wdtEn = 0;
            CmdDebug debug = new CmdDebug("GetWDTConfig");
            status = DIOProtocol.GetWDTTimer(this.gIO, ref debug, ref wdtTimeOut, ref wdtEn);
            // The text box and check box change only on a zero status. On any other status they
            // keep the designer's "0" and unchecked defaults or the values last shown.
            if (status == 0)
            {
                if (this.gIO.module.ID == "WDT03")
                {
                    // The raw short is shown unsigned, matching how SetWDT stores WDT03 counts, so
                    // a stored -1 appears as 65535.
                    this.txtWDTTime.Text = ((ushort) wdtTimeOut).ToString();
                }
                else
                {
                    // Tenths are turned back into seconds, so a raw 25 is shown as 2.5.
                    this.txtWDTTime.Text = Utility.Float2Str(wdtTimeOut / 10f, 1, 2);
                }
                // A flag of 0 clears the check box and 1 checks it.
                this.ckWDTEnable.Checked = enableByCode[wdtEn];
            }
        }

        private void HostOK()
        {
            CmdDebug debug = new CmdDebug("HostOK");
            // Host OK is sent only when useProtocol is 0; otherwise HostOK does nothing.
            if (this.gIO.useProtocol == 0)
            {
                DIOProtocol.HostOK(this.gIO, ref debug);
            }
        }

        private void InitializeComponent()
        {
            this.lbWDTSec = new Label();
            this.btnResetWDT = new Button();
            this.ckHostOK = new CheckBox();
            this.ckWDTEnable = new CheckBox();
            this.txtWDTTime = new TextBox();
            this.lbWDT = new Label();
            this.btnSetWDT = new Button();
            this.SuspendLayout();
            this.lbWDTSec.Location = new Point(0x12e, 0x3b);
            this.lbWDTSec.Name = "lbWDTSec";
            this.lbWDTSec.Size = new Size(0x98, 0x14);
            this.lbWDTSec.Text = "(0.1 ~ 25.5 sec)";
            this.btnResetWDT.Location = new Point(0x60, 0xa8);
            this.btnResetWDT.Name = "btnResetWDT";
            this.btnResetWDT.Size = new Size(0x61, 0x17);
            this.btnResetWDT.TabIndex = 0x91;
            this.btnResetWDT.Text = "Reset WDT";
            this.btnResetWDT.Click += new EventHandler(this.btnResetWDT_Click);
            this.ckHostOK.Location = new Point(0x60, 130);
            this.ckHostOK.Name = "ckHostOK";
            this.ckHostOK.Size = new Size(0x77, 0x12);
            this.ckHostOK.TabIndex = 0x90;
            this.ckHostOK.Text = "Send Host OK";
            this.ckWDTEnable.Location = new Point(0x60, 0x5e);
            this.ckWDTEnable.Name = "ckWDTEnable";
            this.ckWDTEnable.Size = new Size(0x6f, 0x10);
            this.ckWDTEnable.TabIndex = 0x8f;
            this.ckWDTEnable.Text = "Enable WDT";
            this.txtWDTTime.Location = new Point(0xd3, 0x3b);
            this.txtWDTTime.Name = "txtWDTTime";
            this.txtWDTTime.Size = new Size(0x4a, 0x17);
            this.txtWDTTime.TabIndex = 0x8e;
            this.txtWDTTime.Text = "0";
            this.lbWDT.Location = new Point(100, 0x3b);
            this.lbWDT.Name = "lbWDT";
            this.lbWDT.Size = new Size(0x67, 0x14);
            this.lbWDT.Text = "WDT Timeout";
            this.btnSetWDT.Location = new Point(0xd3, 0x5e);
            this.btnSetWDT.Name = "btnSetWDT";
            this.btnSetWDT.Size = new Size(0x4a, 20);
            this.btnSetWDT.TabIndex = 0x8d;
            this.btnSetWDT.Text = "Set WDT";
            this.btnSetWDT.Click += new EventHandler(this.btnSetWDT_Click);
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.lbWDTSec);
            this.Controls.Add(this.btnResetWDT);
            this.Controls.Add(this.ckHostOK);
            this.Controls.Add(this.ckWDTEnable);
            this.Controls.Add(this.txtWDTTime);
            this.Controls.Add(this.lbWDT);
            this.Controls.Add(this.btnSetWDT);
            this.Name = "WDTCtrl";
            this.Size = new Size(0x1d3, 0x11b);
            this.ResumeLayout(false);
        }

        public bool UpdateWDT()
        {
            if (this.ckHostOK.Checked)
            {
                this.HostOK();
            }
            bool timeout = false;
            CmdDebug debug = new CmdDebug("GetWDTStatus");
            DIOProtocol.GetWDTStatus(this.gIO, ref debug, ref timeout);
            if (timeout)
            {
                // Clearing wdtEnable after re-reading the configuration means the re-read happens
                // once per enabling. The warning event is still raised on every call that sees a
                // timeout.
                if (this.wdtEnable == 1)
                {
                    this.GetWDTConfig();
                    this.wdtEnable = 0;
                }
                EventCenter.ConfigEvent(4, "Warning,Host WDT Timeout!", "Module Enter Safe Value,Clear WDT Status Before Output");
            }
            this.gIO.wdtTimeout = timeout;
            return timeout;
        }
    }
}

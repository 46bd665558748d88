// Stand-in for the host's Configuration tab (CommuIO.dll): a UserControl that reads the module's
// configuration ($AA2) and writes it back (%AANNTTCCFF).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommuIO
{
    public class ConfigCtrl : UserControl
    {
        public string assemName = typeof(ConfigCtrl).Assembly.GetName().Name;
        public string assemVer = typeof(ConfigCtrl).Assembly.GetName().Version.ToString();
        private CIO gIO;
        private bool offline;
        private byte useTT = 0;
        private byte useFF = 0;
        public TextBox txtAddress = new TextBox();
        public ComboBox cboBaudrate = new ComboBox();
        public CheckBox ckChecksum = new CheckBox();
        private Label lbType = new Label();

        public ConfigCtrl(CIO io, bool ifOffline, bool supportParity, bool supportDelay, bool supportModbusEngineer, bool supportModuleTypeCode)
        {
            gIO = io;
            offline = ifOffline;
            AddRow("Address (hex)", txtAddress, 10);
            cboBaudrate.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int i = 3; i < Var.BaudRateSelection.Length; i++) cboBaudrate.Items.Add(Var.BaudRateSelection[i].ToString());
            AddRow("Baud Rate", cboBaudrate, 40);
            ckChecksum.Text = "Checksum";
            AddRow(string.Empty, ckChecksum, 70);
            AddRow("Type Code", lbType, 100);
            Size = new Size(300, 130);
            txtAddress.Text = gIO.netAddress.ToString("X2");
            cboBaudrate.SelectedIndex = Math.Max(0, Math.Min(7, gIO.useBaudrate - 3));
            ckChecksum.Checked = gIO.useChecksum != 0;
            if (!offline) ReadConfig();
        }

        private void AddRow(string label, Control ctrl, int y)
        {
            Label lb = new Label();
            lb.Text = label;
            lb.Location = new Point(10, y);
            lb.Size = new Size(100, 20);
            ctrl.Location = new Point(120, y);
            ctrl.Size = new Size(150, 20);
            Controls.Add(lb);
            Controls.Add(ctrl);
        }

        /// <summary>Reads $AA2: type code, baud code and format (bit 6 checksum). 0 = OK.</summary>
        private short ReadConfig()
        {
            CmdDebug dbg = new CmdDebug("GetConfig");
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(gIO, ref dbg, IOAPI.DCONCmd(gIO, '$', "2"), ref reply);
            if (ret != 0 || reply.Length < 9) return ret != 0 ? ret : IOAPI.ERR_INVALID_REPLY;
            useTT = Convert.ToByte(reply.Substring(3, 2), 16);
            useFF = Convert.ToByte(reply.Substring(7, 2), 16);
            lbType.Text = useTT.ToString("X2");
            cboBaudrate.SelectedIndex = Math.Max(0, Math.Min(7, Convert.ToInt32(reply.Substring(5, 2), 16) - 3));
            ckChecksum.Checked = (useFF & 0x40) != 0;
            return 0;
        }

        public short GetConfig(ref byte typeCode, ref byte format)
        {
            typeCode = useTT;
            format = useFF;
            return 0;
        }

        /// <summary>
        /// Writes the address, baud rate and checksum of the tab with that type code
        /// (%AANNTTCCFF); 0 when the module accepts, and io then follows the new settings. A refusal
        /// is reported to the host: grade 5 for a change that needs INIT mode, else grade 3.
        /// </summary>
        public short UpdateModuleConfig(byte typeCode)
        {
            short address = Convert.ToInt16(txtAddress.Text, 16);
            int baud = cboBaudrate.SelectedIndex + 3;
            byte format = (byte)((useFF & ~0x40) | (ckChecksum.Checked ? 0x40 : 0));
            if (!offline)
            {
                CmdDebug dbg = new CmdDebug("SetConfig");
                string reply = string.Empty;
                string body = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", address, typeCode, baud, format);
                short ret = IOAPI.SendDCON(gIO, ref dbg, IOAPI.DCONCmd(gIO, '%', body), ref reply);
                if (ret != 0)
                {
                    // Outside INIT mode a module refuses a new baud rate or checksum: INIT mode may be needed.
                    bool initOnly = baud != gIO.useBaudrate || ckChecksum.Checked != (gIO.useChecksum != 0);
                    EventCenter.ConfigEvent(initOnly ? 5 : 3, dbg);
                    return ret;
                }
            }
            gIO.netAddress = address;
            gIO.useBaudrate = baud;
            gIO.useChecksum = (short)(ckChecksum.Checked ? 1 : 0);
            useTT = typeCode;
            useFF = format;
            lbType.Text = useTT.ToString("X2");
            return 0;
        }
    }
}

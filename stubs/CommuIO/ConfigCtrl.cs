// Stand-in for the host's Configuration tab (CommuIO.dll): a UserControl that reads the module's
// configuration and writes it back.
using System;
using System.Windows.Forms;

namespace CommuIO
{
    public class ConfigCtrl : UserControl
    {
        public string assemName = typeof(ConfigCtrl).Assembly.GetName().Name;
        public string assemVer = typeof(ConfigCtrl).Assembly.GetName().Version.ToString();
        private CIO gIO;

        public ConfigCtrl(CIO io, bool ifOffline, bool supportParity, bool supportDelay, bool supportModbusEngineer, bool supportModuleTypeCode)
        {
            gIO = io;
        }

        public short GetConfig(ref byte typeCode, ref byte format)
        {
            throw new NotImplementedException("ConfigCtrl.GetConfig");
        }

        public short UpdateModuleConfig(byte typeCode)
        {
            throw new NotImplementedException("ConfigCtrl.UpdateModuleConfig");
        }
    }

    /// <summary>The comment block of a remote or slot module's configuration file.</summary>
    public class iniComment : UserControl
    {
        private CIO gIO;

        public iniComment(CIO io)
        {
            gIO = io;
        }

        public void ToRemote()
        {
            throw new NotImplementedException("005 AI_Thermometer: iniComment.ToRemote");
        }
    }
}

// Stand-in for the host's utility library (Utility.dll): platform values, number formats,
// searching the ports, loading a module's plug-in, and the host's files and tables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace AdvIO.Utility
{
    /// <summary>Which port and formats a search covers.</summary>
    public class SearchComportOption
    {
        public short portNumber = 1;
        public bool useN81 = true;
        public bool useN82 = false;
        public bool useEven = false;
        public bool useOdd = false;
    }

    public static partial class Utility
    {
        /// <summary>1: Windows CE, the parts' own platform (backplane port 0, slots from 0).</summary>
        public static int OSPlatform = 1;
        public static bool Debug = false;
        public static bool LogProtocol = false;
        public static SearchComportOption sOption = new SearchComportOption();
        public static string assemName = typeof(Utility).Assembly.GetName().Name;
        public static string assemVer = typeof(Utility).Assembly.GetName().Version.ToString();

        public static Version GetVersion()
        {
            return typeof(Utility).Assembly.GetName().Version;
        }

        /// <summary>The number typed by a user, with '.' or ',' as the decimal mark; 0 when none.</summary>
        public static float Str2Float(string text)
        {
            float value;
            if (float.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return value;
            return 0f;
        }

        /// <summary>The value with at least minDecimals and at most maxDecimals decimals.</summary>
        public static string Float2Str(float value, int minDecimals, int maxDecimals)
        {
            string format = "0." + new string('0', minDecimals) + new string('#', Math.Max(0, maxDecimals - minDecimals));
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>The firmware text of a module ($AAF, 4 hex digits) as a number.</summary>
        public static int ToFirmware(string firmware)
        {
            int value;
            if (int.TryParse(firmware, NumberStyles.HexNumber, null, out value)) return value;
            return 0;
        }






        /// <summary>Loads a module's plug-in DLL and opens it for io: its IPlugin's Execute.</summary>
        public static void LoadIO(string dllPath, CIO io, bool ifOffline)
        {
            try
            {
                Assembly plugin = Assembly.LoadFrom(dllPath);
                foreach (Type t in plugin.GetTypes())
                {
                    if (typeof(IPlugin).IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        ((IPlugin)Activator.CreateInstance(t)).Execute(io, ifOffline);
                        return;
                    }
                }
                EventCenter.Raise(io.module.ID + " Load IO Failed", dllPath + " has no plug-in");
            }
            catch (Exception ex)
            {
                EventCenter.Raise(io.module.ID + " Load IO Failed", ex.Message);
            }
        }
    }

    /// <summary>The host's settings and files.</summary>
    public static partial class Document
    {
        public static string logPath = FileUtil.GetAppPath() + "log_report\\";
        /// <summary>The folders last chosen in 002 (Path) and 011 (Remote), which they keep under HKCU\SOFTWARE\Apps\Dcon_Utility.</summary>
        public static string autoConfigPath = Saved("Path");
        public static string remoteConfigPath = Saved("Remote");

        private static string Saved(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Apps\Dcon_Utility"))
                return key?.GetValue(name) as string ?? string.Empty;
        }

        /// <summary>Fills io.module with what the host knows of that module ID; false when unknown.</summary>
        public static bool LoadModuleINI(string id, ref CIO io)
        {
            SimModule m = SimBus.FindByID(id);
            if (m == null) return false;
            io.module.ID = m.ID;
            io.module.Aliases = m.ID;
            io.module.Firmware = m.Firmware.ToString("X4");
            io.module.aiCh = m.AICh;
            io.module.aoCh = m.AOCh;
            io.module.diCh = m.DICh;
            io.module.doCh = m.DOCh;
            io.module.moduleDLL = m.Dll;
            io.module.ru87K = m.ID.StartsWith("87") && m.Port != SimBus.BackPlanePort;
            return true;
        }

        /// <summary>Appends a line to the log of that name under the host's log_report folder.</summary>
        public static void TLog(string name, string line)
        {
            string dir = FileUtil.GetAppPath() + "log_report\\";
            FileUtil.MKDir(dir);
            File.AppendAllText(dir + name + ".log", line + Environment.NewLine);
        }




    }

    public static class FileUtil
    {
        /// <summary>The host program's folder, with a trailing backslash.</summary>
        public static string GetAppPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + "\\";
        }

        public static void MKDir(string path)
        {
            Directory.CreateDirectory(path);
        }
    }

    /// <summary>A CSV file of the host: written whole, or read back line by line.</summary>
    public partial class Log
    {
        private string path;

        public Log(string dir, string file)
        {
            path = Path.Combine(dir, file);
        }

        /// <summary>Starts the file anew with its header line.</summary>
        public void OpenOverwrite(string header)
        {
            File.WriteAllText(path, header.Length > 0 ? header + Environment.NewLine : string.Empty);
        }

        /// <summary>Adds the lines after the header.</summary>
        public void Overwrite(List<string> lines)
        {
            File.AppendAllLines(path, lines);
        }
    }

    /// <summary>The host's text tables.</summary>
    public static class Var
    {
        public static string communicationConfigInfo = "Communication configuration changed.";
        public static string communicationConfigError = "Communication configuration failed.";
        public static string possibleInitConfigInfo = "The module may need INIT mode to change this setting.";
        public static string ZTConfigInfo = "The ZigBee module keeps its own settings.";
        public static string[] ErrorCodeStr = { "OK", "Port Error", "Invalid Reply", "Checksum Error", "Send Error", "Receive Error", "Parameter Error", "Open Error", "Close Error", "Format Error", "Baud Rate Error", "Address Error", "Length Error", "Modbus Exception", "Buffer Error", "Timeout" };
        public static string[] parityS = { "N81", "N82", "E81", "O81" };
        public static string[] parityString = { "None,8,1", "None,8,2", "Even,8,1", "Odd,8,1" };
        public static int[] BaudRateSelection = { 0, 0, 0, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        public static string[] checksumStr = { "Disable", "Enable" };
        public static string[] protocolStr = { "DCON", "Modbus RTU", "Modbus ASCII" };
    }

    /// <summary>Configuration files of modules: applied to a slot, or loaded into a CIO.</summary>
    public static partial class OffLineIO
    {
        public static List<string>[] AutoConfigCmd = { new List<string>() };
        public static List<string> INIComment = new List<string>();
        public static string oldFile = string.Empty;
        public static string oldPath = string.Empty;
    }
}

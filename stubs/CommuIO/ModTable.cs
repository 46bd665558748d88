// Stand-in for the host's utility library (Utility.dll), part of the host tables: the table of modules with Modbus registers (part 010).
using System;
using System.Collections.Generic;
using System.IO;

namespace AdvIO.Utility
{
    public static class ModTable
    {
        /// <summary>The IDs of the modules that have a command table (<ID>_<firmware>.csv) in Document.logPath.</summary>
        public static List<string> ModbusRegisterSupportModuleList = new List<string>();

        /// <summary>Reads the list anew from the CSV files in Document.logPath.</summary>
        public static void UpdateModbusRegisterSupportModuleList()
        {
            List<string> list = new List<string>();
            if (Directory.Exists(Document.logPath))
            {
                foreach (string path in Directory.GetFiles(Document.logPath, "*.csv"))
                {
                    string name = Path.GetFileNameWithoutExtension(path);
                    int sep = name.LastIndexOf('_');
                    if (sep > 0) name = name.Substring(0, sep);
                    if (!list.Contains(name)) list.Add(name);
                }
            }
            list.Sort();
            ModbusRegisterSupportModuleList = list;
        }
    }
}

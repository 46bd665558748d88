// Stand-in for the host's utility library (Utility.dll), part of the host tables: the table of modules with Modbus registers (part 010).
using System;
using System.Collections.Generic;
using System.IO;

namespace AdvIO.Utility
{
    public static class ModTable
    {
        public static void UpdateModbusRegisterSupportModuleList()
        {
            throw new NotImplementedException("010 IPTO: ModTable.UpdateModbusRegisterSupportModuleList");
        }
    }
}

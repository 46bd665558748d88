// Stand-in for the host library (CommuIO.dll), part of CIO: saving the commands sent to a module
// (part 010).
using System;
using System.Collections.Generic;
using System.IO;

namespace CommuIO
{
    public partial class CIO
    {
        /// <summary>
        /// Saves the commands sent to this module (serviceCmd, logged while Utility.LogProtocol is
        /// set) as a CSV file in folder: a header, then one "ID,name,command,reply" line each.
        /// </summary>
        public void SaveServiceCmd(string folder, string file, string id)
        {
            FileUtil.MKDir(folder);
            List<string> lines = new List<string>();
            foreach (string cmd in serviceCmd) lines.Add(id + "," + cmd);
            Log log = new Log(folder, file);
            log.OpenOverwrite("ID,Name,Command,Reply");
            log.Overwrite(lines);
        }
    }
}

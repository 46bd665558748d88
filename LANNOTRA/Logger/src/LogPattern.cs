using System;
using System.Diagnostics;
using System.IO;

namespace LANNOTRA
{
    /// <summary>
    /// One command of the data logger: the module it goes to, the command and the reply it is
    /// compared with, and the counts of one logging run.
    /// </summary>
    public class LogPattern
    {
        public CIO io;
        public CmdDebug cmdPtn;
        public string comparedStr = string.Empty;
        // 0 full match, 1 same length, 2 partial match, 3 no compare.
        public short compareMode = 0;
        // The span from one command's start to the next, in milliseconds; -1 for no wait.
        public int nextCmdTicks = 0;
        public int errorCnt = 0;
        public int sendLoopCnt = 0;
        public int timeoutCnt = 0;
        public long preTicks = 0;
        public bool finished = false;
        // 0 OK, 1 compare error, 2 timeout.
        public short errType = 0;
    }

    /// <summary>
    /// How the logging report is written: overwritten or appended, a new file every few hours,
    /// and the open report.
    /// </summary>
    public class FilePattern
    {
        // 0 overwrite, 1 append.
        public short saveMode = 0;
        // Hours of one report file; -1 for one file.
        public int saveInterval = 1;
        public bool ifDefaultName = true;
        public string fileName = "Logger";
        public string fileStamp = string.Empty;
        public StreamWriter useLog;
    }

    /// <summary>
    /// A running clock for response times and spans, in milliseconds.
    /// </summary>
    public class HiResTimer
    {
        private Stopwatch watch = Stopwatch.StartNew();

        public long Value
        {
            get { return watch.ElapsedMilliseconds; }
        }
    }
}

// Stand-in for the host's utility library (Utility.dll), part of Utility, Document and Log: searching the ports and the backplane, the search option, reading a CSV file (part 003).
using System;
using System.Collections.Generic;
using System.IO;

namespace AdvIO.Utility
{
    public static partial class Utility
    {
        public static short OpenCom(int port)
        {
            throw new NotImplementedException("003 Logger: Utility.OpenCom");
        }

        public static short CloseCom(int port)
        {
            throw new NotImplementedException("003 Logger: Utility.CloseCom");
        }

        public static void SearchComport()
        {
            throw new NotImplementedException("003 Logger: Utility.SearchComport");
        }

        public static void SearchBackPlane()
        {
            throw new NotImplementedException("003 Logger: Utility.SearchBackPlane");
        }
    }

    public static partial class Document
    {
        public static void SaveSearchOption()
        {
            throw new NotImplementedException("003 Logger: Document.SaveSearchOption");
        }
    }

    public partial class Log
    {
        public List<string> ReadAll(int count, char separator, int column, bool withHeader)
        {
            throw new NotImplementedException("Log.ReadAll");
        }
    }
}

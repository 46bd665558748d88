// Stand-in for the host's utility library (Utility.dll), part of Utility and OffLineIO: the module in INIT mode, the module lists and configuration files of a remote module (part 011).
using System;
using System.Collections.Generic;
using System.IO;

namespace AdvIO.Utility
{
    public static partial class Utility
    {
        public static bool SearchINITIO(CIO io, ref string name, ref int retry)
        {
            throw new NotImplementedException("011 RemoteConfig: Utility.SearchINITIO");
        }
    }

    /// <summary>The module lists of the host, one name a line.</summary>
    public static class IOList
    {
        public static List<string> Load7KList()
        {
            throw new NotImplementedException("011 RemoteConfig: IOList.Load7KList");
        }

        public static List<string> Load87KList()
        {
            throw new NotImplementedException("011 RemoteConfig: IOList.Load87KList");
        }

        public static List<string> LoadtMList()
        {
            throw new NotImplementedException("011 RemoteConfig: IOList.LoadtMList");
        }

        public static List<string> LoadOthers()
        {
            throw new NotImplementedException("011 RemoteConfig: IOList.LoadOthers");
        }
    }

    public static partial class OffLineIO
    {
        public static void GetOffLineIO(CIO io)
        {
            throw new NotImplementedException("011 RemoteConfig: OffLineIO.GetOffLineIO");
        }

        public static CIO GetOfflineIOFromFile(CIO io, string dir, string file, ref string name)
        {
            throw new NotImplementedException("011 RemoteConfig: OffLineIO.GetOfflineIOFromFile");
        }

        public static List<string> LoadRemoteComment(string dir, string file)
        {
            throw new NotImplementedException("011 RemoteConfig: OffLineIO.LoadRemoteComment");
        }
    }
}

// Stand-in for the host's utility library (Utility.dll), part of Document and OffLineIO: the auto configuration of the backplane slots (part 002).
using System;
using System.Collections.Generic;
using System.IO;

namespace AdvIO.Utility
{
    public static partial class Document
    {
        public static void SetAutoConfigPath(string path)
        {
            throw new NotImplementedException("002 AutoConfig: Document.SetAutoConfigPath");
        }

        public static List<string> LoadConfigComments(string file)
        {
            throw new NotImplementedException("002 AutoConfig: Document.LoadConfigComments");
        }

        public static bool LoadAutoConfigCmd(string file)
        {
            throw new NotImplementedException("002 AutoConfig: Document.LoadAutoConfigCmd");
        }

        public static bool SaveSlotAutoConfigCmd(string file)
        {
            throw new NotImplementedException("002 AutoConfig: Document.SaveSlotAutoConfigCmd");
        }
    }

    public static partial class OffLineIO
    {
        public static short Config(short port, string scanID, string dir, string file, byte slot, ref short size, ref short[] status)
        {
            throw new NotImplementedException("002 AutoConfig: OffLineIO.Config");
        }
    }
}

// Stand-in for the host library (CommuIO.dll), part of CIO: saving the commands sent to a module
// (part 010).
using System;
using System.Collections.Generic;
using System.IO;

namespace CommuIO
{
    public partial class CIO
    {
        public void SaveServiceCmd(string folder, string file, string id)
        {
            throw new NotImplementedException("010 IPTO: CIO.SaveServiceCmd");
        }
    }
}

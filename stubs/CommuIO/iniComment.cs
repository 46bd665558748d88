// Stand-in for the host's configuration controls (CommuIO.dll): the comment block of a remote or
// slot module's configuration file (part 005).
using System;
using System.Windows.Forms;

namespace CommuIO
{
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

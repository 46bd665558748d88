using System;
using System.Windows.Forms;

namespace LANNOTRA.I8000W
{
    /// <summary>
    /// The dialog of the I-8014W analog input module: its channels and their values.
    /// </summary>
    public class frmI8014W : System.Windows.Forms.Form
    {
        private CIO gIO;

        public frmI8014W(CIO io)
        {
            gIO = io;
        }
    }
}

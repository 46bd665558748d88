using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class RemoteConfig : IPlugin
    {
        public void Execute(CommuIO.CIO io, bool ifOffline)
        {
            //UI
            try
            {
                frmRemoteConfig MainForm = new frmRemoteConfig();
                if (MainForm.ShowDialog() == DialogResult.OK)
                {
                }
                // Dispose runs only when ShowDialog returns; if it throws, the form is not
                // disposed here.
                MainForm.Dispose();
            }
            catch (Exception exp)
            {
                // The event name is the module ID with "Load Form Failed" appended, no separator.
                EventCenter.Raise((io.module.ID + "Load Form Failed"), exp.Message);
            }
        }
    }
}

/*
 * Opens a remote-configuration dialog modally, disposes it, and reports any failure as an event
 * keyed by the module ID.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class RemoteConfig : IPlugin
    {
        public void Execute(CommuIO.CIO io, bool ifOffline)
        {
            //UI
            frmRemoteConfig MainForm = null;
            try
            {
                MainForm = new frmRemoteConfig();
                // ShowDialog blocks until the form closes; an OK result runs no extra code.
                if (MainForm.ShowDialog() == DialogResult.OK)
                {
                }
                // Dispose runs here when ShowDialog returns; if it throws, the catch disposes it.
                MainForm.Dispose();
            }
            catch (Exception exp)
            {
                // MainForm stays null when the constructor threw, so there is nothing to dispose
                // then.
                if (MainForm != null)
                    MainForm.Dispose();
                // The event name is the module ID with "Load Form Failed" appended, carrying the
                // exception message.
                EventCenter.Raise((io.module.ID + "Load Form Failed"), exp.Message);
            }
        }
    }
}

/*
 * Plugin entry that shows the logger form as a modal dialog and disposes it after it closes.
 */
using System;

namespace LANNOTRA
{
    public class Logger : IPlugin
    {
        #region IPlugin 成员
        public void Execute(CIO io, bool ifOffline)
        {
            try
            {
                frm_Logger frm = new frm_Logger();
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK) { }
                frm.Dispose();
            }
            catch (Exception ex)
            {
                // The event name is the module ID followed directly by "Load Form Failed", and the
                // exception message is passed as the payload.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }
        #endregion
    
    }
}

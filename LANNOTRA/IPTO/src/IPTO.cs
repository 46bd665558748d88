using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class IPTO : IPlugin
    {
        /// <summary>
        /// Shows the pulse train output dialog for the given IO module.
        /// </summary>
        /// <param name="io">the io module a CIO object</param>
        /// <param name="ifOffline">whether the module is configured offline</param>
        public void Execute(CIO io, bool ifOffline)
        {
            try
            {
                frmPTO frm = new frmPTO(io, ifOffline);
                if (DialogResult.OK == frm.ShowDialog())
                {
                }
                // A form shown with ShowDialog is not disposed when it closes, so it is released
                // here.
                frm.Dispose();
            }
            catch (Exception exp)
            {
                // The event name is the module ID joined directly to "Load Form Failed" with no
                // separator, and only the exception message is passed.
                EventCenter.Raise(io.module.ID + "Load Form Failed", exp.Message);
            }
        }
    }
}

using System;
using LANNOTRA.I8000W;

namespace LANNOTRA
{
    public class I8014W : IPlugin
    {
        public void Execute(CIO io, bool ifOffline)
        {
            try
            {
                // A form shown with ShowDialog is not disposed on close, so it must be released
                // here, also when showing it throws.
                using (frmI8014W d = new frmI8014W(io))
                {
                    d.Text = io.module.ID + "====Slot[" + io.slotLocate + "]";

                    d.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Failures from building or showing the dialog become an event instead of reaching
                // the caller.
                EventCenter.Raise(io.module.ID + " Load Form Failed", ex.Message);
            }
        }
    }
}

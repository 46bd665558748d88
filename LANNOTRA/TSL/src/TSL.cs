/*
 * Implements the plugin by showing frmTSL modally for the given I/O object, disposing it
 * afterwards, and reporting any failure as an event.
 */
namespace LANNOTRA {
    using System;
    using System.Windows.Forms;

    public class TSL : IPlugin {
        public void Execute(CIO io, bool ifOffline) {
            try {
                using (frmTSL frmtsl = new frmTSL(io, ifOffline)) {
                    if (frmtsl.ShowDialog() == DialogResult.OK) {
                        frmtsl.Text = io.module.ID + "====[" + io.module.Firmware + "]";
                    }
                }
            } catch (Exception e) {
                // Errors are reported here rather than rethrown, so the caller never sees them.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }
    }
}

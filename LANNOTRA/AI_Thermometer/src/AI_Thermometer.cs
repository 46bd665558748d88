/*
 * Opens the thermometer dialog modally for the module in io, passing the offline flag, and reports
 * any failure through EventCenter.
 */
using System;
using System.Windows.Forms;
using LANNOTRA;

namespace LANNOTRA
{
    public class AI_Thermometer : IPlugin
    {
        public void Execute(CIO io, bool ifOffline)
        {
            try
            {
                // The using block disposes the dialog after ShowDialog returns.
                using (UI_Thermometer ui = new UI_Thermometer(io, ifOffline))
                {
                    if (ui.ShowDialog() == DialogResult.OK)
                    {
                        ui.Text = io.module.ID + "====[" + io.module.Firmware + "]";
                    }
                }
            }
            catch (Exception error)
            {
                // The module ID is joined to the text with no separator.
                EventCenter.Raise(io.module.ID + "Load Form Failed", error.Message);
            }
        }
    }
}

// Stand-in for the Windows CE InputPanel (the soft keyboard of the device): the desktop has none,
// so it only keeps its Enabled state.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel()
        {
        }

        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled { get; set; }
    }
}

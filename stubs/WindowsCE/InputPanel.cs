// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the Windows Mobile device's soft keyboard.
// There is no soft keyboard on this host: the panel is never enabled and takes no room.
using System.ComponentModel;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel(IContainer _container)
        {
            _container.Add(this);
        }

        public bool Enabled
        {
            get { return false; }
        }

        public Rectangle Bounds
        {
            get { return Rectangle.Empty; }
        }
    }
}

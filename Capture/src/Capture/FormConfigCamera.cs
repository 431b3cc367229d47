/*
 * Window that stores the capture device and a check-box flag given to its constructor, then builds
 * its designer layout. The window has no controls beyond that layout.
 */
using System.Windows.Forms;
using ZENNERIO;

namespace Capture
{
    /// <summary>
    /// Camera configuration window for a device.
    /// </summary>
    public partial class FormConfigCamera : Form
    {
        private CaptureDevice _device;
        private bool _checkBoxesEnabled;

        public FormConfigCamera(CaptureDevice device, bool checkBoxesEnabled)
        {
            _device = device;
            _checkBoxesEnabled = checkBoxesEnabled;
            InitializeComponent();
        }
    }
}

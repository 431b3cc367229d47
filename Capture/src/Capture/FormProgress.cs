using System.Windows.Forms;

namespace Capture
{
    /// <summary>
    /// Shown while the camera connects.
    /// </summary>
    public partial class FormProgress : Form
    {
        public FormProgress()
        {
            InitializeComponent();
        }
    }
}

using System;
using System.Windows.Forms;
using ZENNERIO;

namespace Capture
{
    /// <summary>
    /// Chooses between the first two cameras found. Closing it without a choice keeps the first.
    /// </summary>
    public partial class FormCamSelector : Form
    {
        /// <summary> Index of the chosen camera in the camera list </summary>
        public int SelectedCamera { get; private set; }

        public FormCamSelector(VENDOR vendorCam1, VENDOR vendorCam2)
        {
            InitializeComponent();
            btnCamera1.Text = "Camera 1: " + vendorCam1.ToString();
            btnCamera2.Text = "Camera 2: " + vendorCam2.ToString();
        }

        private void btnCamera1_Click(object sender, EventArgs e)
        {
            SelectedCamera = 0;
        }

        private void btnCamera2_Click(object sender, EventArgs e)
        {
            SelectedCamera = 1;
        }
    }
}

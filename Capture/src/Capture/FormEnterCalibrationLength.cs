#region --- Using ---------------------------------------------------------------------
using System;
using System.Windows.Forms;
#endregion

namespace Capture
{
    /// <summary>
    /// Asks for the real length, in millimetres, of the line just drawn during manual
    /// calibration, or for the line to be drawn again.
    /// </summary>
    public partial class FormEnterCalibrationLength : Form
    {
        #region --- Properties ------------------------------------------------------------
        /// <summary> The length entered, in millimetres </summary>
        public float LineLength
        {
            get { return (float)nudLength.Value; }
        }

        /// <summary> True unless OK was pressed, so closing the window also redraws the line </summary>
        public bool Retry
        {
            get { return DialogResult != DialogResult.OK; }
        }
        #endregion

        #region --- Constructors ----------------------------------------------------------
        /// <summary>
        /// Contructor for this class, offering the last length entered
        /// </summary>
        public FormEnterCalibrationLength(float lastLength)
        {
            InitializeComponent();
            nudLength.Value = (decimal)lastLength;
        }
        #endregion

        #region --- Methods ---------------------------------------------------------------
        private void btnOK_Click(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnRetry_Click(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.Retry;
            Close();
        }
        #endregion
    }
}

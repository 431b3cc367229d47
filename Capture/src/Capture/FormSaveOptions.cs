#region --- Using ---------------------------------------------------------------------
using System;
using System.Windows.Forms;
using Capture.Model;
#endregion

namespace Capture
{
    /// <summary>
    /// Settings dialog (Ctrl+T): save folders, JPEG quality, grey mode, exposure step, default
    /// zoom, and saving the camera's own settings.
    /// </summary>
    public partial class FormSaveOptions : Form
    {
        #region --- Members ---------------------------------------------------------------
        /// <summary> The zoom the camera is at, offered as the new default zoom </summary>
        private int _currentZoom;
        #endregion

        #region --- Properties ------------------------------------------------------------
        /// <summary> Routine to get the user settings </summary>
        private TheImager Imager
        {
            get
            {
                return TheImager.Instance;
            }
        }

        /// <summary> The camera whose settings are saved; null when none is connected </summary>
        public ZENNERIO.CaptureDevice CapDevice { get; set; }
        #endregion

        #region --- Constructors ----------------------------------------------------------
        /// <summary>
        /// Contructor for this class
        /// </summary>
        public FormSaveOptions(int currentZoom)
        {
            _currentZoom = currentZoom;
            InitializeComponent();
        }
        #endregion

        #region --- Methods ---------------------------------------------------------------
        private void FormSaveOptions_Load(Object sender, EventArgs e)
        {
            tbSavePath.Text = Imager.SavePath;
            tbSavePathBackup.Text = Imager.SavePathBackup;
            cbEnableBackupPath.Checked = Imager.EnableBackupPath;
            cbCreateSpecialityDirectory.Checked = Imager.CreateSpecialityDirectory;
            nudJpgQuality.Value = Imager.JpgQuality;
            cbMonoMode.Checked = Imager.MonoMode == 1;
            nudExposureIncrement.Value = Imager.ExposureIncrementSize;
            lblDefaultZoom.Text = "Default zoom: " + Imager.DefaultZoom;
            cbUseCurrentZoom.Text = "Use the current zoom (" + _currentZoom + ") as default";
            btnSaveCamSettings.Enabled = CapDevice != null;
        }

        private void btnBrowseSavePath_Click(Object sender, EventArgs e)
        {
            BrowseFolder(tbSavePath);
        }

        private void btnBrowseSavePathBackup_Click(Object sender, EventArgs e)
        {
            BrowseFolder(tbSavePathBackup);
        }

        /// <summary> Puts the folder picked into the text box, which starts the picker </summary>
        private void BrowseFolder(TextBox tbPath)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = tbPath.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    tbPath.Text = dlg.SelectedPath;
                }
            }
        }

        private void btnSaveCamSettings_Click(Object sender, EventArgs e)
        {
            // User set 1, the set MainForm loads when the camera connects.
            MessageBox.Show(CapDevice.SaveCamSettings() ? "Camera settings saved." : "The camera settings could not be saved.");
        }

        private void btnOK_Click(Object sender, EventArgs e)
        {
            Imager.SavePath = tbSavePath.Text;
            Imager.SavePathBackup = tbSavePathBackup.Text;
            Imager.EnableBackupPath = cbEnableBackupPath.Checked;
            Imager.CreateSpecialityDirectory = cbCreateSpecialityDirectory.Checked;
            Imager.JpgQuality = (int)nudJpgQuality.Value;
            Imager.MonoMode = cbMonoMode.Checked ? 1 : 0;
            Imager.ExposureIncrementSize = (int)nudExposureIncrement.Value;
            if (cbUseCurrentZoom.Checked)
            {
                Imager.DefaultZoom = _currentZoom;
            }
            Imager.Save();
            Close();
        }

        private void btnCancel_Click(Object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}

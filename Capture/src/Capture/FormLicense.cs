using System;
using System.Windows.Forms;

namespace Capture
{
    /// <summary>
    /// Shows the machine code and the licence state, and loads a licence file.
    /// </summary>
    public partial class FormLicense : Form
    {
        private string _machineCode;

        public FormLicense(string machineCode)
        {
            _machineCode = machineCode;
            InitializeComponent();
            tbMachineCode.Text = machineCode;
            ShowLicInfo();
        }

        private void ShowLicInfo()
        {
            lblCompany.Text = MacroimagerLicManager.m_szCompany;
            lblLicType.Text = MacroimagerLicManager.m_szLicType;
        }

        private void btnLoadLicense_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Open Licence File";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            MacroimagerLicManager.LoadLic(dlg.FileName);
            MacroimagerLicManager.RefreshLicInfo(_machineCode);
            ShowLicInfo();
        }
    }
}

#region --- Using ---------------------------------------------------------------------
using System;
using System.Windows.Forms;
#endregion

namespace Capture
{
    /// <summary>
    /// Options for the next scale bar: length and units, text size, placement, colours and
    /// background. MainForm's scale bar properties save each value as it is set.
    /// </summary>
    public partial class FormScaleBarOptions : Form
    {
        #region --- Members ---------------------------------------------------------------
        private MainForm _mainForm;

        /// <summary> The placement radios in the order of OverlayScaleBar.PLACEMENT </summary>
        private RadioButton[] _placements;
        #endregion

        #region --- Constructors ----------------------------------------------------------
        /// <summary>
        /// Contructor for this class
        /// </summary>
        public FormScaleBarOptions(MainForm mainForm)
        {
            _mainForm = mainForm;
            InitializeComponent();
            _placements = new RadioButton[] { rbManual, rbTopLeft, rbTopRight, rbBottomLeft, rbBottomRight };
        }
        #endregion

        #region --- Methods ---------------------------------------------------------------
        private void FormScaleBarOptions_Load(Object sender, EventArgs e)
        {
            nudLength.Value = (decimal)_mainForm.ScaleBarLength;
            // The units list follows the SCALEUNITS values: MainForm draws the bar for value 0
            // with the length in cm, 1 in mm and 2 in um.
            comboUnits.SelectedIndex = (int)_mainForm.ScaleBarUnits;
            // A size not in the list shows 18, as the annotation font list does.
            int indx = comboFontSize.Items.IndexOf(_mainForm.ScaleBarFontSize);
            comboFontSize.SelectedIndex = indx < 0 ? 2 : indx;
            cbInvertScaleBar.Checked = _mainForm.InvertScaleBar;
            cbBackground.Checked = _mainForm.HasScaleBarBackground;
            _placements[(int)_mainForm.ScaleBarPlacement].Checked = true;
        }

        private void btnOK_Click(Object sender, EventArgs e)
        {
            _mainForm.ScaleBarLength = (float)nudLength.Value;
            _mainForm.ScaleBarUnits = (ZENNERIO.Overlay.SCALEUNITS)comboUnits.SelectedIndex;
            _mainForm.ScaleBarFontSize = (int)comboFontSize.SelectedItem;
            _mainForm.InvertScaleBar = cbInvertScaleBar.Checked;
            _mainForm.HasScaleBarBackground = cbBackground.Checked;
            _mainForm.ScaleBarPlacement = (ZENNERIO.OverlayScaleBar.PLACEMENT)Array.FindIndex(_placements, rb => rb.Checked);
            Close();
        }

        private void btnCancel_Click(Object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}

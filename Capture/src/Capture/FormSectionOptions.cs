#region --- Using ---------------------------------------------------------------------
using System;
using System.Windows.Forms;
using Capture.Model;
#endregion

namespace Capture
{
    /// <summary>
    /// Rules for the section captions: letters, numbers or both, which part Next steps, the
    /// order and separator, and whether the line and the caption are drawn.
    /// </summary>
    public partial class FormSectionOptions : Form
    {
        #region --- Members ---------------------------------------------------------------
        private AnnotationControls _annotationCtrl;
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
        #endregion

        #region --- Constructors ----------------------------------------------------------
        /// <summary>
        /// Contructor for this class
        /// </summary>
        public FormSectionOptions(AnnotationControls annotationCtrl)
        {
            _annotationCtrl = annotationCtrl;
            InitializeComponent();
        }
        #endregion

        #region --- Methods ---------------------------------------------------------------
        private void FormSectionOptions_Load(Object sender, EventArgs e)
        {
            // Checking a radio unchecks the others in its group, so the last true one stands;
            // letters-only wins, as in AnnotationControls.BuildCaption.
            rbLetterAndNumber.Checked = true;
            rbNumbersOnly.Checked = Imager.NumbersOnly;
            rbLettersOnly.Checked = Imager.LettersOnly;
            rbSectionsAreLetters.Checked = !Imager.SectionsAreNumbers;
            rbSectionsAreNumbers.Checked = Imager.SectionsAreNumbers;
            rbLetterFirst.Checked = _annotationCtrl.IsLetterFirst;
            rbNumberFirst.Checked = !_annotationCtrl.IsLetterFirst;
            cbUseSeparator.Checked = _annotationCtrl.UseSeparator;
            tbSeparator.Text = _annotationCtrl.Separator.ToString();
            rbLineAndCaption.Checked = true;
            rbCaptionOnly.Checked = Imager.NoLine;
            rbLineOnly.Checked = Imager.NoText;
        }

        private void rbLetterAndNumber_CheckedChanged(Object sender, EventArgs e)
        {
            groupBox2.Enabled = rbLetterAndNumber.Checked;
        }

        private void btnOK_Click(Object sender, EventArgs e)
        {
            Imager.LettersOnly = rbLettersOnly.Checked;
            Imager.NumbersOnly = rbNumbersOnly.Checked;
            // Each added section steps the part that is not the section: letters only must step
            // the letter and numbers only the number.
            Imager.SectionsAreNumbers = rbLettersOnly.Checked || (rbLetterAndNumber.Checked && rbSectionsAreNumbers.Checked);
            _annotationCtrl.IsLetterFirst = rbLetterFirst.Checked;
            _annotationCtrl.UseSeparator = cbUseSeparator.Checked;
            if (tbSeparator.Text.Length > 0)
            {
                _annotationCtrl.Separator = tbSeparator.Text[0];
            }
            Imager.NoLine = rbCaptionOnly.Checked;
            Imager.NoText = rbLineOnly.Checked;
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

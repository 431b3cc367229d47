/*
 * Side panel holding annotation tool buttons, a text box backed by a recent-text list saved as
 * XML, and section-labelling buttons whose caption is built from a letter and a number. Letter,
 * Index and Separator live on this control, while letter order, separator use and the
 * letters-only, numbers-only and sections-are-numbers modes are read from the shared TheImager
 * singleton. On Load, the recent list is read from disk, the text widgets are sized, and the
 * section caption and button enabled states are refreshed. Each section button changes Letter or
 * Index and then rebuilds the caption. SaveRecentText writes the list back, but nothing in this
 * class calls it.
 */
using Capture.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

namespace Capture
{
    public partial class AnnotationControls : UserControl
    {
        /// <summary>
        /// When inserting a new text makes the list longer than this, the last entry is dropped.
        /// </summary>
        const int MAX_RECENT_TEXT_ITEMS = 30;
        /// <summary>
        /// Always returns the process-wide singleton, so section settings are shared with anything
        /// else that uses it.
        /// </summary>
        public TheImager Imager
        {
            get { return TheImager.Instance; }
        }

        /// <summary>
        /// Recomputed on every read, so it always reflects the current Letter, Index and imager
        /// settings.
        /// </summary>
        public string SectionCaption
        {
            get
            {
                return BuildCaption();
            }
        }

        public char Letter { get; set; }
        public int Index { get; set; }
        public char Separator { get; set; }

        /// <summary>
        /// Both setters write through to the imager and save application settings immediately, so
        /// the constructor's assignments reset the shared settings to letter-first with no
        /// separator and persist that.
        /// </summary>
        public bool IsLetterFirst
        {
            get => Imager.SectionLetterFirst;
            set { Imager.SectionLetterFirst = value;  Properties.Settings.Default.Save(); }
        }
        public bool UseSeparator
        {
            get => Imager.SectionUseSeparator;
            set { Imager.SectionUseSeparator = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Clearing first keeps at most one button highlighted; MEASUREDLINE and unlisted types
        /// leave every button unhighlighted.
        /// </summary>
        public void HighlightButton(ANNOTATIONTYPE button)
        {
            UnHighlightAllButtons();

            switch (button)
            {
                default:
                    break;
                case ANNOTATIONTYPE.LINE:
                    btnLine.BackColor = SystemColors.ActiveCaption;
                    break;
                case ANNOTATIONTYPE.ARROW:
                    btnArrow.BackColor = SystemColors.ActiveCaption;
                    break;
                case ANNOTATIONTYPE.CIRCLE:
                    btnCircle.BackColor = SystemColors.ActiveCaption;
                    break;
                case ANNOTATIONTYPE.RECTANGLE:
                    btnRectangle.BackColor = SystemColors.ActiveCaption;
                    break;
                case ANNOTATIONTYPE.SECTION:
                    btnSectionAdd.BackColor = SystemColors.ActiveCaption;
                    break;
                case ANNOTATIONTYPE.MEASUREDLINE:
                    break;
                case ANNOTATIONTYPE.TEXT:
                    btnText.BackColor = SystemColors.ActiveCaption;
                    break;
            }
        }

        public void UnHighlightAllButtons()
        {
            btnLine.BackColor = SystemColors.Control;
            btnArrow.BackColor = SystemColors.Control;
            btnCircle.BackColor = SystemColors.Control;
            btnRectangle.BackColor = SystemColors.Control;
            btnSectionAdd.BackColor = SystemColors.Control;
            btnText.BackColor = SystemColors.Control;
        }

        /// <summary>
        /// LettersOnly is checked before NumbersOnly, and the initial "undefined" is always
        /// overwritten. Example: Letter 'B', Index 3 and letter-first with separator '_' gives
        /// "B_3", without the separator "B3", and number-first gives "3B".
        /// </summary>
        private string BuildCaption()
        {
            string result = "undefined";
            if (Imager.LettersOnly)
            {
                result = Letter.ToString();
            }
            else if (Imager.NumbersOnly)
            {
                result = Index.ToString();
            }
            else
            {
                result = IsLetterFirst ? Letter.ToString() : Index.ToString();
                if (UseSeparator) result += Separator.ToString();
                result += !IsLetterFirst ? Letter.ToString() : Index.ToString();
            }

            return result;
        }

        /// <summary>
        /// Defaults are set before InitializeComponent; only Separator, Index and Letter are local
        /// to this control.
        /// </summary>
        public AnnotationControls()
        {
            IsLetterFirst = true;
            UseSeparator = false;
            Separator = '_';
            Index = 1;
            Letter = 'A';

            InitializeComponent();
        }

        private void AnnotationControls_Load(object sender, EventArgs e)
        {
            IsSectionEnabled = true;
            // Clearing here removes the designer's placeholder entries even when LoadRecentText
            // fails and returns false.
            listBoxText.Items.Clear();
            LoadRecentText();

            // The resize handler reads neither argument, so passing null is fine.
            AnnotationControls_Resize(this, null);
            UpdateSectionButtonCaption();
            UpdateSectionGUI();
        }

        public void UpdateSectionButtonCaption()
        {
            btnSectionAdd.Text = "Add Section " + SectionCaption;
        }

        bool IsSectionEnabled { get; set; }
        public string AnnotationText
        {
            get { return tbText.Text; }
            set { tbText.Text = value; }
        }

        private void listBoxText_SelectedIndexChanged(object sender, EventArgs e)
        {
            tbText.Text = (string)listBoxText.SelectedItem;
        }

        /// <summary>
        /// Selecting the matching entry raises SelectedIndexChanged, which writes the same text
        /// back to the box.
        /// </summary>
        private void tbText_TextChanged(object sender, EventArgs e)
        {
            if (listBoxText.Items.Contains(tbText.Text))
                listBoxText.SelectedItem = tbText.Text;

        }

        /// <summary>
        /// The newest text goes to the top. A text already in the list is left where it is, not
        /// moved up. Example: with 30 entries, inserting a new one makes 31, so the bottom entry is
        /// removed.
        /// </summary>
        private void btnText_Click(object sender, EventArgs e)
        {
            if (listBoxText.Items.Contains(tbText.Text)) return;
            listBoxText.Items.Insert(0, tbText.Text);

            if (listBoxText.Items.Count > MAX_RECENT_TEXT_ITEMS)
            {
                listBoxText.Items.RemoveAt(listBoxText.Items.Count - 1);
            }

        }

        /// <summary>
        /// SelectAll is deferred with BeginInvoke so it runs after the focus change finishes; run
        /// immediately, a mouse click placing the caret would cancel the selection.
        /// </summary>
        private void tbText_Enter(object sender, EventArgs e)
        {
            BeginInvoke(new Action(() =>
            {
                tbText.SelectAll();
            }));
        }

        /// <summary>
        /// Returns false if the folder is missing or on any error, such as a missing file, which is
        /// logged. The list is replaced only after deserialization succeeds.
        /// </summary>
        public bool LoadRecentText()
        {
            try
            {
                var recentText = new List<string>();
                XmlSerializer serializer = new XmlSerializer(recentText.GetType());
                // This is the same folder and file that SaveRecentText writes.
                string dirpath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Allatec";
                if (!Directory.Exists(dirpath))
                {
                    return false;
                }
                using (StreamReader sr = new StreamReader(dirpath + "\\RecentText.xml"))
                {
                    recentText = (List<string>)serializer.Deserialize(sr);

                    listBoxText.Items.Clear();
                    foreach (string txt in recentText)
                    {
                        listBoxText.Items.Add(txt);
                    }

                    sr.Close();
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogMsg("Exception caught in ProcessHandler:" + ex.Message, EventLogger.EVENTTYPE.ERROR);
                return false;
            }
            return true;

        }

        /// <summary>
        /// An empty list returns true without writing, so any existing file keeps its old contents.
        /// A failure to create the folder returns false silently, while other errors are shown in a
        /// message box.
        /// </summary>
        public bool SaveRecentText()
        {
            if (listBoxText.Items.Count == 0) return true;
            try
            {
                var recentText = new List<string>();
                foreach (string txt in listBoxText.Items)
                {
                    recentText.Add(txt);
                }
                XmlSerializer serializer = new XmlSerializer(recentText.GetType());
                string dirpath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Allatec";
                if (!Directory.Exists(dirpath))
                {
                    try { Directory.CreateDirectory(dirpath); }
                    catch { return false; }
                }
                using (StreamWriter sw = new StreamWriter(dirpath + "\\RecentText.xml"))
                {
                    serializer.Serialize(sw, recentText);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("A problem occured whilst attempting to save the session settings:" + ex.Message);
                return false;
            }

            return true;
        }

        public void AnnotationControls_Resize(object sender, EventArgs e)
        {
            // btnArrow is anchored left and right, so its width follows the control; the text box
            // and list track it, 3 pixels narrower.
            int newWidth = this.btnArrow.Width - 3;
            tbText.Width = newWidth;
            listBoxText.Width = newWidth;
        }

        /// <summary>
        /// The cast assumes the sender is a CheckBox; any other sender throws.
        /// </summary>
        private void cbSectionEnable_CheckedChanged(object sender, EventArgs e)
        {
            IsSectionEnabled = ((CheckBox)sender).Checked;
            UpdateSectionGUI();
        }

        /// <summary>
        /// Only the four secondary section buttons follow IsSectionEnabled; btnSectionAdd is not
        /// touched.
        /// </summary>
        private void UpdateSectionGUI()
        {

            btnNextSection.Enabled = IsSectionEnabled;
            btnSkipSection.Enabled = IsSectionEnabled;
            btnSectionReset.Enabled = IsSectionEnabled;
            btnSectionOptions.Enabled = IsSectionEnabled;

            // Next also stays disabled in letters-only or numbers-only mode even when sections
            // are enabled.
            btnNextSection.Enabled = IsSectionEnabled && !(Imager.LettersOnly || Imager.NumbersOnly);
        }

        /// <summary>
        /// Advances the main part of the label. In numbers mode Index rises and Letter resets, so
        /// C2 becomes A3. Otherwise Letter advances and Index resets to 1, and at 'Z' nothing
        /// changes.
        /// </summary>
        private void btnNextSection_Click(object sender, EventArgs e)
        {
            if (Imager.SectionsAreNumbers)
            {
                Letter = 'A';
                Index++;
            }
            else
            {
                if (Letter != 'Z')
                {
                    Letter++;
                    Index = 1;
                }
            }
            UpdateSectionButtonCaption();
        }

        /// <summary>
        /// Steps the secondary part of the label, the opposite part from Next, and caps letters at
        /// 'Z'. It does not refresh the caption, so the caller must call
        /// UpdateSectionButtonCaption.
        /// </summary>
        internal void IncrementSubSection()
        {
            if (Imager.SectionsAreNumbers)
            {
                if (Letter != 'Z')
                    Letter++;
            }
            else
            {
                Index++;
            }
        }

        /// <summary>
        /// Same stepping as IncrementSubSection, followed by a caption refresh.
        /// </summary>
        private void btnSkipSection_Click(object sender, EventArgs e)
        {
            if (Imager.SectionsAreNumbers)
            {
                if (Letter != 'Z')
                    Letter++;
            }
            else
            {
                Index++;
            }
            UpdateSectionButtonCaption();
        }

        /// <summary>
        /// The dialog is modal and receives this control; the caption and enabled states are
        /// rebuilt afterwards because the options may change the mode.
        /// </summary>
        private void btnSectionOptions_Click(object sender, EventArgs e)
        {
            FormSectionOptions f = new FormSectionOptions(this);
            f.ShowDialog();
            UpdateSectionButtonCaption();
            UpdateSectionGUI();
        }

        /// <summary>
        /// Returns the label to A and 1, whichever comes first in the caption.
        /// </summary>
        private void btnSectionReset_Click(object sender, EventArgs e)
        {
            Index = 1;
            Letter = 'A';
            UpdateSectionButtonCaption();
        }

        private void btnSectionAdd_Click(object sender, EventArgs e)
        {
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
        }
    }
}

#region --- Using ---------------------------------------------------------------------
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Capture.Model;
#endregion

namespace Capture
{
    #region --- Public Methods ------------------------------------------------------------
    /// <summary>
    /// Dialog to ask the doctor to enter session informaiton
    /// </summary>
    public partial class FormSessionStart : Form
    {
        #region --- Members ---------------------------------------------------------------
        /// <summary> Local media to hold the data required to make this session </summary>
        private SessionOptions _sessionOptions;

        /// <summary> Local media to hold the data required to make this session </summary>
        private SessionInfo _buildingSessionInfo;

        // Day and month being built from the date buttons
        private String _buildMonth;
        private String _buildDay;
        private Process keyboardProc;

        private SESSIONOVERLAYPOSITION _OverlayPosn;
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

        /// <summary> Public read access to the information gathered here </summary>
        public SessionInfo CompletedSessionInfo { get; private set; }
        #endregion

        #region --- Constructors ----------------------------------------------------------
        /// <summary>
        /// Contructor for this class
        /// </summary>
        public FormSessionStart(SessionOptions sessionOptions)
        {
            _sessionOptions = sessionOptions;
            _buildingSessionInfo = new SessionInfo();

            // Starts on today, e.g. "05" and "Mar", so TryDate in Load shows a valid date at once.
            _buildDay = DateTime.Now.ToString("dd");
            _buildMonth = DateTime.Now.ToString("MMM");
            InitializeComponent();
            tbSessionNum.Focus();
        }
        #endregion

        #region --- Methods ---------------------------------------------------------------
        private void FormSessionStart_Load(Object sender, EventArgs e)
        {
            // Set up today
            TryDate();

            // Fill the users and specialities
            foreach (User user in _sessionOptions.ValidUsersList)
            {
                lbPeople.Items.Add(user.FirstName + " " + user.SecondName);
            }
            foreach (Speciality speciality in _sessionOptions.SpecialitiesList)
            {
                lbSpecialty.Items.Add(speciality.SpecialityName);
            }

            #region Setup the colours
            ComboBox cbCombo = comboColour;
            cbCombo.DrawMode = DrawMode.OwnerDrawFixed;      // Indicates that you are draw the items yourself
            cbCombo.DrawItem += new DrawItemEventHandler(ComboBoxColour_DrawItem);

            // Stop the user changing the values
            cbCombo.DropDownStyle = ComboBoxStyle.DropDownList;

            // Make the items a bit taller for a box
            cbCombo.ItemHeight = 19;
            // Load the items & values
            for (Int32 indx = 0; indx <= 10; indx++)
            {
                switch (indx)
                {
                    case 0:
                        cbCombo.Items.Add(Color.White);
                        break;

                    case 1:
                        cbCombo.Items.Add(Color.LightGray);
                        break;

                    case 2:
                        cbCombo.Items.Add(Color.DarkGray);
                        break;

                    case 3:
                        cbCombo.Items.Add(Color.DimGray);
                        break;

                    case 4:
                        cbCombo.Items.Add(Color.Black);
                        break;

                    case 5:
                        cbCombo.Items.Add(Color.Red);
                        break;

                    case 6:
                        cbCombo.Items.Add(Color.Green);
                        break;

                    case 7:
                        cbCombo.Items.Add(Color.Blue);
                        break;

                    case 8:
                        cbCombo.Items.Add(Color.Yellow);
                        break;

                    case 9:
                        cbCombo.Items.Add(Color.Magenta);
                        break;

                    case 10:
                        cbCombo.Items.Add(Color.Cyan);
                        break;
                }
            }

            // Set the current value from the cached settings.
            try
            {
                // The saved setting is an index into the eleven colours above, so reordering them
                // changes what stored values mean. An index outside -1..10 throws and is ignored,
                // leaving nothing selected.
                comboColour.SelectedIndex = Imager.SampleNumOverlayColour;
            }
            catch { } // ignore


            // Text size combo
            comboTextSize.Items.Add(12);
            comboTextSize.Items.Add(14);
            comboTextSize.Items.Add(18);
            comboTextSize.Items.Add(24);
            comboTextSize.Items.Add(32);
            comboTextSize.Items.Add(40);
            comboTextSize.Items.Add(48);
            comboTextSize.Items.Add(56);
            comboTextSize.Items.Add(64);
            comboTextSize.Items.Add(72);

            try
            {
                // Also a saved index, into the ten sizes added above. The same reordering and
                // out-of-range rules apply.
                comboTextSize.SelectedIndex = Imager.SampleNumOverlayFontSizeIndx;
            }
            catch { } // ignore

            // Set the current position from the cached settings.
            try
            {
                // Casting an int to the enum never throws. An unknown value leaves the designer's
                // default radio (None) checked but is kept in _OverlayPosn.
                _OverlayPosn = (SESSIONOVERLAYPOSITION)Imager.SampleNumOverlayPosition;
                UIUpdateRadioSelection(_OverlayPosn);
            }
            catch { } // ignore
            #endregion

            tbSessionNum.Focus();
        }

        private void UIUpdateRadioSelection(SESSIONOVERLAYPOSITION newpos)
        {
            switch (newpos)
            {
                case SESSIONOVERLAYPOSITION.NONE:
                    rbSampleNumNone.Checked = true;
                    break;
                case SESSIONOVERLAYPOSITION.TOPLEFT:
                    rbSampleNumTL.Checked = true;
                    break;
                case SESSIONOVERLAYPOSITION.TOPRIGHT:
                    rbSampleNumTR.Checked = true;
                    break;
                case SESSIONOVERLAYPOSITION.BOTTOMLEFT:
                    rbSampleNumBL.Checked = true;
                    break;
                case SESSIONOVERLAYPOSITION.BOTTOMRIGHT:
                    rbSampleNumBR.Checked = true;
                    break;
                default:
                    // Do nothing
                    break;
            }
        }

        private void ComboBoxColour_DrawItem(Object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                // Seems to be called with index = -1 at the end
                return;
            }
            Brush myBrush = new SolidBrush((Color)((ComboBox)sender).Items[e.Index]);
            e.Graphics.FillRectangle(myBrush, e.Bounds.X + 2, e.Bounds.Y + 1, e.Bounds.Width - 4, e.Bounds.Height - 3);
            // White is item 0 and gets a black outline so it shows against a white list
            // background.
            if (e.Index == 0)
            {
                e.Graphics.DrawRectangle(Pens.Black, e.Bounds.X + 2, e.Bounds.Y + 1, e.Bounds.Width - 4, e.Bounds.Height - 3);
            }
            myBrush.Dispose();

            // Draw selection rectangle
            e.DrawFocusRectangle();
        }

        private void lbSpecialty_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Don't save intitial de-select
            if (lbSpecialty.SelectedIndex < 0)
            {
                return;
            }

            // Prevent overflows
            if (lbSpecialty.SelectedIndex >= _sessionOptions.SpecialitiesList.Count)
            {
                return;
            }

            try
            {
                // The list box index matches SpecialitiesList only because Load added the names in
                // list order. Keep both orders the same.
                Speciality speciality = _sessionOptions.SpecialitiesList[lbSpecialty.SelectedIndex];
                _buildingSessionInfo.Speciality = speciality.SpecialityName;
                lbSubSpecialty.Items.Clear();
                foreach (String sub in speciality.SubSpecialitiesList)
                {
                    lbSubSpecialty.Items.Add(sub);
                }
                // The earlier speciality's sub-speciality goes, and OK waits for a new one.
                _buildingSessionInfo.SubSpeciality = null;
                btnOK.Enabled = false;
                CheckOk();
            }
            catch
            {
                // Speciallity not found
            }
        }

        private void lbSubSpecialty_SelectedIndexChanged(Object sender, EventArgs e)
        {
            _buildingSessionInfo.SubSpeciality = lbSubSpecialty.Text;
            CheckOk();
        }

        private void lbPeople_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Don't save intitial de-select
            if (lbPeople.SelectedIndex < 0)
            {
                return;
            }

            // Prevent overflows
            if (lbPeople.SelectedIndex >= _sessionOptions.ValidUsersList.Count)
            {
                return;
            }

            try
            {
                // Same index mapping as the specialities: lbPeople was filled in ValidUsersList
                // order.
                User userSelected = _sessionOptions.ValidUsersList[lbPeople.SelectedIndex];
                _buildingSessionInfo.FirstName = userSelected.FirstName;
                _buildingSessionInfo.SecondName = userSelected.SecondName;
                CheckOk();
            }
            catch
            {
            }
        }

        private void btnOK_Click(Object sender, EventArgs e)
        {
            // Only set on OK. After Cancel, CompletedSessionInfo stays null.
            CompletedSessionInfo = _buildingSessionInfo;
            Close();
        }

        private void btnCancel_Click(Object sender, EventArgs e)
        {
            Close();
        }

        private void btnDateMonth_Click(Object sender, EventArgs e)
        {
            // Convert the button text into numerals
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            DateTime result;
            // The month is stored as the culture's abbreviated name (MAR gives "Mar"), as the
            // constructor and Today store it, so TryDate never reads a numeric month. Text that
            // does not parse in the current culture is ignored.
            if (!DateTime.TryParseExact(button.Text, "MMM", CultureInfo.CurrentCulture, DateTimeStyles.None, out result))
            {
                return;
            }

            // Store the name
            _buildMonth = result.ToString("MMM");
            TryDate();
        }

        private void btnDateNum_Click(Object sender, EventArgs e)
        {
            // Build the number
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            BuildDay(button.Text);
        }

        private void tbSessionNum_TextChanged(Object sender, EventArgs e)
        {
            try
            {
                _buildingSessionInfo.SessionNumber = GetSafeFilename(tbSessionNum.Text);
                if (_buildingSessionInfo.SessionNumber != tbSessionNum.Text)
                {
                    // Assigning Text raises TextChanged again. The second pass finds the text
                    // already safe and stops, so this does not recurse further.
                    tbSessionNum.Text = _buildingSessionInfo.SessionNumber;
                    // Assigning Text puts the caret at the start, so it is moved back to the end
                    // for continued typing.
                    tbSessionNum.Select(tbSessionNum.Text.Length, 0);
                }
                CheckOk();
            }
            catch
            {
                // Not important.
            }
        }

        /// <summary>
        /// Make a filename from a string
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public String GetSafeFilename(String filename)
        {
            // Each invalid file-name character and each dot becomes "_", so "A/B.1" gives "A_B_1"
            // and the result holds no extension separator. Null input throws on Split.
            String withoutInvalidChars = String.Join("_", filename.Split(Path.GetInvalidFileNameChars()));
            return String.Join("_", withoutInvalidChars.Split('.'));
        }

        /// <summary> Number entry that shifts each new digit into the two-digit day </summary>
        private void BuildDay(String number)
        {
            // No day
            if (_buildDay == null)
            {
                // With no day yet, a single digit is zero-padded, so "7" becomes "07" and the
                // shift below always sees two characters.
                _buildDay = "0" + number;
                TryDate();
                return;
            }

            // Append the number
            _buildDay = _buildDay.Insert(2, number).Substring(1, 2);
            TryDate();
        }

        /// <summary> Convert the day and month into a date, if it fails that's ok </summary>
        private void TryDate()
        {
            DateTime date;
            // The month is a name, so the culture's order of numeric day and month does not
            // apply: "05/Mar/2024" is 5 March. An impossible day such as 31 with FEB fails here.
            if (DateTime.TryParse(_buildDay + "/" + _buildMonth + "/" + DateTime.Now.Year, out date))
            {
                tbDate.BackColor = Control.DefaultBackColor;
                // A date after now is taken to mean last year. On 10 January, picking 20 DEC gives
                // 20 December of the previous year. Today itself is never later than DateTime.Now,
                // so it stays in this year.
                if (date > DateTime.Now)
                {
                    date = date.AddYears(-1);
                }
                tbDate.Text = date.ToString("dd MMMM yyyy");
                // Stored with underscores, e.g. "05_March_2024", with the month name from the
                // current culture.
                _buildingSessionInfo.Date = date.ToString("dd_MMMM_yyyy");
                CheckOk();
                return;
            }

            // That's wrong.
            if (_buildDay != null)
            {
                tbDate.Text = _buildDay;
            }
            else
            {
                tbDate.Text = "-- ";
            }
            if (_buildMonth != null)
            {
                tbDate.Text += "/" + _buildMonth;
            }
            else
            {
                tbDate.Text += "/ - ";
            }
            tbDate.Text += "/" + DateTime.Now.Year;
            // On failure only the display changes, e.g. "31/Feb/2024" on red.
            // _buildingSessionInfo.Date keeps the last date that parsed.
            tbDate.BackColor = Color.PaleVioletRed;
        }

        /// <summary> Enable the OK button if all paramenters are okay </summary>
        private void CheckOk()
        {
            // The button is enabled only here, and turned off again only by a new speciality. An
            // empty session box gives an empty, non-null number, which passes.
            if (_buildingSessionInfo.FirstName == null || _buildingSessionInfo.SecondName == null)
            {
                return;
            }
            if (_buildingSessionInfo.SessionNumber == null)
            {
                return;
            }
            if (_buildingSessionInfo.Speciality == null || _buildingSessionInfo.SubSpeciality == null)
            {
                return;
            }
            btnOK.Enabled = true;
        }

        private void bntKeyboard_Click(Object sender, EventArgs e)
        {
            String path = "C:\\Program Files\\Common Files\\Microsoft Shared\\ink";
            String keyboardProgram = "TabTip.exe";
            String ProgrammToStart = System.IO.Path.Combine(path, keyboardProgram);
            if (keyboardProc != null)
                keyboardProc.Dispose();
            keyboardProc = Process.Start(ProgrammToStart);
            // Focus goes back to the session box so keys from the on-screen keyboard land there.
            tbSessionNum.Focus();
        }

        /// <summary>
        /// Saves the overlay settings to the imager settings
        /// and stores them on close 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSessionStart_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including Cancel and the window's close box, so the overlay
            // choices are saved even when no session is started. SelectedIndex may be -1 here.
            Imager.SampleNumOverlayColour = comboColour.SelectedIndex;
            Imager.SampleNumOverlayFontSizeIndx = comboTextSize.SelectedIndex;
            Imager.SampleNumOverlayPosition = (int)_OverlayPosn;
            Imager.Save();
        }
        #endregion

        private void btnToday_Click(Object sender, EventArgs e)
        {
            // Build the date based on now
            _buildDay = DateTime.Now.ToString("dd");
            // The culture's abbreviated name, as the month buttons store it.
            _buildMonth = DateTime.Now.ToString("MMM");
            TryDate();
        }

        private void rbSampleNumTL_CheckedChanged(Object sender, EventArgs e)
        {
            _OverlayPosn = SESSIONOVERLAYPOSITION.TOPLEFT;
        }

        private void rbSampleNumTR_CheckedChanged(Object sender, EventArgs e)
        {
            _OverlayPosn = SESSIONOVERLAYPOSITION.TOPRIGHT;
        }

        private void rbSampleNumBL_CheckedChanged(Object sender, EventArgs e)
        {
            _OverlayPosn = SESSIONOVERLAYPOSITION.BOTTOMLEFT;
        }

        private void rbSampleNumBR_CheckedChanged(Object sender, EventArgs e)
        {
            _OverlayPosn = SESSIONOVERLAYPOSITION.BOTTOMRIGHT;
        }

        private void rbSampleNumNone_CheckedChanged(Object sender, EventArgs e)
        {
            _OverlayPosn = SESSIONOVERLAYPOSITION.NONE;
        }

        public SESSIONOVERLAYPOSITION OverlayPosition
        {
            get
            {
                return _OverlayPosn;
            }
            set
            {
                _OverlayPosn = value;
                UIUpdateRadioSelection(_OverlayPosn);
            }
        }

        public Color OverlayColour
        {
            get
            {
                return (Color)comboColour.SelectedItem;
            }
        }

        public Int32 OverlayFontSize
        {
            get
            {
                // Items were added as boxed ints, so this unboxes directly. With nothing selected
                // the cast throws.
                return (Int32)comboTextSize.SelectedItem;
            }
        }

        public SESSIONOVERLAYSPEC Overlay
        {
            get
            {
                // String.Copy throws on null, so this needs a session number to have been typed
                // first.
                SESSIONOVERLAYSPEC spec = new SESSIONOVERLAYSPEC()
                {
                    OverlayColor = OverlayColour,
                    OverlayFontSize = OverlayFontSize,
                    Position = OverlayPosition,
                    SessionNumber = String.Copy(_buildingSessionInfo.SessionNumber)
                };
                return spec;
            }
        }
    }
    #endregion --- Methods ----------------------------------------------------------------
}

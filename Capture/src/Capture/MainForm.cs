/*
 * Runs a camera's live view, saves snapshots within a user-started session, and provides an
 * annotation mode over a frozen frame or a loaded JPEG. MainForm_Load reads settings, calibration,
 * session options and the licence. A BackgroundWorker then connects the camera and registers
 * Capture_Frame_Callback. Each frame is copied into the back buffer of the m_ImgDisp pair, the
 * buffers are swapped, and UpdateDisplay is posted to the UI thread. m_DispSemaphore is shared by
 * UpdateDisplay and SaveFile, so a save never reads the front buffer while a display update holds
 * it. Annotation mode clears IsUpdateDisplayOn, binds the display to the m_ImgAnnotated pair, and
 * leaving the mode binds the live pair again. Microns per pixel come from CurrentCalibration,
 * keyed by m_nCurrentZoom, or by -1 once a file has been loaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;


namespace Capture
{

    public partial class MainForm : Form
    {
        /// <summary>
        /// Every access returns the shared Model.TheImager instance, so the setting-backed
        /// properties below all read and write the same store.
        /// </summary>
        public Capture.Model.TheImager Imager { get { return Model.TheImager.Instance; } }

        #region Member Variables

        /// <summary>
        /// Created in MainForm_Load. Most camera handlers call m_CapMngr.Device(0) without checking
        /// m_CapMngr itself, so they rely on Load having run first.
        /// </summary>
        private ZENNERIO.CaptureManager m_CapMngr = null;
        /// <summary>
        /// MainForm_Load initialises this with Imager.MinZoom and Imager.MaxZoom and then loads it.
        /// Its SourceList fills the zoom step combo and maps a step to a zoom position. GetScale
        /// supplies microns per pixel for scale bars, measured lines and EXIF.
        /// </summary>
        private Calibration _calibration = new Calibration();
        public Calibration CurrentCalibration { get { return _calibration; } }

        private FormProgress FP = new FormProgress();

        private ZENNERIO.CaptureDevice.GrabCallbackDelegate m_GrabCallback;

        /// <summary>
        /// CaptureEvent is called once per displayed frame in Capture_Frame_Callback. UpdateDisplay
        /// reads FPS into lblStatusFPS, which the designer creates hidden.
        /// </summary>
        private FPSCounter m_FPSCounter;

        /// <summary>
        /// Both flags are read from Imager at load, passed to every frame copy, and written back to
        /// Imager when the form closes. Nothing in this form changes them in between.
        /// </summary>
        private bool m_bMirrorX = false;
        private bool m_bMirrorY = false;

        /// <summary>
        /// Ctrl+Q sets this flag and releasing Q clears it. Key-repeat KeyDown events while Q is
        /// held therefore save only one snapshot.
        /// </summary>
        private bool                _InhibitKeyboardRepeatForSnapshot = false;
        /// <summary>
        /// Set whenever an overlay is added or dragged. Cleared on entering annotation mode and
        /// after a successful annotated save. LeaveAnnotationMode offers to save only while it is
        /// true.
        /// </summary>
        private bool                _AnnotationHasChangedSinceLastSave = false;
        /// <summary>
        /// True from EnterAnnotationMode until LeaveAnnotationMode completes. While true, SaveFile
        /// saves the annotated buffer instead of the live front buffer.
        /// </summary>
        private bool                m_bIsAnnotating = false;

        /// <summary>
        /// The annotation tool chosen by the AnnotationControls buttons. displayPanel_MouseDown
        /// switches on it, and NONE makes clicks on the image add nothing. A scale bar resets it to
        /// NONE after one placement. The other tools keep it because _StickyAnnotationButtons is
        /// true.
        /// </summary>
        public ANNOTATIONTYPE       _AnnotationType = ANNOTATIONTYPE.NONE;
        /// <summary>
        /// Reset to 0 whenever an image is loaded for annotation and incremented after each
        /// successful annotated save.
        /// </summary>
        private int                 _AnnotationSaveIndex = 0;

        /// <summary>
        /// Filled from FormSessionStart when a session starts. It is reapplied after each snapshot
        /// and after leaving annotation mode. Ending a session sets its Position to NONE, so later
        /// ApplySessionAnnotation calls return early.
        /// </summary>
        private SESSIONOVERLAYSPEC  _SessionAnnotation;

        //Semaphore to prevent main acquisition callback thread
        //from updating display when annotating display
        System.Threading.Semaphore  m_DispSemaphore;

        /// <summary>
        /// Built on first need, and only when the capture manager reports at least one device. It
        /// is then reused for every later configuration dialog.
        /// </summary>
        private FormConfigCamera    m_FormConfig = null;
        /// <summary>
        /// Starts as a default instance and is replaced by the deserialised SessionOptions.xml when
        /// that loads. It is handed to FormSessionStart as the starting values for each new
        /// session.
        /// </summary>
        private SessionOptions      _loadedSessionOptions = new SessionOptions();

        /// <summary>
        /// Last known absolute zoom position. It is read back from the camera after zoom moves and
        /// set directly when a default or calibrated step is applied. It is the key passed to
        /// CurrentCalibration.GetScale for live images.
        /// </summary>
        public int                  m_nCurrentZoom = 0;

        /// <summary>
        /// Countdown driven by timerFootSwitchCorrector. A value of 0 or more is decremented each
        /// tick, and StopZooming runs on the tick that finds it at 0. Trace from the initial 0: the
        /// first tick stops zoom and leaves -1, and later ticks return at once. Ctrl+W and Ctrl+E
        /// start zooming only while it is exactly -1.
        /// </summary>
        private int                 _stopZoomingCountDown = 0;

        /// <summary>
        /// Created in the constructor and added over panelControlPanel in MainForm_Load.
        /// EnableAnnotationButtons and DisableAnnotationButtons show one panel and hide the other.
        /// </summary>
        private AnnotationControls  _AnnotationCtrl;
        /// <summary>
        /// While true, each tool other than the scale bar stays armed after placing an overlay, so
        /// repeated clicks add more of the same kind.
        /// </summary>
        private bool                _StickyAnnotationButtons = true;

            
        private bool _loadedFile = false;

        #endregion


        #region Constructor
        /// <summary>
        /// Settings are migrated before InitializeComponent and the later setting reads. The
        /// semaphore and the four empty image buffers exist before any handler can run.
        /// </summary>
        public MainForm()
        {
            // UpgradeRequired is true in a fresh settings file. Upgrade copies the previous
            // version's values, and saving the cleared flag makes this happen once per new
            // settings version.
            if (Properties.Settings.Default.UpgradeRequired)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpgradeRequired = false;
                Properties.Settings.Default.Save();
            }

            // Init GUI stuf
            InitializeComponent();

            // The initial and maximum count are both 1, so the semaphore acts as a mutex.
            // UpdateDisplay tries it without waiting; SaveFile waits for it.
            m_DispSemaphore = new System.Threading.Semaphore(1, 1);

            this.m_FPSCounter = new FPSCounter();

            // Each array is a double-buffer pair indexed by displayPanel.BackBuffer(). The buffers
            // stay empty until Create is called. EnterAnnotationMode tests Width() > 0 to tell
            // whether a frame has arrived.
            m_ImgDisp[0] = new ZENNERIO.ImgDisp();
            m_ImgDisp[1] = new ZENNERIO.ImgDisp();
            m_ImgAnnotated[0] = new ZENNERIO.ImgDisp();
            m_ImgAnnotated[1] = new ZENNERIO.ImgDisp();

            _loadedSessionOptions = new SessionOptions();
            _AnnotationCtrl = new AnnotationControls();
        }
        #endregion

        #region Member variables
        /// <summary>
        /// Cleared on the connection worker and during saves and annotation, and read by the frame
        /// callback. The volatile keyword makes each read see the latest write from any thread.
        /// </summary>
        private volatile bool m_bUpdateDisplay = true;

        /// <summary>
        /// Always device index 0, which is the same device the connection code configures and
        /// starts grabbing from.
        /// </summary>
        public ZENNERIO.CaptureDevice Camera
        {
            get { return m_CapMngr.Device(0); }
        }

        public ZENNERIO.DisplayPanel Display
        {
            get
            {
                return displayPanel;
            }
        }

        public ZENNERIO.ImgDisp[] m_ImgDisp = new ZENNERIO.ImgDisp[2];
        public ZENNERIO.ImgDisp[] m_ImgAnnotated = new ZENNERIO.ImgDisp[2];

        /// <summary>
        /// The gate checked by Capture_Frame_Callback. While false, incoming frames are dropped
        /// before they touch either display buffer.
        /// </summary>
        public bool IsUpdateDisplayOn
        {
            get
            {
                return m_bUpdateDisplay;
            }
            set
            {
                m_bUpdateDisplay = value;
            }
        }

        /// <summary>
        /// Null means no session is active. It gates the Start Session button, makes SaveSnapshot a
        /// no-op, and decides whether SaveFile burns the session overlay into a live snapshot.
        /// </summary>
        public SessionInfo _sessionInfo{ get; set; }



        /// <summary>
        /// Each setter writes through to Imager and saves immediately, so any assignment, including
        /// one from FormScaleBarOptions, persists at once.
        /// </summary>
        public float ScaleBarLength
        {
            get { return Imager.AnnotateScaleBarLength; }
            set
            {
                Imager.AnnotateScaleBarLength = value;
                Imager.Save();
            }
        }

        public int ScaleBarFontSize
        {
            get { return Imager.AnnotateScaleFontSizeSelection; }
            set
            {
                Imager.AnnotateScaleFontSizeSelection = value;
                Imager.Save();
            }
        }

        /// <summary>
        /// Imager stores the placement as an int, so the getter and setter cast between that int
        /// and the PLACEMENT enum.
        /// </summary>
        public ZENNERIO.OverlayScaleBar.PLACEMENT ScaleBarPlacement
        {
            get { return (ZENNERIO.OverlayScaleBar.PLACEMENT)Imager.AnnotateScalePlacement; }
            set
            {
                Imager.AnnotateScalePlacement = (int) value;
                Imager.Save();
            }
        }

        /// <summary>
        /// Same int-backed pattern as placement. displayPanel_MouseDown reads this to choose the
        /// unit conversion for a new scale bar.
        /// </summary>
        public ZENNERIO.Overlay.SCALEUNITS ScaleBarUnits
        {
            get { return (ZENNERIO.Overlay.SCALEUNITS) Imager.ScaleBarUnit; }
            set
            {
                Imager.ScaleBarUnit = (int) value;
                Imager.Save();
            }
        }

        /// <summary>
        /// The getter seeds tsComboUnits.SelectedIndex at load, and the combo handler casts the
        /// index straight back to this enum. The code therefore relies on SCALEUNITS integer values
        /// matching the combo item order: cm, mm, µm.
        /// </summary>
        public ZENNERIO.Overlay.SCALEUNITS AnnotationUnits
        {
            get { return (ZENNERIO.Overlay.SCALEUNITS) Imager.AnnotateUnitSelection; }
            set
            {
                int nValue = (int) value;
                Trace.WriteLine("Set Annotation units " + value.ToString() + " " + nValue.ToString() );
                Imager.AnnotateUnitSelection = nValue;
                Imager.Save();
            }
        }

        /// <summary>
        /// When true, a new scale bar is drawn white on black instead of black on white.
        /// </summary>
        public bool InvertScaleBar
        {
            get { return Imager.InvertScaleBar; }
            set
            {
                Imager.InvertScaleBar = value;
                Imager.Save();
            }

        }

        public bool HasScaleBarBackground
        {
            get { return Imager.ScaleBarBackground; }
            set
            {
                Imager.ScaleBarBackground = value;
                Imager.Save();
            }
        }
        #endregion


        #region Event Handlers

        /// <summary>
        /// Reads SessionOptions.xml from the executable's folder. It returns false if the folder is
        /// missing or any exception occurs, such as a missing file or bad XML, and then keeps the
        /// current _loadedSessionOptions. Failures are logged, not shown.
        /// </summary>
        private bool LoadSessionOptions()
        {
            bool bOk = true;

            try
            {
                XmlSerializer serializer = new XmlSerializer(_loadedSessionOptions.GetType());

                String szPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);

                if (!System.IO.Directory.Exists(szPath))
                    return false;

                using (System.IO.StreamReader reader = new System.IO.StreamReader(szPath + "\\SessionOptions.xml"))
                {
                    _loadedSessionOptions = (SessionOptions)serializer.Deserialize(reader);

                    reader.Close();
                }
            }
            catch (System.Exception ex)
            {
                EventLogger.LogMsg("Exception caught in ProcessHandler:" + ex.Message, EventLogger.EVENTTYPE.ERROR);
                bOk = false;
            }
            return bOk;
        }

        /// <summary>
        /// Writes the current options back to SessionOptions.xml in the executable's folder,
        /// creating the folder first if needed. A null options object or any exception is reported
        /// with a message box and returns false.
        /// </summary>
        private bool SaveSessionOptions()
        {
            bool bOk = true;

            if (_loadedSessionOptions == null)
            {
                MessageBox.Show("No session data loaded to be saved!");
                return false;
            }

            try
            {
                XmlSerializer serializer = new XmlSerializer(_loadedSessionOptions.GetType());

                String szPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                if (!System.IO.Directory.Exists(szPath))
                    System.IO.Directory.CreateDirectory(szPath);

                System.IO.StreamWriter writer = new System.IO.StreamWriter(szPath + "\\SessionOptions.xml");

                serializer.Serialize(writer, _loadedSessionOptions);

                writer.Close();
            }
            catch (System.Exception exc)
            {
                MessageBox.Show("A problem occured whilst attempting to save the session settings:" + exc.Message);
                return false;
            }
            return bOk;
        }

        /// <summary>
        /// The order matters. Imager.Load must come before calibration, which needs MinZoom and
        /// MaxZoom, and calibration must load before UpdateZoomSteps reads its SourceList. The
        /// licence check runs before any camera work. A failed check posts Close and returns, so
        /// the camera is never connected.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Imager.Load();
            CurrentCalibration.Initialise(Imager.MinZoom, Imager.MaxZoom);
            CurrentCalibration.Load();

            UpdateZoomSteps();
            // Made before the logger's message box, where timerFootSwitchCorrector ticks into it.
            m_CapMngr = new ZENNERIO.CaptureManager();
            // Diagnostics is toggled by Ctrl+Shift+D in ProcessCmdKey. The logger is started only
            // here, so a change takes effect on the next start.
            if (Imager.Diagnostics > 0)
                EventLogger.StartLogger();

            tssSaveLocation.Text = string.Empty;
            EventLogger.LogMsg("v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                EventLogger.EVENTTYPE.INFO);

            m_bMirrorX = Imager.MirrorX;
            m_bMirrorY = Imager.MirrorY;
            displayPanel.MouseWheelZoom = false;

            EventLogger.LogMsg("Try loading session information", EventLogger.EVENTTYPE.INFO);
            // Both outcomes are logged, so the log shows whether session defaults came from the
            // XML file or from a fresh SessionOptions.
            if (LoadSessionOptions())
                EventLogger.LogMsg("Session information successfully loaded", EventLogger.EVENTTYPE.WARN);
            else
                EventLogger.LogMsg("Session information not loaded", EventLogger.EVENTTYPE.WARN);

            EventLogger.LogMsg("Creating Capture Manager...", EventLogger.EVENTTYPE.INFO);

            // A failed Create is only logged. Load carries on, and the connection worker later
            // finds no camera and offers a retry.
            if (m_CapMngr.Create() == true)
                EventLogger.LogMsg("Capture Manager created OK", EventLogger.EVENTTYPE.INFO);
            else
                EventLogger.LogMsg("Capture Manager creation failed", EventLogger.EVENTTYPE.ERROR);

            //Add the Annotation panel to the left split control panel and
            //position it in the same place as the control panel
            splitContainer1.Panel1.Controls.Add(_AnnotationCtrl);

            // The annotation panel takes the control panel's position and size so the two can be
            // swapped in place. It starts hidden until annotation mode begins.
            _AnnotationCtrl.Location = panelControlPanel.Location;
            _AnnotationCtrl.Size = panelControlPanel.ClientSize;
            _AnnotationCtrl.Visible = false;
            //attach event handler
            _AnnotationCtrl.btnUndoLast.Click += btnAnnotate_Undo_Click;
            _AnnotationCtrl.btnClear.Click += btnAnnotate_Clear_Click;
            _AnnotationCtrl.btnMeasure.Click += btnAnnotate_MeasuredLine_Click;
            _AnnotationCtrl.btnScaleBar.Click += btnAnnotate_ScaleBar_Click;
            _AnnotationCtrl.btnSectionAdd.Click += btnAnnotate_Section_Click;
            _AnnotationCtrl.btnArrow.Click  += btnAnnotate_Arrow_Click;
            _AnnotationCtrl.btnLine.Click += btnAnnotate_Line_Click;
            _AnnotationCtrl.btnCircle.Click += btnAnnotate_Circle_Click;
            _AnnotationCtrl.btnRectangle.Click += btnAnnotate_Rectangle_Click;
            _AnnotationCtrl.btnText.Click += btnAnnotate_Text_Click;
            _AnnotationCtrl.btnSave.Click += btnAnnotate_Save_Click;

            //Init combos etc

            InitAnnotationUI();

            //Thumb click callback
            thumbNailImageStrip1.ThumbClickHandler = new
                ThumbNailImageStrip.ThumbClickedHandler(ThumbClickHandler);

            //Check the license file and do a license check if there is no valid lic found
            MacroimagerLicManager.RefreshLicInfo(MacroimagerLicManager.GetMachineCode());

            // Unlicensed: the licence dialog is shown, and a second failure closes the form.
            // Licensed with an evaluation licence: the dialog is shown for information, but Load
            // continues whatever the user does there.
            if (MacroimagerLicManager.IsLicensed() == false)
            {
                // Under Mono a form closed inside its own Load is disposed before it is shown,
                // which throws: the close is posted to run once the form is up.
                if (DoLicenseCheck() == false)
                {
                    BeginInvoke(new MethodInvoker(Close));
                    return;
                }
            }
            else
            {
                if (MacroimagerLicManager.IsEvaluationLicense())
                    DoLicenseCheck();
            } 

            //Initialise the Zoom Increment to the selected units
            int nSelectedUnits = (int) AnnotationUnits;
            // Setting SelectedIndex raises tsComboUnits_SelectedIndexChanged. That handler writes
            // the same value back through AnnotationUnits, so Imager.Save runs once here.
            tsComboUnits.SelectedIndex = nSelectedUnits;

            // Non-desktop builds show the progress form and pump messages so it paints, then
            // connect on a BackgroundWorker. The worker's completion handler calls UpdateGUI.
            // Desktop builds skip the camera and call UpdateGUI directly, which leaves camera
            // controls disabled.
            if (MacroimagerLicManager.IsDesktopVersion() == false)
            {
                //Connect and setup camera
                FP.Show();
                FP.BringToFront();
                Application.DoEvents();

                EventLogger.LogMsg("Starting camera connection thread...", EventLogger.EVENTTYPE.INFO);
                BackgroundWorker bgWorker = new BackgroundWorker();
                bgWorker.DoWork += new DoWorkEventHandler(BGWorkerConnect_DoWork);
                bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BGWorkerConnect_RunWorkerCompleted);
                bgWorker.RunWorkerAsync();
                EventLogger.LogMsg("Started camera connection thread ok", EventLogger.EVENTTYPE.INFO);
            }
            else
                UpdateGUI();
        }

        /// <summary>
        /// Adds one entry per calibration point, labelled from 1, so combo index i is SourceList
        /// index i. For example, three points give "1", "2", "3", and picking "2" selects
        /// SourceList[1]. It runs at load and again after the calibration dialog closes.
        /// </summary>
        private void UpdateZoomSteps()
        {
            cbZoomStep.Items.Clear();
            cbZoomStep.ResetText();

            if (_calibration.SourceList != null)
            {
                int n = 0;
                foreach (System.Drawing.PointF p in _calibration.SourceList)
                {
                    n++;
                    cbZoomStep.Items.Add(n.ToString());
                }
            }
        }

        /// <summary>
        /// Closing is refused while the calibration dialog is open; Dlg_Closed clears dlg.
        /// Otherwise the cameras are closed first. Mirror flags and annotation choices are then
        /// copied into Imager and saved, recent annotation texts are stored, and the logger is
        /// stopped last so the earlier messages are still written.
        /// </summary>
        void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (dlg != null)
            {
                e.Cancel = true;
                return;
            }

            EventLogger.LogMsg("MainForm_FormClosing() Closing App...", EventLogger.EVENTTYPE.INFO);
            m_CapMngr.CloseAllCameras();

            Thread.Sleep(100);
            timerStatsUpdate.Enabled = false;

            Imager.MirrorX = m_bMirrorX;
            Imager.MirrorY = m_bMirrorY;
            // The selection reads are guarded. If any of them throws, a message warns that
            // defaults will be used, but Imager.Save below still runs with whatever was assigned
            // before the throw.
            try
            {
                //store the font size current UI value
                Imager.AnnotateFontSizeSelection = tscomboFontSize.SelectedIndex;
                Imager.AnnotateLineSizeSelection = tsComboLine.ComboBox.SelectedIndex;
                Imager.AnnotateColorSelection = tscomboColour.ComboBox.SelectedIndex;
                Imager.AnnotateFontBold = tsbtnFontBold.Checked;
            }
            catch
            {
                EventLogger.LogMsg("Unable to save Annotation options to appsettings", EventLogger.EVENTTYPE.ERROR);
                MessageBox.Show("Unable to save Annotation options, defaults will be used next time.");
            }
            Imager.Save();

            if(_AnnotationCtrl != null)
            {
                //Store recently used drag drop text.
                EventLogger.LogMsg("Saving Annotation recent text options to file", EventLogger.EVENTTYPE.INFO);
                _AnnotationCtrl.SaveRecentText();
            }

            EventLogger.LogMsg("Closing App", EventLogger.EVENTTYPE.INFO);
            EventLogger.StopLogger();
            Thread.Sleep(100);
        }

        /// <summary>
        /// Restores the stored display interpolation mode and ignores any failure. The camera
        /// configuration form is built here once a device exists.
        /// </summary>
        private void InitialUI_Update()
        {
            try
            {
                displayPanel.InterpolationMode = (System.Drawing.Drawing2D.InterpolationMode)Imager.DisplayQualityMode;
            }
            catch { }
            // Create user config form with initial checkbox state disabled
            if ((m_FormConfig == null) && (m_CapMngr.NumDevices() > 0))
                m_FormConfig = new FormConfigCamera(m_CapMngr.Device(0), false);
        }

        /// <summary>
        /// Refreshes enabled states from connection and licence. Desktop builds are always treated
        /// as disconnected. Calibrate and Load depend on licence modules, not on the camera. Start
        /// Session is enabled only when connected and no session is active.
        /// </summary>
        private void UpdateGUI()
        {
            bool bIsConnected = m_CapMngr.IsConnected();
            if (MacroimagerLicManager.IsDesktopVersion())
                bIsConnected = false;

            btnBrightnessDown.Enabled = bIsConnected;
            btnBrightnessUp.Enabled = bIsConnected;
            btnFocusMinus.Enabled = bIsConnected;
            btnFocusPlus.Enabled = bIsConnected;
            btnIn.Enabled = bIsConnected;
            btnOut.Enabled = bIsConnected;
            btnZoomDefault.Enabled = bIsConnected;
            cbAutoBrightness.Enabled = bIsConnected;
            cbFocusAuto.Enabled = bIsConnected;
            cbZoomStep.Enabled = bIsConnected;

            //check licensing module
            btnCalibrate.Enabled = MacroimagerLicManager.HasCalibrationModule();
            btnLoad.Enabled = (MacroimagerLicManager.HasAnnotationModule() ||  MacroimagerLicManager.IsDesktopVersion());

            if (bIsConnected == true)
            {
                this.Text = "Macro Imager - Live";

                if (_sessionInfo == null)
                   btnStartSession.Enabled = true;
                else
                    btnStartSession.Enabled = false;
                btnSnapshot.Text = "Capture Snapshot";
                StatusStripLabel.Text = "Connected";
            }
            else
            {
                this.Text = "Macro Imager - No Camera";

                btnStartSession.Enabled = false;
                StatusStripLabel.Text = "Unable to connect to camera";
            }

            // Sequence count display
            if (displayPanel != null)
            {
                lblSeqCount.Text = "";
            }
        }

        /// <summary>
        /// Shows the licence dialog modally and then asks the licence manager again. The result
        /// reflects the licence state after the dialog closes, not the dialog's own result.
        /// </summary>
        private bool DoLicenseCheck()
        {
            FormLicense diag = new FormLicense(MacroimagerLicManager.GetMachineCode());
            diag.ShowDialog();

            if (MacroimagerLicManager.IsLicensed())
                return true;

            return false;
        }

        // Connect to camera in background
        private void BGWorkerConnect_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the BackgroundWorker thread. Display updates are switched off for the whole
            // attempt and are switched back on only in BGWorkerConnect_RunWorkerCompleted.
            if (m_CapMngr == null)
                return;

            // Keep connecting until connected or user cancels
            bool Cont = true;

            // Do not update the display until the connection has completed
            IsUpdateDisplayOn = false;

            // Each pass refreshes the camera list. With more than one camera, DoCamSelector picks
            // the index; otherwise index 0 is tried. A failed connect asks Retry/Cancel, and only
            // Cancel ends the loop without a camera.
            while (Cont == true)
            {
                // Update camera list
                EventLogger.LogMsg("Updating camera list.", EventLogger.EVENTTYPE.INFO);
                m_CapMngr.UpdateCameraList();

                // Get camera list length
                int nNumCams = m_CapMngr.m_CameraInfos.Count;
                EventLogger.LogMsg("Camera List length:" + nNumCams.ToString(), EventLogger.EVENTTYPE.INFO);

                //connect to camera (added for multiple cam support)
                int nCamToConnect_Index = 0;
                if (nNumCams > 1)
                    nCamToConnect_Index = m_CapMngr.DoCamSelector();

                EventLogger.LogMsg("Connecting to camera " + nCamToConnect_Index.ToString(), EventLogger.EVENTTYPE.INFO);
                if (m_CapMngr.ConnectToCamera(nCamToConnect_Index) == true)
                {
                    EventLogger.LogMsg("Connected to camera ok.", EventLogger.EVENTTYPE.INFO);

                    // Load settings from appconfig
                    EventLogger.LogMsg("Loading Camera settings.", EventLogger.EVENTTYPE.INFO);
                    m_CapMngr.Device(0).LoadCamSettings(1);   //force always 8 bit output

                    // Start live capture
                    EventLogger.LogMsg("Starting acq.", EventLogger.EVENTTYPE.INFO);
                    // The delegate is held in m_GrabCallback so it stays referenced for as long as
                    // the device may call it.
                    m_GrabCallback = new ZENNERIO.CaptureDevice.GrabCallbackDelegate(Capture_Frame_Callback);

                    // The callback is registered before StartGrab so the first frame already has a
                    // handler. A failure in either step is only logged or shown. Cont still
                    // becomes false because the connection itself succeeded.
                    if (m_CapMngr.Device(0).RegisterGrabCallback(m_GrabCallback, this) == true)
                    {
                        if (m_CapMngr.Device(0).StartGrab() == false)
                        {
                            EventLogger.LogMsg("Acquisition start failed.", EventLogger.EVENTTYPE.WARN);
                            MessageBox.Show("Something went wrong whilst trying to start acquisition.");
                        }
                        else
                        {
                            EventLogger.LogMsg("StartGrab returned OK.", EventLogger.EVENTTYPE.INFO);
                        }
                    }
                    else
                        EventLogger.LogMsg("RegisterGrabCallback start failed.", EventLogger.EVENTTYPE.WARN);

                    Cont = false;
                }
                else
                {
                    EventLogger.LogMsg("ConnectToCamera returned false.", EventLogger.EVENTTYPE.INFO);
                    // Ask user if retry is required
                    if (DialogResult.Retry == MessageBox.Show("No camera detected!", "Connection Problem", MessageBoxButtons.RetryCancel))
                    {
                        EventLogger.LogMsg("UserControl selected retry connection....", EventLogger.EVENTTYPE.INFO);
                        Cont = true;
                    }
                    else
                    {
                        EventLogger.LogMsg("UserControl selected abort connection....", EventLogger.EVENTTYPE.INFO);
                        Cont = false;
                    }
                }
            }

            EventLogger.LogMsg("BGWorkerConnect_DoWork completed.", EventLogger.EVENTTYPE.INFO);

        }

        // Connecting to camera completed
        private void BGWorkerConnect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised after DoWork finishes. If DoWork threw, the error is shown and the method
            // returns early, so UpdateGUI is skipped and IsUpdateDisplayOn stays false.
            FP.Hide();

            if (e.Error != null)
            {
                MessageBox.Show("Opps. A problem occured during connection:" + e.Error.Message);
                return;
            }

            UpdateGUI();
            
            //Get initial zoom state and initialise controls
            if (m_CapMngr.NumDevices() > 0)
            {
                if (m_CapMngr.Device(0) == null)
                    return;

                if (m_CapMngr.Device(0) != null)
                {
                    // The default zoom is clamped to [MinZoom, MaxZoom]. For example, with Min
                    // 100, Max 400 and Default 500, Min(400, 500) = 400 and Max(400, 100) = 400,
                    // so the camera starts at 400.
                    int nInitialZoom = Math.Min(Imager.MaxZoom, Imager.DefaultZoom);
                    nInitialZoom = Math.Max(nInitialZoom, Imager.MinZoom);
                    m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, nInitialZoom);
                    m_nCurrentZoom = nInitialZoom;

                    //Get initial camera focus state and initialise controls
                    int nFocusAuto = 0;
                    // The camera's autofocus state is mirrored into the checkbox. If this changes
                    // Checked, cbFocusAuto_CheckedChanged runs, writes the same state back and
                    // sets the manual focus buttons to match.
                    m_CapMngr.Device(0).GetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_FOCUS_AUTO_ACT, ref nFocusAuto);
                    cbFocusAuto.Checked =  (nFocusAuto == 1);
                }
            }

            InitialUI_Update();

            // Display updates start only after the zoom, focus and configuration setup above is
            // done. Frames arriving earlier are dropped by the callback.
            IsUpdateDisplayOn = true;
        }

        // Update statusbar resolution
        private delegate void delegateUpdateDisplay();

        /// <summary>
        /// Runs on the UI thread via BeginInvoke. WaitOne(0) does not block: while SaveFile holds
        /// the semaphore this update is skipped, and the next frame posts another. The resolution
        /// label is read from buffer 0.
        /// </summary>
        private void UpdateDisplay()
        {
            // update display callback
            if (m_DispSemaphore.WaitOne(0))
            {
                displayPanel.Invalidate();
                lblStatusResolution.Text = m_ImgDisp[0].Width().ToString();
                lblStatusResolution.Text += "x";
                lblStatusResolution.Text += m_ImgDisp[0].Height().ToString();

                lblStatusFPS.Text = m_FPSCounter.FPS.ToString("F0") + "FPS";
                m_DispSemaphore.Release();
            }
        }

        // Callback function for frame ready from camera (clear capture buffer)

        public void Capture_Frame_Callback(ref ZENNERIO.CaptureDevice.CBDATA mStruct)
        {
            // Called by the capture device with each frame. Frames narrower or shorter than 16
            // pixels are ignored. Only 1- or 3-channel frames are handled, and any other channel
            // count falls through the switch untouched.
            int nImgWidth = mStruct.CapImg.nWidth;
            int nImgHeight = mStruct.CapImg.nHeight;

            int nChannels = mStruct.CapImg.nChannels;

            if ((nImgWidth < 16) || (nImgHeight < 16))
                return;

            switch (nChannels)
            {
                case 1: // 8 bits
                case 3:
                    // This check comes after the size filter but before any buffer work. While
                    // connecting, saving or annotating, m_ImgDisp keeps the last frame, which
                    // EnterAnnotationMode then copies.
                    if (IsUpdateDisplayOn == false) return;
                            
                    // Both display buffers are always created with 3 channels at the incoming
                    // size. A size change, including the very first frame, recreates and rebinds
                    // both buffers under the display lock and refits the zoom.
                    if (!m_ImgDisp[0].IsSameSize(nImgWidth, nImgHeight, 3))
                    {
                        m_ImgDisp[0].Create(nImgWidth, nImgHeight, 3);
                        m_ImgDisp[1].Create(nImgWidth, nImgHeight, 3);

                        displayPanel.LockImage();
                        displayPanel.SetBuffer(1, m_ImgDisp[1].m_Bitmap);
                        displayPanel.SetBuffer(0, m_ImgDisp[0].m_Bitmap);
                        displayPanel.ReleaseImage();

                        displayPanel.ZoomToFit();
                    }

                    // Frames are written only into the back buffer, while the panel paints the
                    // other one. The swap under the lock then makes the new frame visible.
                    int nBackBuffer = displayPanel.BackBuffer();

                    // A MonoMode of 1 converts mStruct to grey in place before the copy, so the
                    // display and any later save are grey.
                    if (Imager.MonoMode == 1)
                        ZENNERIO.ImgDisp.ConvertToGrey(ref mStruct);

                    m_ImgDisp[nBackBuffer].Copy(ref mStruct, m_bMirrorX, m_bMirrorY);

                    displayPanel.LockImage();
                    displayPanel.SwapBuffers();
                    displayPanel.ReleaseImage();
                    this.m_FPSCounter.CaptureEvent();
                    // Marshals UpdateDisplay to the UI thread and waits up to 200 ms for it to
                    // finish, which keeps the callback from running far ahead of the display. If
                    // the UI is busy, the wait times out and the callback returns anyway.
                    this.BeginInvoke(new delegateUpdateDisplay(UpdateDisplay)).AsyncWaitHandle.WaitOne(200);

                    break;
            }
        }




        /// <summary>
        /// Restores the window state before showing the form modally, since the same form instance
        /// is reused for every later call.
        /// </summary>
        private void btnConfigureCamera_Click(object sender, EventArgs e)
        {
            // Init form for saving
            if ((m_FormConfig == null) && (m_CapMngr.NumDevices() > 0))
                m_FormConfig = new FormConfigCamera(m_CapMngr.Device(0), false);
            // Without a camera there is nothing to configure.
            if (m_FormConfig == null)
                return;

            // Show the user camera configuration form
            m_FormConfig.WindowState = FormWindowState.Normal;
            m_FormConfig.ShowDialog();
        }

        /// <summary>
        /// Only an OK result with non-null session info starts a session. SessionStarted enables
        /// Annotate, but the line at the end disables it again, so Annotate stays off until the
        /// first snapshot re-enables it.
        /// </summary>
        private void btnStartSession_Click(object sender, EventArgs e)
        {
            FormSessionStart sessionStartForm = new FormSessionStart(_loadedSessionOptions);

            if (sessionStartForm.ShowDialog() == DialogResult.OK)
            {
                if (sessionStartForm.CompletedSessionInfo != null)
                {
                    _sessionInfo = sessionStartForm.CompletedSessionInfo;
                    SessionStarted();
                    
                    //Get the session overlay spec - this will also have been 
                    //populated by the session creation form.
                    _SessionAnnotation = sessionStartForm.Overlay;
                    ApplySessionAnnotation(_SessionAnnotation);

                    btnAnnotate.Enabled = false;
                }
            }
        }


        //applies overlay text based on the spec for it supplied
        private void ApplySessionAnnotation(SESSIONOVERLAYSPEC spec)
        {
            // Returns without touching overlays when no position is set or the session number is
            // null or empty. Otherwise the text is the session number plus the file sequence
            // number padded to three digits, for example "S1 #007" for sequence 7.
            if (spec.Position == SESSIONOVERLAYPOSITION.NONE)
                return;

            if (spec.SessionNumber == null)
                return;
           
            if (spec.SessionNumber.Length == 0)
                return;

            string szString = spec.SessionNumber + " #" + Imager.FileSeqNumber.ToString("D3");

            ZENNERIO.Overlay overlay = new ZENNERIO.OverlayText(szString);
            overlay.Color = spec.OverlayColor;
            overlay.FontSize = spec.OverlayFontSize;

            Point pt = new Point(0, 0);

            try
            {
                Font Font1 = new Font("Arial", overlay.FontSize, System.Drawing.FontStyle.Regular);
                SolidBrush brush = new SolidBrush(overlay.Color);
                //measure the size of the text for positioning in the corners
                Graphics g = CreateGraphics();
                SizeF textSize = g.MeasureString(szString, Font1);
                g.Dispose();
                Font1.Dispose();
                brush.Dispose();

                // Image size is read under the display lock. If displayPanel.Image is null, the
                // exception lands in the empty catch and the existing overlays stay as they are.
                displayPanel.LockImage();
                int ImageWidth = displayPanel.Image.Width;
                int ImageHeight = displayPanel.Image.Height;
                displayPanel.ReleaseImage();

                // Corners are in image pixels with a one-pixel inset. For a 1024x768 image and
                // text measured at 120x20, BOTTOMRIGHT gives (1024-1-120, 768-1-20) = (903, 747).
                // Text is measured with the form's Graphics, not the image's.
                switch (spec.Position)
                {
                    case SESSIONOVERLAYPOSITION.TOPLEFT:
                        {
                            pt = new Point(0, 0);
                            break;
                        }
                    case SESSIONOVERLAYPOSITION.TOPRIGHT:
                        {
                            pt = new Point(ImageWidth - 1 - (int)textSize.Width, 0);
                            break;
                        }
                    case SESSIONOVERLAYPOSITION.BOTTOMLEFT:
                        {
                            pt = new Point(0, ImageHeight - 1 - (int)textSize.Height);
                            break;
                        }
                    case SESSIONOVERLAYPOSITION.BOTTOMRIGHT:
                        {
                            pt = new Point(ImageWidth - 1 - (int)textSize.Width, ImageHeight - 1 - (int)textSize.Height);
                            break;
                        }          
                }

                // Clears every overlay before adding the session text, so this always leaves
                // exactly one overlay on the display.
                displayPanel.OverlayClear();
                displayPanel.OverlayAddPixel(overlay, pt);
            }
            catch{ }
            
        }


        /// <summary>
        /// Creates the session folder, plus the backup folder when backups are enabled. If either
        /// fails, the error is shown and the buttons are left unchanged. On success, snapshot and
        /// end are enabled, start is disabled, and Annotate follows the licence.
        /// </summary>
        public void SessionStarted()
        {
            string szPath ;

            //see if we are also going to save to backup location
            try
            {
                szPath = FileIOTools.CreateSessionDirectory(_sessionInfo);
                if (Imager.EnableBackupPath)
                {
                    FileIOTools.CreateSessionBackupDirectory(_sessionInfo);
                }
            }
            catch(System.Exception exc)
            {
                MessageBox.Show("Unable to create save directory: " + exc.Message);
                return;
            }

            if (szPath != null)
                tssSaveLocation.Text = szPath;

            btnSnapshot.Enabled = true;
            btnSessionDone.Enabled = true;
            btnStartSession.Enabled = false;
            btnAnnotate.Enabled = MacroimagerLicManager.HasAnnotationModule();
        }

        /// <summary>
        /// Resets the UI to the no-session state and clears the thumbnails. Setting Position to
        /// NONE makes later ApplySessionAnnotation calls return early, and OverlayClear removes the
        /// text already shown.
        /// </summary>
        private void btnSessionDone_Click(object sender, EventArgs e)
        {
            btnSnapshot.Enabled = false;
            btnStartSession.Enabled = true;
            btnSessionDone.Enabled = false;
            tssSaveLocation.Text = string.Empty;
            thumbNailImageStrip1.Clear();
            _sessionInfo = null;

            //kill any overlay annotation
            _SessionAnnotation.Position = SESSIONOVERLAYPOSITION.NONE;
            displayPanel.OverlayClear();
            btnAnnotate.Enabled = false;
        } 

        private void btnSnapshot_Click(object sender, EventArgs e)
        {
            SaveSnapshot();
        }


        /// <summary>
        /// Does nothing without a session. Live updates are paused so the callback cannot overwrite
        /// buffers during the save. The session overlay is rebuilt afterwards from the current
        /// Imager.FileSeqNumber, and Annotate is re-enabled per licence because a saved image now
        /// exists.
        /// </summary>
        private void SaveSnapshot()
        {
            if (_sessionInfo == null)
                return;

            IsUpdateDisplayOn = false;
            btnSnapshot.Text = "SAVING...";
            btnSnapshot.Enabled = false;

            //Form the save string (don't need to set a filename for it)
            String szBackupFilename = null;
            // FileIOTools builds both paths from the session info. The backup path is made only
            // when Imager.EnableBackupPath is set, and SaveFile skips the backup when it is null.
            String szFilename = FileIOTools.FormSaveString(_sessionInfo, false);

            if (Imager.EnableBackupPath)
                szBackupFilename = FileIOTools.FormSaveString(_sessionInfo, true);

            SaveFile(szFilename, true, szBackupFilename);
            ApplySessionAnnotation(_SessionAnnotation);

            btnSnapshot.Enabled = true;
            btnSnapshot.Text = "Capture Snapshot";
            IsUpdateDisplayOn = true;
            btnAnnotate.Enabled = MacroimagerLicManager.HasAnnotationModule();
        }


        /// <summary>
        /// Both paths are checked before the semaphore is taken, so an early false return leaves it
        /// untouched. The front buffer is 1 - BackBuffer(): for example, BackBuffer 0 means buffer
        /// 1 is the one on screen and is saved.
        /// </summary>
        private bool SaveFile(String szFilename, bool bAddToThumbnails, String szBackupFilename)
        {
            //Check that directories are valid and slash-dot terminated
            if (!FileIOTools.VerifySavePath(szFilename))
                return false;

            if (szBackupFilename != null)
            {
                if (!FileIOTools.VerifySavePath(szBackupFilename))
                return false;
            }

            m_DispSemaphore.WaitOne();          //Wait for display to be updated before we copy data to disk

            int nBufferUsed = 1 - displayPanel.BackBuffer();
            Bitmap bitmapToSave = m_ImgDisp[nBufferUsed].m_Bitmap;

            //Render the current overlay to the bitmap before saving
            if (m_bIsAnnotating == true)
            {
                // In annotation mode the overlays are rendered into m_ImgAnnotated[0]'s bitmap,
                // which is saved instead of the live frame. Outside annotation, the session
                // overlay is rendered only for session snapshots.
                if (m_ImgAnnotated != null)
                {
                    bitmapToSave = m_ImgAnnotated[0].m_Bitmap;
                    displayPanel.OverlayRenderToBitmap(bitmapToSave);
                }
            }
            else if (bAddToThumbnails == true && _sessionInfo != null )
            {
                //render the session annotate string if snapping the image and not annotating
                displayPanel.OverlayRenderToBitmap(bitmapToSave);
            }

            // The main file is saved and stamped before the backup. A failure in either releases
            // the semaphore, shows the error and returns false, so no thumbnail is added.
            try
            {
                FileIOTools.SaveJPG(szFilename, bitmapToSave);
                //We need to add exif info to the jpg so software knows what the image
                //scale is when panning and zooming the saved file
                AddExifInfo(szFilename);

                //If we have a backup path, save there too
                if (szBackupFilename != null)
                {
                    FileIOTools.SaveJPG(szBackupFilename, bitmapToSave);
                    AddExifInfo(szBackupFilename);
                }
            }
            catch (System.Exception exc)
            {
                m_DispSemaphore.Release();
                MessageBox.Show("Problem saving JPEG. Message:" + exc.Message);
                return false;
            }

            m_DispSemaphore.Release();

            //Add to thumbs 
            if (bAddToThumbnails == true)
            {
                // The thumbnail is added after the semaphore is released, using the same bitmap
                // and the main file path. The strip then opens that path again when clicked.
                thumbNailImageStrip1.Snap(bitmapToSave, szFilename);
            }
            return true;
        }

        //use the EXIF user comment and maker note to write scale (microns per pixel) to the image
        private void AddExifInfo(string szFilename)
        {
            // Writes "Objective=0 Scale=<microns per pixel> Magnification=0" as null-terminated
            // text into both the EXIF UserComment and MakerNote tags. ReadExifData parses the
            // MakerNote copy. The scale uses the current culture's number format, as does
            // ReadExifData's double.Parse.
            System.Text.Encoding encoding = System.Text.Encoding.UTF8;

            PropertyItem piScale = null;

            string szInfo = "Objective=0 Scale=" + this.CurrentCalibration.GetScale(_loadedFile ? -1 : m_nCurrentZoom).ToString() + " Magnification=0";
            Trace.WriteLine("AddExifInfo to " + szFilename);
            Trace.WriteLine(szInfo);

            //For some reason Bitmap does not release its file handle when used to alter EXIF data.
            //We use this work around which seems to work quite well.
            String szTempFile = System.IO.Path.GetTempPath() + Guid.NewGuid().ToString() + System.IO.Path.GetExtension(szFilename);
            // The Bitmap is opened on a temporary copy so the original path is free to be
            // overwritten by SaveJPG below. The JPEG is therefore encoded a second time, and the
            // temporary file is deleted afterwards.
            System.IO.File.Copy(szFilename, szTempFile, true);

            using (Bitmap XBitmap = new Bitmap(szTempFile))
            {
                try
                {
                    piScale = XBitmap.GetPropertyItem(0x9286);
                }
                catch (System.Exception exc)
                {
                    Trace.WriteLine("AddExifInfo " + exc.Message);
                }

                if (piScale == null)
                {
                    // PropertyItem has no public constructor, so an item already in the file is
                    // reused as a template and retagged, or a blank one is made when the JPEG
                    // carries none (libgdiplus saves none).
                    piScale = XBitmap.PropertyItems.Length > 0 ? XBitmap.PropertyItems[0] : (PropertyItem)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(PropertyItem));
                    piScale.Id = 0x9286;	//UserComment 
                    piScale.Type = 2;		//ASCII string
                }

                // The same PropertyItem is reused for both tags: after UserComment is set, only
                // the Id changes to MakerNote. An existing UserComment item keeps its original
                // Type, and only the fallback path forces type 2 (ASCII).
                piScale.Value = encoding.GetBytes(szInfo + (Char)0x00);
                piScale.Len = piScale.Value.Length;
                XBitmap.SetPropertyItem(piScale);
                
                //write the same data to the maker note
                piScale.Id = 0x927c;	//MakerNote 
                XBitmap.SetPropertyItem(piScale);
                
                //Save the image, again at the configured quality
                FileIOTools.SaveJPG(szFilename, XBitmap);
            }

            //Clean up
            System.IO.File.Delete(szTempFile);
        }


        /// <summary>
        /// Both tags must be present. If GetPropertyItem throws for either, the method returns and
        /// the calibration keeps its previous fixed scale. Otherwise the scale from the MakerNote
        /// text becomes the fixed scale used while _loadedFile is true.
        /// </summary>
        private void ReadExifData(String fileName)
        {
            PropertyItem piUserComment = null;
            PropertyItem piMakerNote = null;

            string oStr;


            using (System.Drawing.Bitmap XBitmap = new System.Drawing.Bitmap(fileName))
            {
                try
                {
                    //read the user comment and the maker note
                    piUserComment = XBitmap.GetPropertyItem(0x9286);
                    piMakerNote = XBitmap.GetPropertyItem(0x927c);

                }
                catch (System.Exception exc)
                {
                    Trace.WriteLine("AddExifInfo " + exc.Message);
                    return;
                }


                oStr = ConvertToString(piUserComment.Value);
                Trace.WriteLine("EXIF Comment = " + oStr);

                oStr = ConvertToString(piMakerNote.Value);
                Trace.WriteLine("EXIF Data = " + oStr);

                //Now parse the data
                string szObj = "";
                double dScale = 1.0;
                double dMag = 1.0;

                // Tokens are split on spaces and then on '='. "Scale=0.5" gives dScale 0.5, while
                // a token without '=' has one part and matches no key. If no Scale token is found,
                // the fixed scale is set to the default 1.0.
                foreach (String szItem in oStr.Split(' '))
                {
                    string[] keyValue = szItem.Split('=');

                    if (keyValue[0] == "Scale")
                    {
                        dScale = double.Parse(keyValue[1]);
                    }
                    if (keyValue[0] == "Magnification")
                    {
                        dMag = double.Parse(keyValue[1]);
                    }
                }

                Trace.WriteLine("ReadEXIFData");
                Trace.WriteLine("Objective = " + szObj + " scale " + dScale.ToString() + " magnification" + dMag.ToString());
                this.CurrentCalibration.SetFixedScale((float)dScale);
            }
        }

        //converter for the EXIF parser bytestream output
        private string ConvertToString(byte[] value)
        {
            // Drops zero bytes and maps every other byte directly to a char. For example, the
            // bytes for "Scale=2" followed by a 0 byte become "Scale=2".
            string oStr = "";

            foreach (byte SingleByte in value)
            {
                if (SingleByte != 0)
                {
                    oStr += ((Char)SingleByte).ToString();
                }
            }

            return oStr;
        }

        //loads files by bitmap
        private bool LoadFile(String szFilename)
        {
            // Callers enter annotation mode first, so live frames are no longer written to the
            // display buffers. Both annotated buffers get copies of the file at its size and are
            // bound to the display under the lock. Existing overlays are cleared, and the file's
            // EXIF scale replaces the zoom-based scale.
            if (m_ImgAnnotated == null)
                return false;
            if (m_ImgAnnotated[0] == null)
                return false;

            if (szFilename == null)
                return false;
            if (szFilename.CompareTo("") == 0)
                return false;

            Bitmap bitmap;
            if (!FileIOTools.Load(szFilename, out bitmap))
            {
                MessageBox.Show("Unable to load the selected image file:" + szFilename);
                return false;
            }
            displayPanel.LockImage();
            m_ImgAnnotated[0].Create(bitmap.Width, bitmap.Height, 3);
            m_ImgAnnotated[1].Create(bitmap.Width, bitmap.Height, 3);

            m_ImgAnnotated[0].Copy(bitmap);
            m_ImgAnnotated[1].Copy(bitmap);
            bitmap.Dispose();

            displayPanel.SetBuffer(1, m_ImgAnnotated[0].m_Bitmap);
            displayPanel.SetBuffer(0, m_ImgAnnotated[1].m_Bitmap);
            displayPanel.OverlayClear();
            displayPanel.ReleaseImage();

            displayPanel.Invalidate();

            //Read the EXIF data so we can show the scale
            ReadExifData(szFilename);

            // This stays true until LeaveAnnotationMode and switches scale lookups from the camera
            // zoom to the scale read from the file.
            _loadedFile = true;
            return true;
        }
        #endregion

        private void btnFullscreen_Click(object sender, EventArgs e)
        {
            ToggleFullscreen();
        }

        /// <summary>
        /// Leaving the maximised state always shows the control panel again, so a collapsed panel
        /// lasts only while the window stays maximised.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                splitContainer1.Panel1Collapsed = false;
                return;
            }
        }

        private void btnUnmaximise_Click(object sender, EventArgs e)
        {
            ToggleFullscreen();
        }

        /// <summary>
        /// When maximised, this toggles the control panel and refits the image only when the panel
        /// collapses. When not maximised, it collapses the panel and maximises. The later
        /// SizeChanged sees a maximised state and leaves the panel collapsed.
        /// </summary>
        private void ToggleFullscreen()
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                splitContainer1.Panel1Collapsed = !splitContainer1.Panel1Collapsed;
                if(splitContainer1.Panel1Collapsed == true)
                    displayPanel.ZoomToFit();
            }
            else
            {
                splitContainer1.Panel1Collapsed = true;
                this.WindowState = FormWindowState.Maximized;
                displayPanel.ZoomToFit();
            }
        }

        /// <summary>
        /// Any exception from the licence dialog is swallowed, so clicking the logo cannot take
        /// down the form.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            try
            {
                DoLicenseCheck();
            }
            catch
            {
            }
        }

        private void contextMenuStripDisplay_Opening(object sender, CancelEventArgs e)
        {
         
        }

        /// <summary>
        /// Applies the interpolation mode to the panel and stores it as an int. InitialUI_Update
        /// restores it on the next start.
        /// </summary>
        private void toolStripMenuItemNearestNeighbour_Click(object sender, EventArgs e)
        {
            displayPanel.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            Imager.DisplayQualityMode = (int)System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
        }

        private void toolStripMenuItemBilinear_Click(object sender, EventArgs e)
        {
            displayPanel.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            Imager.DisplayQualityMode = (int)System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
        }

        private void timerStatsUpdate_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs before the focused control handles the key. Ctrl+Shift+D flips Diagnostics between
        /// 0 and 1 and leaves any other value unchanged. Escape cancels an overlay in progress, and
        /// Delete removes the current overlay only while the display has focus. Every key still
        /// goes on to base processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Shift | Keys.D | Keys.Control))
            {
                //Toggle diagnostics mode
                if (Imager.Diagnostics == 0)
                {
                    Imager.Diagnostics = 1;
                    MessageBox.Show("Diagnostics enabled.  Restart application.");
                }
                else if (Imager.Diagnostics == 1)
                {
                    Imager.Diagnostics = 0;
                    MessageBox.Show("Diagnostics disabled.  Restart application.");
                }
            }

            if (keyData == (Keys.Control | Keys.T))
            {
                FormSaveOptions saveOptionsDlg = new FormSaveOptions(m_nCurrentZoom);
                saveOptionsDlg.CapDevice = m_CapMngr.Device(0);
                saveOptionsDlg.ShowDialog(this);
            }

            if (keyData == Keys.Escape)
            {
                displayPanel.OverlayCancel();
            }

            if (keyData == Keys.Delete)
            {
                if (displayPanel.Focused)
                {
                    displayPanel.OverlayRemoveCurrent();
                    displayPanel.Invalidate();
                }
            }
      
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// KeyPreview is set in the designer, so these run for keys pressed over any child control.
        /// Ctrl+W and Ctrl+E start a continuous zoom that MainForm_KeyUp stops. Ctrl+S and Ctrl+D
        /// move the zoom step by one within the list.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            //Snapshot
            if (e.Control && (e.KeyCode == Keys.Q) && (btnSnapshot.Enabled == true && _InhibitKeyboardRepeatForSnapshot == false))
            {
                _InhibitKeyboardRepeatForSnapshot = true;
                SaveSnapshot();
            }

            //Zoom increase
            if (e.Control && e.KeyCode == Keys.W)
            {
                if (m_CapMngr.Device(0) == null) return;

                if (_stopZoomingCountDown == -1)
                    m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_INCREASE_START, 1);
            }

            //Zoom decrease
            if (e.Control && e.KeyCode == Keys.E)
            {
                if (m_CapMngr.Device(0) == null) return;

                if (_stopZoomingCountDown == -1)
                    m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_DECREASE_START, 1);
            }

            //Apply next calibrated zoom step
            if (e.Control && e.KeyCode == Keys.S)
            {
                if (m_CapMngr.Device(0) == null)return;
                // The step is clamped to the last item. With 3 items and index 2 selected, the
                // next step is 3 and Min(2, 3) keeps 2. With nothing selected (-1), Ctrl+S picks
                // 0. A changed SelectedIndex moves the camera through
                // cbZoomStep_SelectedIndexChanged.
                int nNextStep = cbZoomStep.SelectedIndex + 1;
                if (cbZoomStep.Items.Count > 0)
                    cbZoomStep.SelectedIndex = Math.Min(cbZoomStep.Items.Count - 1, nNextStep);
            }

            //Move to previous zoom step if avaialble
            if (e.Control && e.KeyCode == Keys.D)
            {
                if (m_CapMngr.Device(0) == null)
                    return;
                int nNextStep = cbZoomStep.SelectedIndex - 1;
                if(cbZoomStep.Items.Count > 0)
                    cbZoomStep.SelectedIndex = Math.Max(0,nNextStep);
            }
        }
        /// <summary>
        /// Releasing Q clears the repeat guard even without Control. Releasing W or E always stops
        /// zoom and reads back the final position, whether or not Control is still held.
        /// </summary>
        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Q)
            {
                _InhibitKeyboardRepeatForSnapshot = false;
            }

            if ((e.KeyCode == Keys.W) || (e.KeyCode == Keys.E))
            {
                if (m_CapMngr.Device(0) == null) return;

                StopZooming();
                m_CapMngr.Device(0).GetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, ref m_nCurrentZoom);
            }
        }

        /// <summary>
        /// The timer has no interval set in the designer, so it ticks at the Windows Forms default
        /// of 100 ms. A countdown of n stops zoom about n ticks later and then settles at -1.
        /// </summary>
        private void timerFootSwitchCorrector_Tick(object sender, EventArgs e)
        {
            if (_stopZoomingCountDown < 0)
                return;
            else
            {
                if (_stopZoomingCountDown == 0)
                    StopZooming();
                _stopZoomingCountDown--;
            }
        }

        #region CameraControlsHandlers
        /// <summary>
        /// Unchecking auto brightness raises its handler only if it was checked. The compensation
        /// level drops by the configured step and is floored at 0. For example, level 3 with step 2
        /// gives 1, and level 1 gives -1, which is set as 0.
        /// </summary>
        private void btnBrightnessDown_Click(object sender, EventArgs e)
        {
            if (m_CapMngr.Device(0) == null)
                return;

            cbAutoBrightness.Checked = false;

            int nLevel = 0;
            m_CapMngr.Device(0).GetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_AUTOEXPOSURE_COMP_LEVEL_CUR, ref nLevel);
            nLevel -= Imager.ExposureIncrementSize;
            
            m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_AUTOEXPOSURE_COMP_LEVEL_CUR, Math.Max(nLevel,0));
        }

        /// <summary>
        /// The level rises by the configured step and is capped at 14. For example, level 13 with
        /// step 2 gives 15, which is set as 14.
        /// </summary>
        private void btnBrightnessUp_Click(object sender, EventArgs e)
        {
            if (m_CapMngr.Device(0) == null)
                return;

            cbAutoBrightness.Checked = false;

            int nLevel = 0;
            int nMax =14;       //8x auto max default gain + 6db it seems
            m_CapMngr.Device(0).GetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_AUTOEXPOSURE_COMP_LEVEL_CUR, ref nLevel);
            nLevel += Imager.ExposureIncrementSize;
            m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_AUTOEXPOSURE_COMP_LEVEL_CUR, Math.Min(nLevel,nMax));
        }
 
        #region zoom control

        private void btnIn_Click(object sender, EventArgs e)
        {

        }

        private void btnOut_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// zoomIn tells MonitorZoomThread which limit to watch. _zooming keeps the monitor loop
        /// running until a mouse-up or the monitor itself clears it.
        /// </summary>
        private bool zoomIn;
        bool _zooming = false;

        /// <summary>
        /// A position already past MaxZoom is pulled back first, with a 200 ms pause before
        /// continuing. A new monitor thread starts before the zoom command so the limit is watched
        /// from the start. Each press starts its own thread.
        /// </summary>
        private void btnIn_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_CapMngr.Device(0) == null)return;

            zoomIn = true;
            m_CapMngr.Device(0).GetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, ref m_nCurrentZoom);
            if (m_nCurrentZoom > Imager.MaxZoom)
            {
                m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, Imager.MaxZoom);
                Thread.Sleep(200);
                m_nCurrentZoom = Imager.MaxZoom;
            }

            _zooming = true;
            Thread mZoom = new Thread(new ThreadStart(MonitorZoomThread));
            mZoom.Name = "Monitor Zoom Thread";
            mZoom.Start();
            m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_INCREASE_START, 1);
        }

        /// <summary>
        /// Clearing _zooming ends the monitor loop within about one 10 ms poll. The final position
        /// is then read back into m_nCurrentZoom.
        /// </summary>
        private void btnIn_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_CapMngr.Device(0) == null)
                return;

            m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_STOP, 1);
            _zooming = false;
            m_CapMngr.Device(0).GetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, ref m_nCurrentZoom);
        }

        /// <summary>
        /// Mirror of btnIn_MouseDown for zooming out: it pulls back below MinZoom and sets zoomIn
        /// false so the monitor watches the minimum.
        /// </summary>
        private void btnOut_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_CapMngr.Device(0) == null)
                return;

            m_CapMngr.Device(0).GetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, ref m_nCurrentZoom);
            zoomIn = false;
            if (m_nCurrentZoom < Imager.MinZoom)
            {
                m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, Imager.MinZoom);
                Thread.Sleep(200);
                m_nCurrentZoom = Imager.MinZoom;
            }

            _zooming = true;
            Thread mZoom = new Thread(new ThreadStart(MonitorZoomThread));
            mZoom.Name = "Monitor Zoom Thread";
            mZoom.Start();
            m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_DECREASE_START, 1);
        }

        private void btnOut_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_CapMngr.Device(0) == null)
                return;

            m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_STOP, 1);
            _zooming = false;
            m_CapMngr.Device(0).GetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, ref m_nCurrentZoom);
        }

        /// <summary>
        /// Shared stop used by the key-release and timer paths, neither of which runs a monitor
        /// thread.
        /// </summary>
        private void StopZooming()
        {
            if (m_CapMngr.Device(0) == null)
                return;

            m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_STOP, 1);
        }
 
        
        /// <summary>
        /// Polls the absolute zoom every 10 ms while _zooming is set. Zoom stops once the position
        /// passes the limit in the direction of travel. For example, with MaxZoom 400 zooming in, a
        /// reading of 405 stops the camera and ends the loop. The check happens after the limit is
        /// passed.
        /// </summary>
        private void MonitorZoomThread()
        {
            while (_zooming)
            {
                m_CapMngr.Device(0).GetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, ref m_nCurrentZoom);

                if ((zoomIn && m_nCurrentZoom > Imager.MaxZoom) || (!zoomIn && m_nCurrentZoom < Imager.MinZoom))
                {
                    m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_STOP, 1);
                    _zooming = false;
                    m_CapMngr.Device(0).GetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, ref m_nCurrentZoom);
                }
                
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Moves straight to Imager.DefaultZoom and records it in m_nCurrentZoom without reading
        /// the position back from the camera.
        /// </summary>
        private void btnZoomDefault_Click(object sender, EventArgs e)
        {
            if (m_CapMngr.Device(0) == null)
                return;
            m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, Imager.DefaultZoom);
            m_nCurrentZoom = Imager.DefaultZoom;
        }
        #endregion
        /// <summary>
        /// The checkbox is hidden in the designer. This handler still runs when the brightness
        /// buttons uncheck a checked box, which turns the auto exposure target off.
        /// </summary>
        private void cbAutoBrightness_CheckedChanged(object sender, EventArgs e)
        {
            if (m_CapMngr.Device(0) == null)
                return;

            if (cbAutoBrightness.Checked == true)
            {
                m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_AUTOEXPOSURETGT_ACT, 1);
            }
            else
            {
                m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_AUTOEXPOSURETGT_ACT, 0);
            }
        }

        /// <summary>
        /// Manual focus buttons are disabled while autofocus is on. This handler also runs when the
        /// connection completion code sets the initial checkbox state.
        /// </summary>
        private void cbFocusAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (m_CapMngr.Device(0) == null)
                return;

            if (cbFocusAuto.Checked == true)
            {
                m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_FOCUS_AUTO_ACT, 1);
                btnFocusMinus.Enabled = false;
                btnFocusPlus.Enabled = false;
            }
            else
            {
                m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_FOCUS_AUTO_ACT, 0);
                btnFocusMinus.Enabled = true;
                btnFocusPlus.Enabled = true;
            }
        }

        /// <summary>
        /// Unchecking autofocus first runs cbFocusAuto_CheckedChanged, which turns camera autofocus
        /// off, before the manual move starts. The shared btnFocus_MouseUp sends the stop.
        /// </summary>
        private void btnFocusMinus_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_CapMngr.Device(0) == null)
                return;

            cbFocusAuto.Checked = false;
            m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_FOCUS_DECREASE_START, 1);
        }

        private void btnFocusPlus_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_CapMngr.Device(0) == null)
                return;

            cbFocusAuto.Checked = false;
            m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_FOCUS_INCREASE_START, 1);
        }

        private void btnFocus_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_CapMngr.Device(0) == null)
                return;

            m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_FOCUS_STOP, 1);
        }

        #endregion

        /// <summary>
        /// With no session the label text is empty, Directory.Exists returns false, and nothing
        /// opens. The path is quoted so folders with spaces open correctly.
        /// </summary>
        private void tssSaveLocation_Click(object sender, EventArgs e)
        {
            if (System.IO.Directory.Exists(tssSaveLocation.Text) == false)
                return;

            System.Diagnostics.Process.Start("explorer.exe", "\"" + tssSaveLocation.Text + "\"");
        }

        private void thumbNailImageStrip1_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Annotation mode is entered before the file dialog opens. Cancelling the dialog therefore
        /// leaves the form annotating a frozen live frame. On success, the save dialog is seeded
        /// with the loaded file's name, which SaveAnnotatedSnapshot turns into the "_antd" name.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            if (m_bIsAnnotating == false)
            {
                EnterAnnotationMode();
            }

            UpdateGUI();
            DialogResult Result = openFileDialog.ShowDialog();
            if (Result != DialogResult.OK)
                return;

            if (LoadFile(openFileDialog.FileName))
            {
                //Allow overwrite of 0th overwriting at first
                _AnnotationSaveIndex = 0;
                saveFileDialog.FileName = Path.GetFileName(openFileDialog.FileName);
                this.Text = "Macro-imager -" + Path.GetFileName(openFileDialog.FileName);
                EnableAnnotationButtons();
                displayPanel.ZoomToFit();
            }
        }

        /// <summary>
        /// Entering annotation tries to load thumbnail 0. With no thumbnail, ThumbClickHandler
        /// returns early and the frozen live frame is annotated instead. Leaving can be cancelled
        /// from the save prompt, in which case annotation mode stays on.
        /// </summary>
        private void btnAnnotate_Click(object sender, EventArgs e)
        {
            if (m_bIsAnnotating == false)
            {
                EnterAnnotationMode();
                ThumbClickHandler(0);
            }
            else
            {
                LeaveAnnotationMode();
            }

            UpdateGUI();
        }

        /// <summary>
        /// Live updates stop before the copy so the callback cannot write the buffers being read.
        /// If no frame has arrived yet (width 0), the display keeps its live buffers and only the
        /// mode and buttons change.
        /// </summary>
        private void EnterAnnotationMode()
        {
            _AnnotationType = ANNOTATIONTYPE.NONE;
            m_bIsAnnotating = true;
            IsUpdateDisplayOn = false;
            _AnnotationHasChangedSinceLastSave = false;
            EnableAnnotationButtons();

            displayPanel.LockImage();

            if (m_ImgDisp[0].Width() > 0)       //incase the user tries to capture prior to the camera being up and running
            {
                m_ImgAnnotated[0].Create(m_ImgDisp[0].Width(), m_ImgDisp[0].Height(), 3);
                m_ImgAnnotated[1].Create(m_ImgDisp[0].Width(), m_ImgDisp[0].Height(), 3);

                // Both annotated buffers get a copy of the shown live buffer (the back buffer may
                // still be filling), so the frozen image does not follow later live frames.
                m_ImgAnnotated[0].Copy(m_ImgDisp[1 - displayPanel.BackBuffer()]);
                m_ImgAnnotated[1].Copy(m_ImgDisp[1 - displayPanel.BackBuffer()]);

                displayPanel.SetBuffer(1, m_ImgAnnotated[0].m_Bitmap);
                displayPanel.SetBuffer(0, m_ImgAnnotated[1].m_Bitmap);
            }
            displayPanel.ReleaseImage();

            UpdateDisplay();

        }

        /// <summary>
        /// Cancel on the prompt aborts the whole exit. Yes saves first, and if the save dialog is
        /// then cancelled, the exit still continues. Afterwards the live buffers are rebound, live
        /// updates resume, and scale lookups go back to the camera zoom.
        /// </summary>
        private void LeaveAnnotationMode()
        {
            if (_AnnotationHasChangedSinceLastSave == true)
            {
                DialogResult Result = MessageBox.Show("Action will clear annotations.  Save annotated image before continuing?",
                    "Annotation Module", MessageBoxButtons.YesNoCancel);
                if (Result == DialogResult.Cancel)
                    return;

                if (Result == DialogResult.Yes)
                {
                    SaveAnnotatedSnapshot();
                }
            }

            displayPanel.OverlayClear();

            DisableAnnotationButtons();
            //Restore UI labels
            btnAnnotate.Text = "Annotate";
            this.Cursor = Cursors.Default;
            displayPanel.Cursor = Cursors.Default;

            _AnnotationType = ANNOTATIONTYPE.NONE;
            m_bIsAnnotating = false;
            IsUpdateDisplayOn = true;

            displayPanel.LockImage();
            displayPanel.SetBuffer(1, m_ImgDisp[1].m_Bitmap);
            displayPanel.SetBuffer(0, m_ImgDisp[0].m_Bitmap);
            displayPanel.ReleaseImage();

            //restore the session annotation
            if (_sessionInfo != null)
            {
                ApplySessionAnnotation(_SessionAnnotation);
            }
          
            //If there are no images remove the annotate button
            if (thumbNailImageStrip1.HasImages() == false)
            {
                btnAnnotate.Enabled = false;
            }
            else
            {
                btnAnnotate.Enabled = MacroimagerLicManager.HasAnnotationModule();
            }

            _loadedFile = false;
        }


        /// <summary>
        /// Swaps the panels back. The toolbars are disabled so annotation options cannot be changed
        /// outside annotation mode.
        /// </summary>
        private void DisableAnnotationButtons()
        {
            panelControlPanel.Show();
            _AnnotationCtrl.Hide();
            toolStripFontOptions.Enabled = false;
            toolStripAnnotationOptions.Enabled = false;

            btnAnnotate.Text = "Annotate";

        }

        /// <summary>
        /// The annotation panel is re-fitted to the control panel each time in case the window size
        /// changed. Its resize handler is called directly so its buttons lay out. Measure and scale
        /// bar also require the calibration module.
        /// </summary>
        private void EnableAnnotationButtons()
        {
            panelControlPanel.Hide();
            _AnnotationCtrl.Show();
            _AnnotationCtrl.Location = panelControlPanel.Location;
            _AnnotationCtrl.Size = panelControlPanel.ClientSize;
            _AnnotationCtrl.AnnotationControls_Resize(this, null);
            _AnnotationCtrl.BringToFront();
            btnAnnotate.Text = "Resume";
            btnAnnotate.Enabled = true;

            toolStripFontOptions.Enabled = true;
            toolStripAnnotationOptions.Enabled = true;

            _AnnotationCtrl.btnMeasure.Enabled = MacroimagerLicManager.HasCalibrationModule();
            _AnnotationCtrl.btnScaleBar.Enabled = MacroimagerLicManager.HasCalibrationModule();
        }

        //UI Handling
        #region Annotation event Handlers
        private void btnAnnotate_Undo_Click(object sender, EventArgs e)
        {
            //undo the last operation...
            displayPanel.OverlayClearLast();
            displayPanel.Invalidate();
        }

        private void btnAnnotate_Clear_Click(object sender, EventArgs e)
        {
            displayPanel.OverlayClear();
            displayPanel.Invalidate();
        }

        /// <summary>
        /// Clicking the already selected tool only resets the cursors. _AnnotationType is
        /// unchanged, so clicks on the image still add sections.
        /// </summary>
        private void btnAnnotate_Section_Click(object sender, EventArgs e)
        {
            if (_AnnotationType != ANNOTATIONTYPE.SECTION)
            {
                displayPanel.Cursor = Cursors.Cross;
                _AnnotationType = ANNOTATIONTYPE.SECTION;
                _AnnotationCtrl.HighlightButton(_AnnotationType);
            }
            else
            {
                this.Cursor = Cursors.Default;
                displayPanel.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// As with sections, a second click resets the cursors but keeps the measured-line tool
        /// armed and highlighted.
        /// </summary>
        private void btnAnnotate_MeasuredLine_Click(object sender, EventArgs e)
        {
            if (_AnnotationType != ANNOTATIONTYPE.MEASUREDLINE)
            {
                displayPanel.Cursor = Cursors.Cross;
                _AnnotationType = ANNOTATIONTYPE.MEASUREDLINE;
                _AnnotationCtrl.HighlightButton(_AnnotationType);
            }
            else
            {
                this.Cursor = Cursors.Default;
                displayPanel.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The options dialog is modal, so the length, units, placement and colours it sets through
        /// this form's properties are saved before the tool is armed.
        /// </summary>
        private void btnAnnotate_ScaleBar_Click(object sender, EventArgs e)
        {
            if (_AnnotationType != ANNOTATIONTYPE.SCALEBAR)
            {
                FormScaleBarOptions f = new FormScaleBarOptions(this);
                f.ShowDialog();
                displayPanel.Cursor = Cursors.Cross;
                _AnnotationType = ANNOTATIONTYPE.SCALEBAR;
                _AnnotationCtrl.HighlightButton(_AnnotationType);
            }
            else
            {
                this.Cursor = Cursors.Default;
                displayPanel.Cursor = Cursors.Default;
                _AnnotationCtrl.UnHighlightAllButtons();
            }
        }

        private void btnAnnotate_Line_Click(object sender, EventArgs e)
        {
            if (_AnnotationType != ANNOTATIONTYPE.LINE)
            {
                displayPanel.Cursor = Cursors.Cross;
                _AnnotationType = ANNOTATIONTYPE.LINE;
                _AnnotationCtrl.HighlightButton(_AnnotationType);
            }
            else
            {
                this.Cursor = Cursors.Default;
                displayPanel.Cursor = Cursors.Default;
                _AnnotationCtrl.UnHighlightAllButtons();
            }
        }

        private void btnAnnotate_Arrow_Click(object sender, EventArgs e)
        {
            if (_AnnotationType != ANNOTATIONTYPE.ARROW)
            {
                displayPanel.Cursor = Cursors.Cross;
                _AnnotationType = ANNOTATIONTYPE.ARROW;
                _AnnotationCtrl.HighlightButton(_AnnotationType);
            }
            else
            {
                this.Cursor = Cursors.Default;
                displayPanel.Cursor = Cursors.Default;
                _AnnotationCtrl.UnHighlightAllButtons();
            }
        }

        private void btnAnnotate_Circle_Click(object sender, EventArgs e)
        {
            if (_AnnotationType != ANNOTATIONTYPE.CIRCLE)
            {
                displayPanel.Cursor = Cursors.Cross;
                _AnnotationType = ANNOTATIONTYPE.CIRCLE;
                _AnnotationCtrl.HighlightButton(_AnnotationType);
            }
            else
            {
                this.Cursor = Cursors.Default;
                displayPanel.Cursor = Cursors.Default;
                _AnnotationCtrl.UnHighlightAllButtons();
            }
        }

        private void btnAnnotate_Rectangle_Click(object sender, EventArgs e)
        {
            if (_AnnotationType != ANNOTATIONTYPE.RECTANGLE)
            {
                displayPanel.Cursor = Cursors.Cross;
                _AnnotationType = ANNOTATIONTYPE.RECTANGLE;
                _AnnotationCtrl.HighlightButton(_AnnotationType);
            }
            else
            {
                this.Cursor = Cursors.Default;
                displayPanel.Cursor = Cursors.Default;
                _AnnotationCtrl.UnHighlightAllButtons();
            }
        }

        private void btnAnnotate_Text_Click(object sender, EventArgs e)
        {
            if (_AnnotationType != ANNOTATIONTYPE.TEXT)
            {
                displayPanel.Cursor = Cursors.Cross;
                _AnnotationType = ANNOTATIONTYPE.TEXT;
                _AnnotationCtrl.HighlightButton(_AnnotationType);
            }
            else
            {
                this.Cursor = Cursors.Default;
                displayPanel.Cursor = Cursors.Default;
                _AnnotationCtrl.UnHighlightAllButtons();
            }
        }

        //Load into the imaging environment the file associated with the selected thumb
        private void ThumbClickHandler(int nThumb)
        {
            // The strip returns the file behind the thumbnail. A null or empty name, for example
            // with an empty strip, does nothing. The licence is checked before annotation mode is
            // entered, so an unlicensed click leaves the live view running.
            String szFilename = "";
            Bitmap thumbBitmap = null;

            thumbNailImageStrip1.GetPicBoxImage(nThumb, out thumbBitmap, ref szFilename);

            if (szFilename == null)
                return;

            if (string.Compare(szFilename, "") == 0)
                return;

            //loading a thumb for annotation requires the annotation module
            if (MacroimagerLicManager.HasAnnotationModule() == false)
                return;

            if (m_bIsAnnotating == false)
            {
                EnterAnnotationMode();
            }

            if (LoadFile(szFilename))
            {
                //Allow overwrite of 0th overwriting at first
                _AnnotationSaveIndex = 0;
                // Unlike btnLoad_Click, the full path is stored here, so the suggested annotated
                // file lands in the same folder as the original.
                saveFileDialog.FileName = szFilename;
                this.Text = "Macro-imager -" + Path.GetFileName(szFilename);

                if (MacroimagerLicManager.HasAnnotationModule())
                {
                    EnableAnnotationButtons();
                }	
              
                displayPanel.ZoomToFit();
            }


        }

        private void btnAnnotate_Save_Click(object sender, EventArgs e)
        {
             SaveAnnotatedSnapshot();
        }

        /// <summary>
        /// The name is derived from the last save dialog name. For example, "C:\s\img.jpg" becomes
        /// "C:\s\img_antd.jpg", and saving again from that name gives "img_antd_antd.jpg". The
        /// backup copy keeps the chosen file name but goes into Imager.SavePathBackup.
        /// </summary>
        private void SaveAnnotatedSnapshot()
        {
            //special case for single images
            string szFilename = Path.ChangeExtension(saveFileDialog.FileName, null) + "_antd" + ".jpg";
            saveFileDialog.FileName = szFilename;
            if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                return;

            string szBackupFilename = null;
            if (Imager.EnableBackupPath)
            {
                szBackupFilename = Path.Combine(Imager.SavePathBackup, Path.GetFileName(saveFileDialog.FileName));
            }
            // A failed save leaves the annotation marked as changed.
            if (!SaveFile(saveFileDialog.FileName, true, szBackupFilename))
                return;
            _AnnotationHasChangedSinceLastSave = false;
            _AnnotationSaveIndex++;
        }
        #endregion

        //Functions called by the annotation loop to perform various functions
        public int GetSelectedLineWidth()
        {
            // Unboxes the selected item, which InitAnnotationUI filled with ints, so the value is
            // the line width itself, not the index.
            return (int)tsComboLine.ComboBox.SelectedItem;
        }

        public Color GetSelectedColor()
        {
            return (Color)tscomboColour.ComboBox.SelectedItem;
        }

        public int GetSelectedFontSize()
        {
            return (int)tscomboFontSize.ComboBox.SelectedItem;
        }

        #region AnnotationControls
        /// <summary>
        /// Fills the line widths 1 to 9, eleven colours and twelve font sizes, then restores the
        /// stored selections. If any index is out of range, the catch applies defaults: font index
        /// 2 is 18, line index 2 is width 3, and colour index 5 is red.
        /// </summary>
        private void InitAnnotationUI()
        {
            //Setup the combos with a few choices
            ComboBox CB = tsComboLine.ComboBox;
            CB.DrawMode = DrawMode.OwnerDrawFixed;
            CB.DrawItem += new DrawItemEventHandler(ComboBoxLine_DrawItem);
            CB.DropDownStyle = ComboBoxStyle.DropDownList;
            CB.ItemHeight = 15;

            for (int n = 1; n < 10; n++)
                CB.Items.Add(n);

            CB = tscomboColour.ComboBox;
            CB.DrawMode = DrawMode.OwnerDrawFixed;
            CB.DrawItem += new DrawItemEventHandler(ComboBoxColour_DrawItem);
            CB.DropDownStyle = ComboBoxStyle.DropDownList;
            CB.ItemHeight = 15;

            for (int n = 0; n <= 10; n++)
            {
                switch (n)
                {
                    case 0:
                        CB.Items.Add(Color.White);
                        break;
                    case 1:
                        CB.Items.Add(Color.LightGray);
                        break;
                    case 2:
                        CB.Items.Add(Color.DarkGray);
                        break;
                    case 3:
                        CB.Items.Add(Color.DimGray);
                        break;
                    case 4:
                        CB.Items.Add(Color.Black);
                        break;
                    case 5:
                        CB.Items.Add(Color.Red);
                        break;
                    case 6:
                        CB.Items.Add(Color.Green);
                        break;
                    case 7:
                        CB.Items.Add(Color.Blue);
                        break;
                    case 8:
                        CB.Items.Add(Color.Yellow);
                        break;
                    case 9:
                        CB.Items.Add(Color.Magenta);
                        break;
                    case 10:
                        CB.Items.Add(Color.Cyan);
                        break;
                    default:
                        break;
                }
            }

            //Font Size setup
            tscomboFontSize.Items.Add(12);
            tscomboFontSize.Items.Add(14);
            tscomboFontSize.Items.Add(18);
            tscomboFontSize.Items.Add(24);
            tscomboFontSize.Items.Add(32);
            tscomboFontSize.Items.Add(40);
            tscomboFontSize.Items.Add(48);
            tscomboFontSize.Items.Add(56);
            tscomboFontSize.Items.Add(64);
            tscomboFontSize.Items.Add(72);
            tscomboFontSize.Items.Add(96);
            tscomboFontSize.Items.Add(128);

            try
            {
                tscomboFontSize.SelectedIndex = Imager.AnnotateFontSizeSelection;
                tsComboLine.ComboBox.SelectedIndex = Imager.AnnotateLineSizeSelection;
                tscomboColour.ComboBox.SelectedIndex = Imager.AnnotateColorSelection;
                tsbtnFontBold.Checked = Imager.AnnotateFontBold;
            }
            catch
            {
                tscomboFontSize.SelectedIndex = 2;          // font size 18
                tsComboLine.ComboBox.SelectedIndex = 2;     // line size 3
                tscomboColour.ComboBox.SelectedIndex = 5;   // color = red
                tsbtnFontBold.Checked = false;
                MessageBox.Show("Unable to load Annotation options.");
            }
        }


        /// <summary>
        /// An index below 0 means there is no item to draw. Each entry is a black line drawn with a
        /// pen as wide as the item's value, centred vertically and inset 3 pixels. If unboxing
        /// fails, width 1 is used.
        /// </summary>
        void ComboBoxLine_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            ComboBox CB = (ComboBox)sender;
            int nWidth = 1;

            try
            {
                nWidth = (int)CB.Items[e.Index];
            }
            catch { }

            Point ptStart = new Point(e.Bounds.X + 3, e.Bounds.Y + e.Bounds.Height / 2);
            Point ptEnd = new Point(e.Bounds.Width - 3, e.Bounds.Y + e.Bounds.Height / 2);
            using (Pen pen = new Pen(Color.Black, nWidth))
                e.Graphics.DrawLine(pen, ptStart, ptEnd);
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Each entry is a filled swatch inset from the item bounds. Index 0 is white, so it alone
        /// gets a black outline to stay visible on a white list.
        /// </summary>
        void ComboBoxColour_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            ComboBox CB = (ComboBox)sender;
            SolidBrush brush = new SolidBrush((Color)CB.Items[e.Index]);
            e.Graphics.FillRectangle(brush, e.Bounds.X + 2, e.Bounds.Y + 1, e.Bounds.Width - 4, e.Bounds.Height - 3);

            brush.Dispose();

            if (e.Index == 0)
                e.Graphics.DrawRectangle(Pens.Black, e.Bounds.X + 2, e.Bounds.Y + 1, e.Bounds.Width - 4, e.Bounds.Height - 3);

            e.DrawFocusRectangle();
        }

        #endregion


        #region Annotation Functionality

        /// <summary>
        /// The hit test runs first, so clicks on an existing overlay's handles go to the panel for
        /// editing and add nothing. Outside annotation mode _AnnotationType is NONE, and the
        /// default case returns.
        /// </summary>
        private void displayPanel_MouseDown(object sender, MouseEventArgs e)
        {
            //Perform Hit test returns true if we are over an existing overlay hotspot
            if (displayPanel.OverlayHitTest(e))
                return;

            if (displayPanel.IsOverlayDragging)
            {
                _AnnotationHasChangedSinceLastSave = true;
                return;
            }

            ZENNERIO.Overlay newoverlay;

            switch (_AnnotationType)
            {
                // The scale bar is one-shot: the tool resets to NONE before the bar is built. The
                // scale comes from the loaded file's EXIF value or from the current camera zoom.
                case (ANNOTATIONTYPE.SCALEBAR):
                    {
                        //Reset the annotation mode back to NONE
                        _AnnotationType = ANNOTATIONTYPE.NONE;
                        this.Cursor = Cursors.Default;

                        newoverlay = new ZENNERIO.OverlayScaleBar();
                        float SelectedBarLength = this.ScaleBarLength;

                        ((ZENNERIO.OverlayScaleBar)newoverlay)._PixelScaleMicronsPerPix = CurrentCalibration.GetScale(_loadedFile ? -1 : m_nCurrentZoom);
                        ((ZENNERIO.OverlayScaleBar)newoverlay).ShowText = true;
                        ((ZENNERIO.OverlayScaleBar)newoverlay)._Background = true;
                        ((ZENNERIO.OverlayScaleBar)newoverlay)._Placement = this.ScaleBarPlacement;
                        int nWidth = m_ImgAnnotated[0].Width();
                        int nHeight = m_ImgAnnotated[0].Height();
                        ((ZENNERIO.OverlayScaleBar)newoverlay)._ImageSize = new Point( nWidth, nHeight);

                        //Set the desired units prior to creation
                        switch (this.ScaleBarUnits)
                        {
                            // The chosen length is converted to whole microns: 0.5 cm gives 5000,
                            // 2 mm gives 2000, and 250 µm stays 250. A fractional micron result is
                            // truncated by the int cast.
                            case ZENNERIO.Overlay.SCALEUNITS.SU_CM:
                                ((ZENNERIO.OverlayScaleBar)newoverlay)._Units = ZENNERIO.Overlay.SCALEUNITS.SU_CM;
                                ((ZENNERIO.OverlayScaleBar)newoverlay)._LengthInMicrons = (int)(SelectedBarLength * 10000.0f);
                                break;
                            case ZENNERIO.Overlay.SCALEUNITS.SU_MM:
                                ((ZENNERIO.OverlayScaleBar)newoverlay)._Units = ZENNERIO.Overlay.SCALEUNITS.SU_MM;
                                ((ZENNERIO.OverlayScaleBar)newoverlay)._LengthInMicrons = (int)(SelectedBarLength * 1000.0f);
                                break;
                            case ZENNERIO.Overlay.SCALEUNITS.SU_UM:
                                ((ZENNERIO.OverlayScaleBar)newoverlay)._Units = ZENNERIO.Overlay.SCALEUNITS.SU_UM;
                                ((ZENNERIO.OverlayScaleBar)newoverlay)._LengthInMicrons = (int)SelectedBarLength;
                                break;
                        }

                        //need to check if scale has been set
                        if (((ZENNERIO.OverlayScaleBar)newoverlay)._PixelScaleMicronsPerPix <= 0)
                        {
                            // A scale of 0 or -1 (a zoom the calibration has no value for) from
                            // GetScale is treated as uncalibrated, and no overlay is added.
                            MessageBox.Show("This objective is not calibrated - please calibrate before adding scale bar.");
                            return;
                        }
                        // The bar must span at least 10 pixels. For example, 100 µm at 12.5 µm per
                        // pixel is 8 pixels and is refused.
                        if (((ZENNERIO.OverlayScaleBar)newoverlay)._LengthInMicrons /
                            ((ZENNERIO.OverlayScaleBar)newoverlay)._PixelScaleMicronsPerPix < 10)
                        {
                            MessageBox.Show("Scale bar is too short to display!");
                            return;
                        }

                        //Set the invert color state, thickness, font and background states
                        newoverlay.Color = (this.InvertScaleBar == true) ? Color.White : Color.Black; //thick black default
                        ((ZENNERIO.OverlayScaleBar)newoverlay).BackColour = (this.InvertScaleBar == true) ? Color.Black : Color.White;
                        ((ZENNERIO.OverlayScaleBar)newoverlay)._Background = this.HasScaleBarBackground;
                        // Integer division sets the thickness. Font size 24 gives 24 / 10 = 2,
                        // plus 1, so thickness 3, and any size below 10 gives 1.
                        newoverlay.Thickness = (float)(this.ScaleBarFontSize / 10) + 1;
                        newoverlay.FontSize = this.ScaleBarFontSize;

                        displayPanel.OverlayAdd(newoverlay, e);
                        _AnnotationHasChangedSinceLastSave = true;
                        break;
                    }
                case (ANNOTATIONTYPE.SECTION):
                    {
                        if (_StickyAnnotationButtons == false)
                        {
                            _AnnotationType = ANNOTATIONTYPE.NONE;
                            this.Cursor = Cursors.Default;
                        }
                        newoverlay = new ZENNERIO.OverlayLine();


                        // The label is the current section caption, and the panel then moves on to
                        // the next subsection. Text shows only when that label is non-empty and
                        // Imager.NoText is off.
                        newoverlay.NoLine = Imager.NoLine;
                        newoverlay.ShowText = !Imager.NoText;
                        newoverlay.Label = _AnnotationCtrl.SectionCaption;

                        _AnnotationCtrl.IncrementSubSection();
                        _AnnotationCtrl.UpdateSectionButtonCaption();

                        //If the supplied text is zero length then make the annotation override the settings and 
                        //not show text
                        newoverlay.ShowText = (newoverlay.Label.Length > 0) && (!Imager.NoText);

                        newoverlay.Color = GetSelectedColor();
                        newoverlay.Thickness = GetSelectedLineWidth();
                        newoverlay.FontSize = GetSelectedFontSize();

                        displayPanel.OverlayAdd(newoverlay, e);
                        _AnnotationHasChangedSinceLastSave = true;
                        break;
                    }
                case (ANNOTATIONTYPE.LINE):
                    {
                        if (_StickyAnnotationButtons == false)
                        {
                            _AnnotationType = ANNOTATIONTYPE.NONE;
                            this.Cursor = Cursors.Default;
                        }

                        newoverlay = new ZENNERIO.OverlayLine();
                        newoverlay.ShowText = false;

                        newoverlay.Color = GetSelectedColor();
                        newoverlay.Thickness = GetSelectedLineWidth();
                        newoverlay.FontSize = GetSelectedFontSize();

                        displayPanel.OverlayAdd(newoverlay, e);
                        _AnnotationHasChangedSinceLastSave = true;
                        break;
                    }
                case (ANNOTATIONTYPE.CALIBRATIONLINE):
                    {
                        if (_StickyAnnotationButtons == false)
                        {
                            _AnnotationType = ANNOTATIONTYPE.NONE;
                            this.Cursor = Cursors.Default;
                        }
                        // Always a red line with no text, whatever colour is selected. The section
                        // caption is stored as its label but not shown.
                        newoverlay = new ZENNERIO.OverlayLine();


                        newoverlay.NoLine = false;    //show line (not arrow)
                        newoverlay.ShowText = false;
                        newoverlay.Label = _AnnotationCtrl.SectionCaption;

                        newoverlay.Color = Color.Red;
                        newoverlay.Thickness = GetSelectedLineWidth();
                        newoverlay.FontSize = GetSelectedFontSize();

                        displayPanel.OverlayAdd(newoverlay, e);
                        _AnnotationHasChangedSinceLastSave = true;
                        break;
                    }
                case (ANNOTATIONTYPE.MEASUREDLINE):
                    {
                        if (_StickyAnnotationButtons == false)
                        {
                            _AnnotationType = ANNOTATIONTYPE.NONE;
                            this.Cursor = Cursors.Default;
                        }

                        // The scale is fixed when the line is created, so later zoom changes do
                        // not alter an existing line's length text. Units other than cm, mm and µm
                        // leave Units and the length display flags at the overlay's own defaults.
                        newoverlay = new ZENNERIO.OverlayLine();
                        newoverlay.NoLine = false;
                        newoverlay.NoLengthText = false;
                        newoverlay.Label = "";
                        newoverlay.ShowText = true;

                        newoverlay.Color = GetSelectedColor();
                        newoverlay.Thickness = GetSelectedLineWidth();
                        newoverlay.FontSize = GetSelectedFontSize();

                        //update measured line scale
                        ((ZENNERIO.OverlayLine)newoverlay).MicronsPerPixel = CurrentCalibration.GetScale(_loadedFile ? -1 : m_nCurrentZoom);

                        switch (AnnotationUnits)
                        {
                            case ZENNERIO.Overlay.SCALEUNITS.SU_CM:
                                ((ZENNERIO.OverlayLine)newoverlay).Units = ZENNERIO.Overlay.SCALEUNITS.SU_CM;
                                ((ZENNERIO.OverlayLine)newoverlay).bShowLengthScaled = true;
                                ((ZENNERIO.OverlayLine)newoverlay).bShowLengthPix = false;
                                break;
                            case ZENNERIO.Overlay.SCALEUNITS.SU_MM:
                                ((ZENNERIO.OverlayLine)newoverlay).Units = ZENNERIO.Overlay.SCALEUNITS.SU_MM;
                                ((ZENNERIO.OverlayLine)newoverlay).bShowLengthScaled = true;
                                ((ZENNERIO.OverlayLine)newoverlay).bShowLengthPix = false;
                                break;
                            case ZENNERIO.Overlay.SCALEUNITS.SU_UM:
                                ((ZENNERIO.OverlayLine)newoverlay).Units = ZENNERIO.Overlay.SCALEUNITS.SU_UM;
                                ((ZENNERIO.OverlayLine)newoverlay).bShowLengthScaled = true;
                                ((ZENNERIO.OverlayLine)newoverlay).bShowLengthPix = false;
                                break;
                        }
                        displayPanel.OverlayAdd(newoverlay, e);
                        _AnnotationHasChangedSinceLastSave = true;
                        break;
                    }
                case (ANNOTATIONTYPE.ARROW):
                    {
                        if (_StickyAnnotationButtons == false)
                        {
                            _AnnotationType = ANNOTATIONTYPE.NONE;
                            this.Cursor = Cursors.Default;
                        }

                        // The label is always empty here, so ShowText is always false for arrows.
                        newoverlay = new ZENNERIO.OverlayArrow();
                        newoverlay.Label = "";
                        newoverlay.ShowText = (newoverlay.Label.Length > 0);

                        newoverlay.Color = GetSelectedColor();
                        newoverlay.Thickness = GetSelectedLineWidth();
                        newoverlay.FontSize = GetSelectedFontSize();
                        displayPanel.OverlayAdd(newoverlay, e);
                        _AnnotationHasChangedSinceLastSave = true;
                        break;
                    }
                case (ANNOTATIONTYPE.CIRCLE):
                    {
                        if (_StickyAnnotationButtons == false)
                        {
                            _AnnotationType = ANNOTATIONTYPE.NONE;
                            this.Cursor = Cursors.Default;
                        }

                        // Circles and rectangles take only colour and line width, since they draw
                        // no text.
                        newoverlay = new ZENNERIO.OverlayCircle();
                        newoverlay.Color = GetSelectedColor();
                        newoverlay.Thickness = GetSelectedLineWidth();
                        displayPanel.OverlayAdd(newoverlay, e);
                        _AnnotationHasChangedSinceLastSave = true;
                        break;
                    }
                case (ANNOTATIONTYPE.RECTANGLE):
                    {
                        if (_StickyAnnotationButtons == false)
                        {
                            _AnnotationType = ANNOTATIONTYPE.NONE;
                            this.Cursor = Cursors.Default;
                        }

                        newoverlay = new ZENNERIO.OverlayRectangleRotate();
                        newoverlay.Color = GetSelectedColor();
                        newoverlay.Thickness = GetSelectedLineWidth();
                        displayPanel.OverlayAdd(newoverlay, e);
                        _AnnotationHasChangedSinceLastSave = true;
                        break;
                    }
                case (ANNOTATIONTYPE.TEXT):
                    {
                        if (_StickyAnnotationButtons == false)
                        {
                            _AnnotationType = ANNOTATIONTYPE.NONE;
                            this.Cursor = Cursors.Default;
                        }

                        // The text comes from the annotation panel's current text, and bold
                        // follows the toolbar toggle at the moment of placement.
                        newoverlay = new ZENNERIO.OverlayText(_AnnotationCtrl.AnnotationText);
                        newoverlay.Color = GetSelectedColor();
                        newoverlay.Thickness = GetSelectedLineWidth();
                        newoverlay.FontSize = GetSelectedFontSize();
                        newoverlay.Bold = tsbtnFontBold.Checked;

                        displayPanel.OverlayAdd(newoverlay, e);
                        _AnnotationHasChangedSinceLastSave = true;
                        break;
                    }
                default:
                    {
                        return;
                    }
            }

        }

        private void displayPanel_MouseUp(object sender, MouseEventArgs e)
        {
        }
        #endregion


        #region Membrane View calibration
        /// <summary>
        /// The live state and zoom are saved before the modeless calibration form opens, so
        /// Dlg_Closed can restore them. The left panel is disabled, and MainForm_FormClosing
        /// refuses to close while dlg is set.
        /// </summary>
        private void btnCalibrate_Click(object sender, EventArgs e)
        {
            if (m_CapMngr.Device(0) == null) return;

            wasLive = IsUpdateDisplayOn;
            currentZoom = m_nCurrentZoom;

            panelControlPanel.Enabled = false;
            splitContainer1.Panel1.Enabled = false;
            // display dialog
            dlg = new FormAutoCalibrate(this);
            dlg.Closed += Dlg_Closed;
            dlg.Show();
        }

        FormAutoCalibrate dlg = null;
        bool wasLive = false;
        int currentZoom = 0;

        /// <summary>
        /// The handler is unhooked and dlg cleared first, which allows the main form to close
        /// again. The zoom steps are rebuilt from the calibration as it now stands, and the camera
        /// returns to the zoom saved before calibration.
        /// </summary>
        private void Dlg_Closed(object sender, EventArgs e)
        {
            dlg.Closed -= Dlg_Closed;
            dlg = null;

            UpdateZoomSteps();

            // Restart live
            if (wasLive)
            {
                // Only when live view was running before calibration are the live buffers rebound
                // and updates resumed. Otherwise display updates stay off.
                displayPanel.LockImage();
                displayPanel.SetBuffer(1, m_ImgDisp[1].m_Bitmap);
                displayPanel.SetBuffer(0, m_ImgDisp[0].m_Bitmap);
                displayPanel.ReleaseImage();

                IsUpdateDisplayOn = true;
            }

            m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, currentZoom);

            panelControlPanel.Enabled = true;
            splitContainer1.Panel1.Enabled = true;
        }

        /// <summary>
        /// Only a right click opens the chooser, seeded with the stored recording application. A
        /// confirmed choice is saved at once, and a left click goes to btnCalibrate_Click instead.
        /// </summary>
        private void btnRecord_MouseUp(object sender, MouseEventArgs e)
        {
            // Show file selection dialog
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                openRecordingFileDialog.FileName = Imager.RecordingApp;

                if (openRecordingFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                // Update config
                Imager.RecordingApp = openRecordingFileDialog.FileName;
                Imager.Save();
            }
        }
        #endregion



        // Get Annotation Unit 
        private void tsComboUnits_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Casts the combo index straight to the units enum and persists it through
        /// AnnotationUnits, which also runs when MainForm_Load sets the initial index.
        /// </summary>
        private void tsComboUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            //store the annotation units in persistent settings
            AnnotationUnits = (ZENNERIO.Overlay.SCALEUNITS)tsComboUnits.SelectedIndex;
        }

        private void cbZoomStep_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeZoomStep(cbZoomStep.SelectedIndex);
        }

        /// <summary>
        /// Nothing happens without calibration points. The combo index selects a calibration point,
        /// and its X value is the absolute zoom sent to the camera. For example, points at X 120
        /// and 300 with index 1 set zoom 300. An index outside SourceList, such as -1, shows a
        /// message instead of moving the camera.
        /// </summary>
        private void ChangeZoomStep(int NewZoomStep)
        {
            if (_calibration.SourceList == null)
                return;
            if (_calibration.SourceList.Count == 0)
                return;

            try
            {
                m_nCurrentZoom = (int)_calibration.SourceList[cbZoomStep.SelectedIndex].X;
                m_CapMngr.Device(0).SetCamParameter(ZENNERIO.CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, m_nCurrentZoom);
            }
            catch (IndexOutOfRangeException)
            {
                MessageBox.Show("Unable to change to requested zoom step - index out of range error.");
            }
            catch (ArgumentOutOfRangeException)
            {
                MessageBox.Show("Unable to change to requested zoom step - argument out of range error.");
            }
        }
    }
}

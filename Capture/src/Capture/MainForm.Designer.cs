namespace Capture
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnAnnotate = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnCalibrate = new System.Windows.Forms.Button();
            this.panelControlPanel = new System.Windows.Forms.Panel();
            this.panelStartEndSession = new System.Windows.Forms.Panel();
            this.btnSessionDone = new System.Windows.Forms.Button();
            this.btnSnapshot = new System.Windows.Forms.Button();
            this.btnStartSession = new System.Windows.Forms.Button();
            this.cbAutoBrightness = new System.Windows.Forms.CheckBox();
            this.panelCamControlPanel = new System.Windows.Forms.Panel();
            this.cbZoomStep = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnFocusMinus = new System.Windows.Forms.Button();
            this.btnBrightnessUp = new System.Windows.Forms.Button();
            this.btnFocusPlus = new System.Windows.Forms.Button();
            this.btnZoomDefault = new System.Windows.Forms.Button();
            this.btnBrightnessDown = new System.Windows.Forms.Button();
            this.cbFocusAuto = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnIn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOut = new System.Windows.Forms.Button();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.displayPanel = new ZENNERIO.DisplayPanel();
            this.thumbNailImageStrip1 = new ThumbNailImageStrip();
            this.imageListFullScreenToggle = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusStripLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblSeqCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblStatusResolution = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblStatusFPS = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblStatusErr = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssSaveLocLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssSaveLocation = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStatusDEBUG = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStripDisplay = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemNearestNeighbour = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBilinear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.timerSeqCapture = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.timerStatsUpdate = new System.Windows.Forms.Timer(this.components);
            this.toolTipAnnotate = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.imageListAnnotate = new System.Windows.Forms.ImageList(this.components);
            this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStripAnnotationOptions = new System.Windows.Forms.ToolStrip();
            this.tslblOptions = new System.Windows.Forms.ToolStripLabel();
            this.tslblLineColour = new System.Windows.Forms.ToolStripLabel();
            this.tscomboColour = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.tsComboLine = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsComboUnits = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripFontOptions = new System.Windows.Forms.ToolStrip();
            this.tlblFontOptions = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.tscomboFontSize = new System.Windows.Forms.ToolStripComboBox();
            this.tsbtnFontBold = new System.Windows.Forms.ToolStripButton();
            this.timerFootSwitchCorrector = new System.Windows.Forms.Timer(this.components);
            this.openRecordingFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelControlPanel.SuspendLayout();
            this.panelStartEndSession.SuspendLayout();
            this.panelCamControlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStripDisplay.SuspendLayout();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStripAnnotationOptions.SuspendLayout();
            this.toolStripFontOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.Controls.Add(this.btnLoad);
            this.splitContainer1.Panel1.Controls.Add(this.btnAnnotate);
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox1);
            this.splitContainer1.Panel1.Controls.Add(this.btnCalibrate);
            this.splitContainer1.Panel1.Controls.Add(this.panelControlPanel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1268, 947);
            this.splitContainer1.SplitterDistance = 193;
            this.splitContainer1.TabIndex = 0;
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.BackColor = System.Drawing.Color.White;
            this.btnLoad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnLoad.Enabled = false;
            this.btnLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLoad.Image = ((System.Drawing.Image)(resources.GetObject("btnLoad.Image")));
            this.btnLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLoad.Location = new System.Drawing.Point(9, 740);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.btnLoad.Size = new System.Drawing.Size(180, 58);
            this.btnLoad.TabIndex = 32;
            this.btnLoad.Text = "Load Image";
            this.btnLoad.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnLoad.UseVisualStyleBackColor = false;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnAnnotate
            // 
            this.btnAnnotate.BackColor = System.Drawing.Color.White;
            this.btnAnnotate.Enabled = false;
            this.btnAnnotate.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAnnotate.Image = ((System.Drawing.Image)(resources.GetObject("btnAnnotate.Image")));
            this.btnAnnotate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAnnotate.Location = new System.Drawing.Point(8, 805);
            this.btnAnnotate.Name = "btnAnnotate";
            this.btnAnnotate.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.btnAnnotate.Size = new System.Drawing.Size(181, 60);
            this.btnAnnotate.TabIndex = 28;
            this.btnAnnotate.Text = "Annotate";
            this.toolTip.SetToolTip(this.btnAnnotate, "Pause capture and annotate a captured image");
            this.btnAnnotate.UseVisualStyleBackColor = false;
            this.btnAnnotate.Click += new System.EventHandler(this.btnAnnotate_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(9, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(182, 50);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBox1, "Micropix - Click to license");
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // btnCalibrate
            // 
            this.btnCalibrate.BackColor = System.Drawing.Color.White;
            this.btnCalibrate.Enabled = false;
            this.btnCalibrate.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCalibrate.Image = ((System.Drawing.Image)(resources.GetObject("btnCalibrate.Image")));
            this.btnCalibrate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCalibrate.Location = new System.Drawing.Point(8, 871);
            this.btnCalibrate.Name = "btnCalibrate";
            this.btnCalibrate.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.btnCalibrate.Size = new System.Drawing.Size(181, 60);
            this.btnCalibrate.TabIndex = 31;
            this.btnCalibrate.Text = "Calibrate";
            this.toolTip.SetToolTip(this.btnCalibrate, "Launch recording app (Right mouse to choose application)");
            this.btnCalibrate.UseVisualStyleBackColor = false;
            this.btnCalibrate.Click += new System.EventHandler(this.btnCalibrate_Click);
            this.btnCalibrate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRecord_MouseUp);
            // 
            // panelControlPanel
            // 
            this.panelControlPanel.Controls.Add(this.panelStartEndSession);
            this.panelControlPanel.Controls.Add(this.cbAutoBrightness);
            this.panelControlPanel.Controls.Add(this.panelCamControlPanel);
            this.panelControlPanel.Location = new System.Drawing.Point(3, 37);
            this.panelControlPanel.Name = "panelControlPanel";
            this.panelControlPanel.Size = new System.Drawing.Size(194, 697);
            this.panelControlPanel.TabIndex = 30;
            // 
            // panelStartEndSession
            // 
            this.panelStartEndSession.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.panelStartEndSession.Controls.Add(this.btnSessionDone);
            this.panelStartEndSession.Controls.Add(this.btnSnapshot);
            this.panelStartEndSession.Controls.Add(this.btnStartSession);
            this.panelStartEndSession.Location = new System.Drawing.Point(2, 464);
            this.panelStartEndSession.Name = "panelStartEndSession";
            this.panelStartEndSession.Size = new System.Drawing.Size(190, 225);
            this.panelStartEndSession.TabIndex = 27;
            // 
            // btnSessionDone
            // 
            this.btnSessionDone.BackColor = System.Drawing.Color.White;
            this.btnSessionDone.Enabled = false;
            this.btnSessionDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSessionDone.Image = ((System.Drawing.Image)(resources.GetObject("btnSessionDone.Image")));
            this.btnSessionDone.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSessionDone.Location = new System.Drawing.Point(4, 160);
            this.btnSessionDone.Name = "btnSessionDone";
            this.btnSessionDone.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.btnSessionDone.Size = new System.Drawing.Size(180, 58);
            this.btnSessionDone.TabIndex = 5;
            this.btnSessionDone.Text = "End Session";
            this.btnSessionDone.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSessionDone.UseVisualStyleBackColor = false;
            this.btnSessionDone.Click += new System.EventHandler(this.btnSessionDone_Click);
            // 
            // btnSnapshot
            // 
            this.btnSnapshot.BackColor = System.Drawing.Color.White;
            this.btnSnapshot.Enabled = false;
            this.btnSnapshot.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSnapshot.Image = ((System.Drawing.Image)(resources.GetObject("btnSnapshot.Image")));
            this.btnSnapshot.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSnapshot.Location = new System.Drawing.Point(4, 73);
            this.btnSnapshot.Name = "btnSnapshot";
            this.btnSnapshot.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.btnSnapshot.Size = new System.Drawing.Size(180, 81);
            this.btnSnapshot.TabIndex = 5;
            this.btnSnapshot.Text = "Capture Image";
            this.btnSnapshot.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip.SetToolTip(this.btnSnapshot, "Capture a single image using the sequence location and filename");
            this.btnSnapshot.UseVisualStyleBackColor = false;
            this.btnSnapshot.Click += new System.EventHandler(this.btnSnapshot_Click);
            // 
            // btnStartSession
            // 
            this.btnStartSession.BackColor = System.Drawing.Color.White;
            this.btnStartSession.Enabled = false;
            this.btnStartSession.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartSession.Image = ((System.Drawing.Image)(resources.GetObject("btnStartSession.Image")));
            this.btnStartSession.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStartSession.Location = new System.Drawing.Point(4, 7);
            this.btnStartSession.Name = "btnStartSession";
            this.btnStartSession.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.btnStartSession.Size = new System.Drawing.Size(180, 58);
            this.btnStartSession.TabIndex = 3;
            this.btnStartSession.Text = "Start Session";
            this.btnStartSession.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip.SetToolTip(this.btnStartSession, "Configure the save options");
            this.btnStartSession.UseVisualStyleBackColor = false;
            this.btnStartSession.Click += new System.EventHandler(this.btnStartSession_Click);
            // 
            // cbAutoBrightness
            // 
            this.cbAutoBrightness.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbAutoBrightness.Enabled = false;
            this.cbAutoBrightness.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbAutoBrightness.Location = new System.Drawing.Point(133, -14);
            this.cbAutoBrightness.Name = "cbAutoBrightness";
            this.cbAutoBrightness.Size = new System.Drawing.Size(53, 35);
            this.cbAutoBrightness.TabIndex = 25;
            this.cbAutoBrightness.Text = "Auto";
            this.cbAutoBrightness.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbAutoBrightness.UseVisualStyleBackColor = true;
            this.cbAutoBrightness.Visible = false;
            this.cbAutoBrightness.CheckedChanged += new System.EventHandler(this.cbAutoBrightness_CheckedChanged);
            // 
            // panelCamControlPanel
            // 
            this.panelCamControlPanel.Controls.Add(this.cbZoomStep);
            this.panelCamControlPanel.Controls.Add(this.label4);
            this.panelCamControlPanel.Controls.Add(this.btnFocusMinus);
            this.panelCamControlPanel.Controls.Add(this.btnBrightnessUp);
            this.panelCamControlPanel.Controls.Add(this.btnFocusPlus);
            this.panelCamControlPanel.Controls.Add(this.btnZoomDefault);
            this.panelCamControlPanel.Controls.Add(this.btnBrightnessDown);
            this.panelCamControlPanel.Controls.Add(this.cbFocusAuto);
            this.panelCamControlPanel.Controls.Add(this.label1);
            this.panelCamControlPanel.Controls.Add(this.label3);
            this.panelCamControlPanel.Controls.Add(this.btnIn);
            this.panelCamControlPanel.Controls.Add(this.label2);
            this.panelCamControlPanel.Controls.Add(this.btnOut);
            this.panelCamControlPanel.Location = new System.Drawing.Point(3, 12);
            this.panelCamControlPanel.Name = "panelCamControlPanel";
            this.panelCamControlPanel.Size = new System.Drawing.Size(190, 451);
            this.panelCamControlPanel.TabIndex = 29;
            // 
            // cbZoomStep
            // 
            this.cbZoomStep.BackColor = System.Drawing.Color.White;
            this.cbZoomStep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZoomStep.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbZoomStep.FormattingEnabled = true;
            this.cbZoomStep.Location = new System.Drawing.Point(62, 253);
            this.cbZoomStep.Name = "cbZoomStep";
            this.cbZoomStep.Size = new System.Drawing.Size(121, 28);
            this.cbZoomStep.TabIndex = 28;
            this.cbZoomStep.SelectedIndexChanged += new System.EventHandler(this.cbZoomStep_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(3, 256);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 20);
            this.label4.TabIndex = 27;
            this.label4.Text = "Step";
            // 
            // btnFocusMinus
            // 
            this.btnFocusMinus.BackColor = System.Drawing.Color.White;
            this.btnFocusMinus.Enabled = false;
            this.btnFocusMinus.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFocusMinus.Image = ((System.Drawing.Image)(resources.GetObject("btnFocusMinus.Image")));
            this.btnFocusMinus.Location = new System.Drawing.Point(3, 325);
            this.btnFocusMinus.Name = "btnFocusMinus";
            this.btnFocusMinus.Size = new System.Drawing.Size(85, 70);
            this.btnFocusMinus.TabIndex = 5;
            this.btnFocusMinus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip.SetToolTip(this.btnFocusMinus, "Focus Near");
            this.btnFocusMinus.UseVisualStyleBackColor = false;
            this.btnFocusMinus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnFocusMinus_MouseDown);
            this.btnFocusMinus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnFocus_MouseUp);
            // 
            // btnBrightnessUp
            // 
            this.btnBrightnessUp.BackColor = System.Drawing.Color.White;
            this.btnBrightnessUp.Enabled = false;
            this.btnBrightnessUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrightnessUp.Image = ((System.Drawing.Image)(resources.GetObject("btnBrightnessUp.Image")));
            this.btnBrightnessUp.Location = new System.Drawing.Point(98, 25);
            this.btnBrightnessUp.Name = "btnBrightnessUp";
            this.btnBrightnessUp.Size = new System.Drawing.Size(85, 70);
            this.btnBrightnessUp.TabIndex = 5;
            this.btnBrightnessUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip.SetToolTip(this.btnBrightnessUp, "Increase auto brightness level");
            this.btnBrightnessUp.UseVisualStyleBackColor = false;
            this.btnBrightnessUp.Click += new System.EventHandler(this.btnBrightnessUp_Click);
            // 
            // btnFocusPlus
            // 
            this.btnFocusPlus.BackColor = System.Drawing.Color.White;
            this.btnFocusPlus.Enabled = false;
            this.btnFocusPlus.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFocusPlus.Image = ((System.Drawing.Image)(resources.GetObject("btnFocusPlus.Image")));
            this.btnFocusPlus.Location = new System.Drawing.Point(98, 325);
            this.btnFocusPlus.Name = "btnFocusPlus";
            this.btnFocusPlus.Size = new System.Drawing.Size(85, 70);
            this.btnFocusPlus.TabIndex = 5;
            this.btnFocusPlus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip.SetToolTip(this.btnFocusPlus, "Focus Far");
            this.btnFocusPlus.UseVisualStyleBackColor = false;
            this.btnFocusPlus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnFocusPlus_MouseDown);
            this.btnFocusPlus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnFocus_MouseUp);
            // 
            // btnZoomDefault
            // 
            this.btnZoomDefault.BackColor = System.Drawing.Color.White;
            this.btnZoomDefault.Enabled = false;
            this.btnZoomDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnZoomDefault.Location = new System.Drawing.Point(3, 202);
            this.btnZoomDefault.Name = "btnZoomDefault";
            this.btnZoomDefault.Size = new System.Drawing.Size(180, 48);
            this.btnZoomDefault.TabIndex = 26;
            this.btnZoomDefault.Text = "Default";
            this.toolTip.SetToolTip(this.btnZoomDefault, "Zoom to default position");
            this.btnZoomDefault.UseVisualStyleBackColor = false;
            this.btnZoomDefault.Click += new System.EventHandler(this.btnZoomDefault_Click);
            // 
            // btnBrightnessDown
            // 
            this.btnBrightnessDown.BackColor = System.Drawing.Color.White;
            this.btnBrightnessDown.Enabled = false;
            this.btnBrightnessDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrightnessDown.Image = ((System.Drawing.Image)(resources.GetObject("btnBrightnessDown.Image")));
            this.btnBrightnessDown.Location = new System.Drawing.Point(3, 25);
            this.btnBrightnessDown.Name = "btnBrightnessDown";
            this.btnBrightnessDown.Size = new System.Drawing.Size(85, 70);
            this.btnBrightnessDown.TabIndex = 5;
            this.btnBrightnessDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip.SetToolTip(this.btnBrightnessDown, "Decrease auto brightness level");
            this.btnBrightnessDown.UseVisualStyleBackColor = false;
            this.btnBrightnessDown.Click += new System.EventHandler(this.btnBrightnessDown_Click);
            // 
            // cbFocusAuto
            // 
            this.cbFocusAuto.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbFocusAuto.BackColor = System.Drawing.Color.White;
            this.cbFocusAuto.Enabled = false;
            this.cbFocusAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbFocusAuto.Location = new System.Drawing.Point(3, 398);
            this.cbFocusAuto.Name = "cbFocusAuto";
            this.cbFocusAuto.Size = new System.Drawing.Size(180, 48);
            this.cbFocusAuto.TabIndex = 25;
            this.cbFocusAuto.Text = "Auto";
            this.cbFocusAuto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.cbFocusAuto, "Auto focus");
            this.cbFocusAuto.UseVisualStyleBackColor = false;
            this.cbFocusAuto.CheckedChanged += new System.EventHandler(this.cbFocusAuto_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 20);
            this.label1.TabIndex = 8;
            this.label1.Text = "Brightness";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 304);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 20);
            this.label3.TabIndex = 8;
            this.label3.Text = "Focus";
            // 
            // btnIn
            // 
            this.btnIn.BackColor = System.Drawing.Color.White;
            this.btnIn.Enabled = false;
            this.btnIn.Image = ((System.Drawing.Image)(resources.GetObject("btnIn.Image")));
            this.btnIn.Location = new System.Drawing.Point(98, 129);
            this.btnIn.Name = "btnIn";
            this.btnIn.Size = new System.Drawing.Size(85, 70);
            this.btnIn.TabIndex = 22;
            this.toolTip.SetToolTip(this.btnIn, "Zoom in");
            this.btnIn.UseVisualStyleBackColor = false;
            this.btnIn.Click += new System.EventHandler(this.btnIn_Click);
            this.btnIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnIn_MouseDown);
            this.btnIn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnIn_MouseUp);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 108);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 20);
            this.label2.TabIndex = 8;
            this.label2.Text = "Zoom";
            // 
            // btnOut
            // 
            this.btnOut.BackColor = System.Drawing.Color.White;
            this.btnOut.Enabled = false;
            this.btnOut.Image = ((System.Drawing.Image)(resources.GetObject("btnOut.Image")));
            this.btnOut.Location = new System.Drawing.Point(3, 129);
            this.btnOut.Name = "btnOut";
            this.btnOut.Size = new System.Drawing.Size(85, 70);
            this.btnOut.TabIndex = 21;
            this.toolTip.SetToolTip(this.btnOut, "Zoom out");
            this.btnOut.UseVisualStyleBackColor = false;
            this.btnOut.Click += new System.EventHandler(this.btnOut_Click);
            this.btnOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnOut_MouseDown);
            this.btnOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnOut_MouseUp);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.displayPanel);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.thumbNailImageStrip1);
            this.splitContainer2.Size = new System.Drawing.Size(1071, 947);
            this.splitContainer2.SplitterDistance = 715;
            this.splitContainer2.TabIndex = 5;
            // 
            // displayPanel
            // 
            this.displayPanel.AutoSize = false;
            this.displayPanel.BotRight = new System.Drawing.Point(0, 0);
            this.displayPanel.ContextMenuStrip = this.contextMenuStripDisplay;
            this.displayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.displayPanel.GridColorAlternate = System.Drawing.Color.Gainsboro;
            this.displayPanel.Image = null;
            this.displayPanel.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.displayPanel.Location = new System.Drawing.Point(0, 0);
            this.displayPanel.MouseClickZoom = false;
            this.displayPanel.MouseWheelZoom = false;
            this.displayPanel.Name = "displayPanel";
            this.displayPanel.Size = new System.Drawing.Size(715, 947);
            this.displayPanel.TabIndex = 0;
            this.displayPanel.TopLeft = new System.Drawing.Point(0, 0);
            this.displayPanel.ZoomIncrement = 0;
            this.displayPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.displayPanel_MouseDown);
            this.displayPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.displayPanel_MouseUp);
            // 
            // thumbNailImageStrip1
            // 
            this.thumbNailImageStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thumbNailImageStrip1.Location = new System.Drawing.Point(0, 0);
            this.thumbNailImageStrip1.Name = "thumbNailImageStrip1";
            this.thumbNailImageStrip1.Size = new System.Drawing.Size(352, 947);
            this.thumbNailImageStrip1.TabIndex = 4;
            this.thumbNailImageStrip1.Load += new System.EventHandler(this.thumbNailImageStrip1_Load);
            // 
            // imageListFullScreenToggle
            // 
            this.imageListFullScreenToggle.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFullScreenToggle.ImageStream")));
            this.imageListFullScreenToggle.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListFullScreenToggle.Images.SetKeyName(0, "fullscreen.png");
            this.imageListFullScreenToggle.Images.SetKeyName(1, "fullscreen_exit.png");
            // 
            // statusStrip1
            // 
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusStripLabel,
            this.lblSeqCount,
            this.lblStatusResolution,
            this.lblStatusFPS,
            this.lblStatusErr,
            this.tssSaveLocLabel,
            this.tssSaveLocation,
            this.tsStatusDEBUG});
            this.statusStrip1.Location = new System.Drawing.Point(0, 25);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1268, 22);
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusStripLabel
            // 
            this.StatusStripLabel.Name = "StatusStripLabel";
            this.StatusStripLabel.Size = new System.Drawing.Size(59, 17);
            this.StatusStripLabel.Text = "No Image";
            // 
            // lblSeqCount
            // 
            this.lblSeqCount.Name = "lblSeqCount";
            this.lblSeqCount.Size = new System.Drawing.Size(0, 17);
            // 
            // lblStatusResolution
            // 
            this.lblStatusResolution.Name = "lblStatusResolution";
            this.lblStatusResolution.Size = new System.Drawing.Size(54, 17);
            this.lblStatusResolution.Text = "1024x768";
            // 
            // lblStatusFPS
            // 
            this.lblStatusFPS.Name = "lblStatusFPS";
            this.lblStatusFPS.Size = new System.Drawing.Size(35, 17);
            this.lblStatusFPS.Text = "FPS 0";
            this.lblStatusFPS.Visible = false;
            // 
            // lblStatusErr
            // 
            this.lblStatusErr.Name = "lblStatusErr";
            this.lblStatusErr.Size = new System.Drawing.Size(0, 17);
            // 
            // tssSaveLocLabel
            // 
            this.tssSaveLocLabel.Name = "tssSaveLocLabel";
            this.tssSaveLocLabel.Size = new System.Drawing.Size(83, 17);
            this.tssSaveLocLabel.Text = "Save Location:";
            // 
            // tssSaveLocation
            // 
            this.tssSaveLocation.IsLink = true;
            this.tssSaveLocation.Name = "tssSaveLocation";
            this.tssSaveLocation.Size = new System.Drawing.Size(77, 17);
            this.tssSaveLocation.Text = "Save location";
            this.tssSaveLocation.Click += new System.EventHandler(this.tssSaveLocation_Click);
            // 
            // tsStatusDEBUG
            // 
            this.tsStatusDEBUG.Name = "tsStatusDEBUG";
            this.tsStatusDEBUG.Size = new System.Drawing.Size(0, 17);
            // 
            // contextMenuStripDisplay
            // 
            this.contextMenuStripDisplay.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStripDisplay.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripSeparator1,
            this.toolStripMenuItemNearestNeighbour,
            this.toolStripMenuItemBilinear});
            this.contextMenuStripDisplay.Name = "contextMenuStripDisplay";
            this.contextMenuStripDisplay.Size = new System.Drawing.Size(170, 76);
            this.contextMenuStripDisplay.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripDisplay_Opening);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(169, 22);
            this.toolStripMenuItem1.Text = "Display Mode:";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(166, 6);
            // 
            // toolStripMenuItemNearestNeighbour
            // 
            this.toolStripMenuItemNearestNeighbour.Name = "toolStripMenuItemNearestNeighbour";
            this.toolStripMenuItemNearestNeighbour.Size = new System.Drawing.Size(169, 22);
            this.toolStripMenuItemNearestNeighbour.Text = "Fastest Rate";
            this.toolStripMenuItemNearestNeighbour.Click += new System.EventHandler(this.toolStripMenuItemNearestNeighbour_Click);
            // 
            // toolStripMenuItemBilinear
            // 
            this.toolStripMenuItemBilinear.Name = "toolStripMenuItemBilinear";
            this.toolStripMenuItemBilinear.Size = new System.Drawing.Size(169, 22);
            this.toolStripMenuItemBilinear.Text = "Prefiltered Quality";
            this.toolStripMenuItemBilinear.Click += new System.EventHandler(this.toolStripMenuItemBilinear_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 300;
            // 
            // timerSeqCapture
            // 
            this.timerSeqCapture.Interval = 1000;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "jpg";
            this.saveFileDialog.Filter = "JPEG files|*.jpg|TIFF files|*.tiff";
            this.saveFileDialog.OverwritePrompt = false;
            this.saveFileDialog.Title = "Save a single image";
            // 
            // timerStatsUpdate
            // 
            this.timerStatsUpdate.Interval = 500;
            this.timerStatsUpdate.Tick += new System.EventHandler(this.timerStatsUpdate_Tick);
            // 
            // toolTipAnnotate
            // 
            this.toolTipAnnotate.AutoPopDelay = 5000;
            this.toolTipAnnotate.InitialDelay = 400;
            this.toolTipAnnotate.ReshowDelay = 100;
            this.toolTipAnnotate.ToolTipTitle = "Annotate";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "jpg";
            this.openFileDialog.FileName = "MicropixCapture.jpg";
            this.openFileDialog.Filter = "JPEG files|*.jpg|TIFF files|*.tiff";
            this.openFileDialog.Title = "Load an image file";
            // 
            // imageListAnnotate
            // 
            this.imageListAnnotate.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAnnotate.ImageStream")));
            this.imageListAnnotate.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListAnnotate.Images.SetKeyName(0, "pause48.png");
            this.imageListAnnotate.Images.SetKeyName(1, "play48.png");
            // 
            // BottomToolStripPanel
            // 
            this.BottomToolStripPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.BottomToolStripPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomToolStripPanel.Location = new System.Drawing.Point(0, 659);
            this.BottomToolStripPanel.Name = "BottomToolStripPanel";
            this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.BottomToolStripPanel.Size = new System.Drawing.Size(1059, 0);
            // 
            // TopToolStripPanel
            // 
            this.TopToolStripPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.TopToolStripPanel.Name = "TopToolStripPanel";
            this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.TopToolStripPanel.Size = new System.Drawing.Size(150, 25);
            // 
            // RightToolStripPanel
            // 
            this.RightToolStripPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightToolStripPanel.Location = new System.Drawing.Point(150, 25);
            this.RightToolStripPanel.Name = "RightToolStripPanel";
            this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.RightToolStripPanel.Size = new System.Drawing.Size(0, 150);
            // 
            // LeftToolStripPanel
            // 
            this.LeftToolStripPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.LeftToolStripPanel.Name = "LeftToolStripPanel";
            this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.LeftToolStripPanel.Size = new System.Drawing.Size(0, 659);
            // 
            // ContentPanel
            // 
            this.ContentPanel.Size = new System.Drawing.Size(1059, 659);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.toolStripAnnotationOptions);
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.toolStripFontOptions);
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1268, 947);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(1268, 994);
            this.toolStripContainer1.TabIndex = 4;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanelVisible = false;
            // 
            // toolStripAnnotationOptions
            // 
            this.toolStripAnnotationOptions.AllowMerge = false;
            this.toolStripAnnotationOptions.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripAnnotationOptions.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAnnotationOptions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripAnnotationOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslblOptions,
            this.tslblLineColour,
            this.tscomboColour,
            this.toolStripLabel5,
            this.tsComboLine,
            this.toolStripLabel1,
            this.tsComboUnits});
            this.toolStripAnnotationOptions.Location = new System.Drawing.Point(3, 0);
            this.toolStripAnnotationOptions.Name = "toolStripAnnotationOptions";
            this.toolStripAnnotationOptions.Size = new System.Drawing.Size(631, 25);
            this.toolStripAnnotationOptions.TabIndex = 4;
            // 
            // tslblOptions
            // 
            this.tslblOptions.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tslblOptions.Name = "tslblOptions";
            this.tslblOptions.Size = new System.Drawing.Size(118, 22);
            this.tslblOptions.Text = "Annotation Options:";
            // 
            // tslblLineColour
            // 
            this.tslblLineColour.Name = "tslblLineColour";
            this.tslblLineColour.Size = new System.Drawing.Size(46, 22);
            this.tslblLineColour.Text = "Colour:";
            // 
            // tscomboColour
            // 
            this.tscomboColour.Name = "tscomboColour";
            this.tscomboColour.Size = new System.Drawing.Size(118, 25);
            this.tscomboColour.ToolTipText = "Colour selection for annotations";
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(67, 22);
            this.toolStripLabel5.Text = "Line Width:";
            this.toolStripLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsComboLine
            // 
            this.tsComboLine.Name = "tsComboLine";
            this.tsComboLine.Size = new System.Drawing.Size(118, 25);
            this.tsComboLine.ToolTipText = "Line size selection for annotations";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(34, 22);
            this.toolStripLabel1.Text = "Units";
            // 
            // tsComboUnits
            // 
            this.tsComboUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsComboUnits.Items.AddRange(new object[] {
            "Centimeters (cm)",
            "Millimeters (mm)",
            "Micrometers (um)",
            ""});
            this.tsComboUnits.Name = "tsComboUnits";
            this.tsComboUnits.Size = new System.Drawing.Size(121, 25);
            this.tsComboUnits.SelectedIndexChanged += new System.EventHandler(this.tsComboUnits_SelectedIndexChanged);
            this.tsComboUnits.Click += new System.EventHandler(this.tsComboUnits_Click);
            // 
            // toolStripFontOptions
            // 
            this.toolStripFontOptions.AllowMerge = false;
            this.toolStripFontOptions.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripFontOptions.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripFontOptions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFontOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlblFontOptions,
            this.toolStripLabel4,
            this.tscomboFontSize,
            this.tsbtnFontBold});
            this.toolStripFontOptions.Location = new System.Drawing.Point(795, 0);
            this.toolStripFontOptions.Name = "toolStripFontOptions";
            this.toolStripFontOptions.Size = new System.Drawing.Size(211, 25);
            this.toolStripFontOptions.TabIndex = 5;
            // 
            // tlblFontOptions
            // 
            this.tlblFontOptions.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tlblFontOptions.Name = "tlblFontOptions";
            this.tlblFontOptions.Size = new System.Drawing.Size(81, 22);
            this.tlblFontOptions.Text = "Text Options:";
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(27, 22);
            this.toolStripLabel4.Text = "Size";
            // 
            // tscomboFontSize
            // 
            this.tscomboFontSize.Name = "tscomboFontSize";
            this.tscomboFontSize.Size = new System.Drawing.Size(75, 25);
            this.tscomboFontSize.ToolTipText = "Font size selection for annotations";
            // 
            // tsbtnFontBold
            // 
            this.tsbtnFontBold.CheckOnClick = true;
            this.tsbtnFontBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnFontBold.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsbtnFontBold.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnFontBold.Image")));
            this.tsbtnFontBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnFontBold.Name = "tsbtnFontBold";
            this.tsbtnFontBold.Size = new System.Drawing.Size(23, 22);
            this.tsbtnFontBold.Text = "B";
            this.tsbtnFontBold.ToolTipText = "Toggle bold font";
            // 
            // timerFootSwitchCorrector
            // 
            this.timerFootSwitchCorrector.Enabled = true;
            this.timerFootSwitchCorrector.Tick += new System.EventHandler(this.timerFootSwitchCorrector_Tick);
            // 
            // openRecordingFileDialog
            // 
            this.openRecordingFileDialog.DefaultExt = "exe";
            this.openRecordingFileDialog.FileName = "C:\\Program Files (x86)\\Microsoft Expression\\Encoder 4 and launches EEScreen.exe ";
            this.openRecordingFileDialog.Filter = "Applications|*.exe|All Files|*.*";
            this.openRecordingFileDialog.InitialDirectory = "C:\\Program Files (x86)\\Microsoft Expression\\";
            this.openRecordingFileDialog.Title = "Choose Recording Application ";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1268, 994);
            this.Controls.Add(this.toolStripContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(1233, 898);
            this.Name = "MainForm";
            this.Text = "Macro-imager";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelControlPanel.ResumeLayout(false);
            this.panelStartEndSession.ResumeLayout(false);
            this.panelCamControlPanel.ResumeLayout(false);
            this.panelCamControlPanel.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStripDisplay.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStripAnnotationOptions.ResumeLayout(false);
            this.toolStripAnnotationOptions.PerformLayout();
            this.toolStripFontOptions.ResumeLayout(false);
            this.toolStripFontOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnSnapshot;
        private System.Windows.Forms.Button btnStartSession;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel StatusStripLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Timer timerSeqCapture;
        private System.Windows.Forms.ToolStripStatusLabel lblSeqCount;
        private System.Windows.Forms.ToolStripStatusLabel lblStatusResolution;
        private System.Windows.Forms.ToolStripStatusLabel lblStatusFPS;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ImageList imageListFullScreenToggle;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDisplay;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemNearestNeighbour;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBilinear;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Timer timerStatsUpdate;
        private System.Windows.Forms.ToolStripStatusLabel lblStatusErr;
        private System.Windows.Forms.ToolTip toolTipAnnotate;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ImageList imageListAnnotate;
        private System.Windows.Forms.Button btnBrightnessUp;
        private System.Windows.Forms.Button btnSessionDone;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBrightnessDown;
        public ZENNERIO.DisplayPanel displayPanel;
        private System.Windows.Forms.Button btnIn;
        private System.Windows.Forms.Button btnOut;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbFocusAuto;
        private System.Windows.Forms.CheckBox cbAutoBrightness;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnFocusMinus;
        private System.Windows.Forms.Button btnFocusPlus;
        private System.Windows.Forms.Button btnZoomDefault;
        private System.Windows.Forms.Panel panelStartEndSession;
        private ThumbNailImageStrip thumbNailImageStrip1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStripStatusLabel tssSaveLocation;
        private System.Windows.Forms.ToolStripStatusLabel tssSaveLocLabel;
        private System.Windows.Forms.Timer timerFootSwitchCorrector;
        private System.Windows.Forms.ToolStripStatusLabel tsStatusDEBUG;
        private System.Windows.Forms.Button btnAnnotate;
        private System.Windows.Forms.ToolStrip toolStripFontOptions;
        private System.Windows.Forms.ToolStripLabel tlblFontOptions;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripComboBox tscomboFontSize;
        private System.Windows.Forms.ToolStripButton tsbtnFontBold;
        private System.Windows.Forms.ToolStrip toolStripAnnotationOptions;
        private System.Windows.Forms.ToolStripLabel tslblOptions;
        private System.Windows.Forms.ToolStripLabel tslblLineColour;
        private System.Windows.Forms.ToolStripComboBox tscomboColour;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.ToolStripComboBox tsComboLine;
        private System.Windows.Forms.ToolStripContentPanel ContentPanel;
        private System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
        private System.Windows.Forms.ToolStripPanel RightToolStripPanel;
        private System.Windows.Forms.ToolStripPanel TopToolStripPanel;
        private System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
        private System.Windows.Forms.Panel panelControlPanel;
        private System.Windows.Forms.Panel panelCamControlPanel;
        private System.Windows.Forms.Button btnCalibrate;
        private System.Windows.Forms.OpenFileDialog openRecordingFileDialog;
        public System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox tsComboUnits;
        private System.Windows.Forms.ComboBox cbZoomStep;
        private System.Windows.Forms.Label label4;
    }
}

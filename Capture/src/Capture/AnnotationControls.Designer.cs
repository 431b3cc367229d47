namespace Capture
{
    partial class AnnotationControls
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnnotationControls));
            this.btnUndoLast = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnMeasure = new System.Windows.Forms.Button();
            this.btnArrow = new System.Windows.Forms.Button();
            this.btnCircle = new System.Windows.Forms.Button();
            this.btnRectangle = new System.Windows.Forms.Button();
            this.btnText = new System.Windows.Forms.Button();
            this.listBoxText = new System.Windows.Forms.ListBox();
            this.tbText = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnSkipSection = new System.Windows.Forms.Button();
            this.btnNextSection = new System.Windows.Forms.Button();
            this.btnSectionReset = new System.Windows.Forms.Button();
            this.btnSectionOptions = new System.Windows.Forms.Button();
            this.btnSectionAdd = new System.Windows.Forms.Button();
            this.btnScaleBar = new System.Windows.Forms.Button();
            this.btnLine = new System.Windows.Forms.Button();
            this.groupBoxSection = new System.Windows.Forms.GroupBox();
            this.groupBoxSection.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnUndoLast
            // 
            this.btnUndoLast.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUndoLast.BackColor = System.Drawing.SystemColors.Control;
            this.btnUndoLast.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnUndoLast.FlatAppearance.BorderSize = 2;
            this.btnUndoLast.Image = ((System.Drawing.Image)(resources.GetObject("btnUndoLast.Image")));
            this.btnUndoLast.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUndoLast.Location = new System.Drawing.Point(4, 4);
            this.btnUndoLast.Name = "btnUndoLast";
            this.btnUndoLast.Size = new System.Drawing.Size(180, 40);
            this.btnUndoLast.TabIndex = 0;
            this.btnUndoLast.Text = "Undo";
            this.toolTip1.SetToolTip(this.btnUndoLast, "Undo previous annotation");
            this.btnUndoLast.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.Location = new System.Drawing.Point(4, 50);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(180, 40);
            this.btnClear.TabIndex = 1;
            this.btnClear.Text = "Clear All";
            this.toolTip1.SetToolTip(this.btnClear, "Clear all annotation");
            this.btnClear.UseVisualStyleBackColor = true;
            // 
            // btnMeasure
            // 
            this.btnMeasure.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMeasure.Image = ((System.Drawing.Image)(resources.GetObject("btnMeasure.Image")));
            this.btnMeasure.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMeasure.Location = new System.Drawing.Point(3, 610);
            this.btnMeasure.Name = "btnMeasure";
            this.btnMeasure.Size = new System.Drawing.Size(180, 40);
            this.btnMeasure.TabIndex = 2;
            this.btnMeasure.Text = "Measure";
            this.toolTip1.SetToolTip(this.btnMeasure, "Measure a distance");
            this.btnMeasure.UseVisualStyleBackColor = true;
            // 
            // btnArrow
            // 
            this.btnArrow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnArrow.Image = ((System.Drawing.Image)(resources.GetObject("btnArrow.Image")));
            this.btnArrow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnArrow.Location = new System.Drawing.Point(5, 143);
            this.btnArrow.Name = "btnArrow";
            this.btnArrow.Size = new System.Drawing.Size(180, 40);
            this.btnArrow.TabIndex = 3;
            this.btnArrow.Text = "Arrow";
            this.toolTip1.SetToolTip(this.btnArrow, "Add arrow annotation");
            this.btnArrow.UseVisualStyleBackColor = true;
            // 
            // btnCircle
            // 
            this.btnCircle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCircle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnCircle.Image = ((System.Drawing.Image)(resources.GetObject("btnCircle.Image")));
            this.btnCircle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCircle.Location = new System.Drawing.Point(5, 189);
            this.btnCircle.Name = "btnCircle";
            this.btnCircle.Size = new System.Drawing.Size(180, 40);
            this.btnCircle.TabIndex = 4;
            this.btnCircle.Text = "Circle";
            this.toolTip1.SetToolTip(this.btnCircle, "Add circle annotation");
            this.btnCircle.UseVisualStyleBackColor = true;
            // 
            // btnRectangle
            // 
            this.btnRectangle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRectangle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnRectangle.Image = ((System.Drawing.Image)(resources.GetObject("btnRectangle.Image")));
            this.btnRectangle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRectangle.Location = new System.Drawing.Point(5, 235);
            this.btnRectangle.Name = "btnRectangle";
            this.btnRectangle.Size = new System.Drawing.Size(180, 40);
            this.btnRectangle.TabIndex = 5;
            this.btnRectangle.Text = "Rectangle";
            this.toolTip1.SetToolTip(this.btnRectangle, "Add rectangle annotation");
            this.btnRectangle.UseVisualStyleBackColor = true;
            // 
            // btnText
            // 
            this.btnText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnText.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnText.Image = ((System.Drawing.Image)(resources.GetObject("btnText.Image")));
            this.btnText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnText.Location = new System.Drawing.Point(3, 431);
            this.btnText.Name = "btnText";
            this.btnText.Size = new System.Drawing.Size(180, 40);
            this.btnText.TabIndex = 6;
            this.btnText.Text = "Text";
            this.toolTip1.SetToolTip(this.btnText, "Add text annotation using text below");
            this.btnText.UseVisualStyleBackColor = true;
            this.btnText.Click += new System.EventHandler(this.btnText_Click);
            // 
            // listBoxText
            // 
            this.listBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxText.FormattingEnabled = true;
            this.listBoxText.ItemHeight = 16;
            this.listBoxText.Items.AddRange(new object[] {
            "Recent Text 1",
            "Recent Text 2",
            "Recent Text 3",
            "Recent Text 4",
            "Recent Text 5",
            "Recent Text 6"});
            this.listBoxText.Location = new System.Drawing.Point(4, 506);
            this.listBoxText.Name = "listBoxText";
            this.listBoxText.Size = new System.Drawing.Size(180, 52);
            this.listBoxText.TabIndex = 7;
            this.toolTip1.SetToolTip(this.listBoxText, "Recently used text items");
            this.listBoxText.SelectedIndexChanged += new System.EventHandler(this.listBoxText_SelectedIndexChanged);
            // 
            // tbText
            // 
            this.tbText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbText.Location = new System.Drawing.Point(3, 478);
            this.tbText.Name = "tbText";
            this.tbText.Size = new System.Drawing.Size(180, 22);
            this.tbText.TabIndex = 8;
            this.toolTip1.SetToolTip(this.tbText, "Text to be used in annotation");
            this.tbText.TextChanged += new System.EventHandler(this.tbText_TextChanged);
            this.tbText.Enter += new System.EventHandler(this.tbText_Enter);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(3, 659);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(180, 40);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "Save";
            this.toolTip1.SetToolTip(this.btnSave, "Save image to file using annotation extension on filename");
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSkipSection
            // 
            this.btnSkipSection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSkipSection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSkipSection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSkipSection.Location = new System.Drawing.Point(87, 63);
            this.btnSkipSection.Name = "btnSkipSection";
            this.btnSkipSection.Size = new System.Drawing.Size(83, 32);
            this.btnSkipSection.TabIndex = 6;
            this.btnSkipSection.Text = "Skip";
            this.toolTip1.SetToolTip(this.btnSkipSection, "Add rectangle annotation");
            this.btnSkipSection.UseVisualStyleBackColor = true;
            this.btnSkipSection.Click += new System.EventHandler(this.btnSkipSection_Click);
            // 
            // btnNextSection
            // 
            this.btnNextSection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNextSection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnNextSection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNextSection.Location = new System.Drawing.Point(6, 63);
            this.btnNextSection.Name = "btnNextSection";
            this.btnNextSection.Size = new System.Drawing.Size(83, 32);
            this.btnNextSection.TabIndex = 7;
            this.btnNextSection.Text = "Next";
            this.toolTip1.SetToolTip(this.btnNextSection, "Add rectangle annotation");
            this.btnNextSection.UseVisualStyleBackColor = true;
            this.btnNextSection.Click += new System.EventHandler(this.btnNextSection_Click);
            // 
            // btnSectionReset
            // 
            this.btnSectionReset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSectionReset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSectionReset.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSectionReset.Location = new System.Drawing.Point(87, 102);
            this.btnSectionReset.Name = "btnSectionReset";
            this.btnSectionReset.Size = new System.Drawing.Size(83, 32);
            this.btnSectionReset.TabIndex = 8;
            this.btnSectionReset.Text = "Reset";
            this.toolTip1.SetToolTip(this.btnSectionReset, "Add rectangle annotation");
            this.btnSectionReset.UseVisualStyleBackColor = true;
            this.btnSectionReset.Click += new System.EventHandler(this.btnSectionReset_Click);
            // 
            // btnSectionOptions
            // 
            this.btnSectionOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSectionOptions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSectionOptions.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSectionOptions.Location = new System.Drawing.Point(6, 102);
            this.btnSectionOptions.Name = "btnSectionOptions";
            this.btnSectionOptions.Size = new System.Drawing.Size(83, 32);
            this.btnSectionOptions.TabIndex = 9;
            this.btnSectionOptions.Text = "Options";
            this.toolTip1.SetToolTip(this.btnSectionOptions, "Add rectangle annotation");
            this.btnSectionOptions.UseVisualStyleBackColor = true;
            this.btnSectionOptions.Click += new System.EventHandler(this.btnSectionOptions_Click);
            // 
            // btnSectionAdd
            // 
            this.btnSectionAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSectionAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSectionAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSectionAdd.Location = new System.Drawing.Point(6, 19);
            this.btnSectionAdd.Name = "btnSectionAdd";
            this.btnSectionAdd.Size = new System.Drawing.Size(164, 40);
            this.btnSectionAdd.TabIndex = 10;
            this.btnSectionAdd.Text = "Section";
            this.toolTip1.SetToolTip(this.btnSectionAdd, "Add rectangle annotation");
            this.btnSectionAdd.UseVisualStyleBackColor = true;
            this.btnSectionAdd.Click += new System.EventHandler(this.btnSectionAdd_Click);
            // 
            // btnScaleBar
            // 
            this.btnScaleBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnScaleBar.Image = ((System.Drawing.Image)(resources.GetObject("btnScaleBar.Image")));
            this.btnScaleBar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnScaleBar.Location = new System.Drawing.Point(4, 564);
            this.btnScaleBar.Name = "btnScaleBar";
            this.btnScaleBar.Size = new System.Drawing.Size(180, 40);
            this.btnScaleBar.TabIndex = 16;
            this.btnScaleBar.Text = "Scale Bar";
            this.toolTip1.SetToolTip(this.btnScaleBar, "Measure a distance");
            this.btnScaleBar.UseVisualStyleBackColor = true;
            // 
            // btnLine
            // 
            this.btnLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLine.Image = ((System.Drawing.Image)(resources.GetObject("btnLine.Image")));
            this.btnLine.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLine.Location = new System.Drawing.Point(5, 97);
            this.btnLine.Name = "btnLine";
            this.btnLine.Size = new System.Drawing.Size(180, 40);
            this.btnLine.TabIndex = 17;
            this.btnLine.Text = "Line";
            this.toolTip1.SetToolTip(this.btnLine, "Add line annotation");
            this.btnLine.UseVisualStyleBackColor = true;
            // 
            // groupBoxSection
            // 
            this.groupBoxSection.Controls.Add(this.btnSectionAdd);
            this.groupBoxSection.Controls.Add(this.btnSectionOptions);
            this.groupBoxSection.Controls.Add(this.btnSectionReset);
            this.groupBoxSection.Controls.Add(this.btnNextSection);
            this.groupBoxSection.Controls.Add(this.btnSkipSection);
            this.groupBoxSection.Location = new System.Drawing.Point(8, 281);
            this.groupBoxSection.Name = "groupBoxSection";
            this.groupBoxSection.Size = new System.Drawing.Size(176, 146);
            this.groupBoxSection.TabIndex = 14;
            this.groupBoxSection.TabStop = false;
            // 
            // AnnotationControls
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.btnLine);
            this.Controls.Add(this.btnScaleBar);
            this.Controls.Add(this.groupBoxSection);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.btnMeasure);
            this.Controls.Add(this.listBoxText);
            this.Controls.Add(this.btnText);
            this.Controls.Add(this.btnRectangle);
            this.Controls.Add(this.btnCircle);
            this.Controls.Add(this.btnArrow);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnUndoLast);
            this.Name = "AnnotationControls";
            this.Size = new System.Drawing.Size(187, 700);
            this.Load += new System.EventHandler(this.AnnotationControls_Load);
            this.Resize += new System.EventHandler(this.AnnotationControls_Resize);
            this.groupBoxSection.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public System.Windows.Forms.Button btnUndoLast;
        public System.Windows.Forms.Button btnClear;
        public System.Windows.Forms.Button btnMeasure;
        public System.Windows.Forms.Button btnArrow;
        public System.Windows.Forms.Button btnCircle;
        public System.Windows.Forms.Button btnRectangle;
        public System.Windows.Forms.Button btnText;
        private System.Windows.Forms.ListBox listBoxText;
        private System.Windows.Forms.TextBox tbText;
        public System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBoxSection;
        public System.Windows.Forms.Button btnSectionOptions;
        public System.Windows.Forms.Button btnSectionReset;
        public System.Windows.Forms.Button btnNextSection;
        public System.Windows.Forms.Button btnSkipSection;
        public System.Windows.Forms.Button btnSectionAdd;
        public System.Windows.Forms.Button btnScaleBar;
        public System.Windows.Forms.Button btnLine;
    }
}

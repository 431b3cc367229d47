namespace Capture
{
    partial class FormSectionOptions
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbLettersOnly = new System.Windows.Forms.RadioButton();
            this.rbNumbersOnly = new System.Windows.Forms.RadioButton();
            this.rbLetterAndNumber = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbSectionsAreLetters = new System.Windows.Forms.RadioButton();
            this.rbSectionsAreNumbers = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbLetterFirst = new System.Windows.Forms.RadioButton();
            this.rbNumberFirst = new System.Windows.Forms.RadioButton();
            this.cbUseSeparator = new System.Windows.Forms.CheckBox();
            this.tbSeparator = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbLineAndCaption = new System.Windows.Forms.RadioButton();
            this.rbCaptionOnly = new System.Windows.Forms.RadioButton();
            this.rbLineOnly = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbLetterAndNumber);
            this.groupBox1.Controls.Add(this.rbNumbersOnly);
            this.groupBox1.Controls.Add(this.rbLettersOnly);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 95);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Caption";
            // 
            // rbLettersOnly
            // 
            this.rbLettersOnly.AutoSize = true;
            this.rbLettersOnly.Location = new System.Drawing.Point(10, 20);
            this.rbLettersOnly.Name = "rbLettersOnly";
            this.rbLettersOnly.Size = new System.Drawing.Size(130, 17);
            this.rbLettersOnly.TabIndex = 1;
            this.rbLettersOnly.Text = "Letters only: A, B, C";
            this.rbLettersOnly.UseVisualStyleBackColor = true;
            // 
            // rbNumbersOnly
            // 
            this.rbNumbersOnly.AutoSize = true;
            this.rbNumbersOnly.Location = new System.Drawing.Point(10, 43);
            this.rbNumbersOnly.Name = "rbNumbersOnly";
            this.rbNumbersOnly.Size = new System.Drawing.Size(130, 17);
            this.rbNumbersOnly.TabIndex = 2;
            this.rbNumbersOnly.Text = "Numbers only: 1, 2, 3";
            this.rbNumbersOnly.UseVisualStyleBackColor = true;
            // 
            // rbLetterAndNumber
            // 
            this.rbLetterAndNumber.AutoSize = true;
            this.rbLetterAndNumber.Location = new System.Drawing.Point(10, 66);
            this.rbLetterAndNumber.Name = "rbLetterAndNumber";
            this.rbLetterAndNumber.Size = new System.Drawing.Size(110, 17);
            this.rbLetterAndNumber.TabIndex = 3;
            this.rbLetterAndNumber.Text = "Letter and number";
            this.rbLetterAndNumber.UseVisualStyleBackColor = true;
            this.rbLetterAndNumber.CheckedChanged += new System.EventHandler(this.rbLetterAndNumber_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbSeparator);
            this.groupBox2.Controls.Add(this.cbUseSeparator);
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Location = new System.Drawing.Point(12, 115);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(330, 160);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Letter and number";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbSectionsAreNumbers);
            this.panel1.Controls.Add(this.rbSectionsAreLetters);
            this.panel1.Location = new System.Drawing.Point(6, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(318, 46);
            this.panel1.TabIndex = 5;
            // 
            // rbSectionsAreLetters
            // 
            this.rbSectionsAreLetters.AutoSize = true;
            this.rbSectionsAreLetters.Location = new System.Drawing.Point(4, 3);
            this.rbSectionsAreLetters.Name = "rbSectionsAreLetters";
            this.rbSectionsAreLetters.Size = new System.Drawing.Size(220, 17);
            this.rbSectionsAreLetters.TabIndex = 6;
            this.rbSectionsAreLetters.Text = "Sections are letters, parts are numbers";
            this.rbSectionsAreLetters.UseVisualStyleBackColor = true;
            // 
            // rbSectionsAreNumbers
            // 
            this.rbSectionsAreNumbers.AutoSize = true;
            this.rbSectionsAreNumbers.Location = new System.Drawing.Point(4, 24);
            this.rbSectionsAreNumbers.Name = "rbSectionsAreNumbers";
            this.rbSectionsAreNumbers.Size = new System.Drawing.Size(220, 17);
            this.rbSectionsAreNumbers.TabIndex = 7;
            this.rbSectionsAreNumbers.Text = "Sections are numbers, parts are letters";
            this.rbSectionsAreNumbers.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbNumberFirst);
            this.panel2.Controls.Add(this.rbLetterFirst);
            this.panel2.Location = new System.Drawing.Point(6, 68);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(318, 46);
            this.panel2.TabIndex = 8;
            // 
            // rbLetterFirst
            // 
            this.rbLetterFirst.AutoSize = true;
            this.rbLetterFirst.Location = new System.Drawing.Point(4, 3);
            this.rbLetterFirst.Name = "rbLetterFirst";
            this.rbLetterFirst.Size = new System.Drawing.Size(100, 17);
            this.rbLetterFirst.TabIndex = 9;
            this.rbLetterFirst.Text = "Letter first: A1";
            this.rbLetterFirst.UseVisualStyleBackColor = true;
            // 
            // rbNumberFirst
            // 
            this.rbNumberFirst.AutoSize = true;
            this.rbNumberFirst.Location = new System.Drawing.Point(4, 24);
            this.rbNumberFirst.Name = "rbNumberFirst";
            this.rbNumberFirst.Size = new System.Drawing.Size(100, 17);
            this.rbNumberFirst.TabIndex = 10;
            this.rbNumberFirst.Text = "Number first: 1A";
            this.rbNumberFirst.UseVisualStyleBackColor = true;
            // 
            // cbUseSeparator
            // 
            this.cbUseSeparator.AutoSize = true;
            this.cbUseSeparator.Location = new System.Drawing.Point(10, 125);
            this.cbUseSeparator.Name = "cbUseSeparator";
            this.cbUseSeparator.Size = new System.Drawing.Size(72, 17);
            this.cbUseSeparator.TabIndex = 11;
            this.cbUseSeparator.Text = "Separator";
            this.cbUseSeparator.UseVisualStyleBackColor = true;
            // 
            // tbSeparator
            // 
            this.tbSeparator.Location = new System.Drawing.Point(100, 123);
            this.tbSeparator.MaxLength = 1;
            this.tbSeparator.Name = "tbSeparator";
            this.tbSeparator.Size = new System.Drawing.Size(30, 20);
            this.tbSeparator.TabIndex = 12;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbLineOnly);
            this.groupBox3.Controls.Add(this.rbCaptionOnly);
            this.groupBox3.Controls.Add(this.rbLineAndCaption);
            this.groupBox3.Location = new System.Drawing.Point(12, 283);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(330, 95);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Show";
            // 
            // rbLineAndCaption
            // 
            this.rbLineAndCaption.AutoSize = true;
            this.rbLineAndCaption.Location = new System.Drawing.Point(10, 20);
            this.rbLineAndCaption.Name = "rbLineAndCaption";
            this.rbLineAndCaption.Size = new System.Drawing.Size(105, 17);
            this.rbLineAndCaption.TabIndex = 14;
            this.rbLineAndCaption.Text = "Line and caption";
            this.rbLineAndCaption.UseVisualStyleBackColor = true;
            // 
            // rbCaptionOnly
            // 
            this.rbCaptionOnly.AutoSize = true;
            this.rbCaptionOnly.Location = new System.Drawing.Point(10, 43);
            this.rbCaptionOnly.Name = "rbCaptionOnly";
            this.rbCaptionOnly.Size = new System.Drawing.Size(85, 17);
            this.rbCaptionOnly.TabIndex = 15;
            this.rbCaptionOnly.Text = "Caption only";
            this.rbCaptionOnly.UseVisualStyleBackColor = true;
            // 
            // rbLineOnly
            // 
            this.rbLineOnly.AutoSize = true;
            this.rbLineOnly.Location = new System.Drawing.Point(10, 66);
            this.rbLineOnly.Name = "rbLineOnly";
            this.rbLineOnly.Size = new System.Drawing.Size(70, 17);
            this.rbLineOnly.TabIndex = 16;
            this.rbLineOnly.Text = "Line only";
            this.rbLineOnly.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(267, 390);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 30);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(186, 390);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 30);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormSectionOptions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(354, 432);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSectionOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Section options";
            this.Load += new System.EventHandler(this.FormSectionOptions_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbLettersOnly;
        private System.Windows.Forms.RadioButton rbNumbersOnly;
        private System.Windows.Forms.RadioButton rbLetterAndNumber;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbSectionsAreLetters;
        private System.Windows.Forms.RadioButton rbSectionsAreNumbers;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbLetterFirst;
        private System.Windows.Forms.RadioButton rbNumberFirst;
        private System.Windows.Forms.CheckBox cbUseSeparator;
        private System.Windows.Forms.TextBox tbSeparator;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbLineAndCaption;
        private System.Windows.Forms.RadioButton rbCaptionOnly;
        private System.Windows.Forms.RadioButton rbLineOnly;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}

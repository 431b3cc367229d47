namespace Capture
{
    partial class FormCamSelector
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
            this.label1 = new System.Windows.Forms.Label();
            this.btnCamera1 = new System.Windows.Forms.Button();
            this.btnCamera2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(185, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select the camera to connect to:";
            // 
            // btnCamera1
            // 
            this.btnCamera1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCamera1.Location = new System.Drawing.Point(15, 35);
            this.btnCamera1.Name = "btnCamera1";
            this.btnCamera1.Size = new System.Drawing.Size(260, 40);
            this.btnCamera1.TabIndex = 1;
            this.btnCamera1.UseVisualStyleBackColor = true;
            this.btnCamera1.Click += new System.EventHandler(this.btnCamera1_Click);
            // 
            // btnCamera2
            // 
            this.btnCamera2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCamera2.Location = new System.Drawing.Point(15, 81);
            this.btnCamera2.Name = "btnCamera2";
            this.btnCamera2.Size = new System.Drawing.Size(260, 40);
            this.btnCamera2.TabIndex = 2;
            this.btnCamera2.UseVisualStyleBackColor = true;
            this.btnCamera2.Click += new System.EventHandler(this.btnCamera2_Click);
            // 
            // FormCamSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 135);
            this.Controls.Add(this.btnCamera2);
            this.Controls.Add(this.btnCamera1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCamSelector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Camera";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCamera1;
        private System.Windows.Forms.Button btnCamera2;
    }
}

/*
 * Shows a history of captured images as twelve thumbnails in two columns, newest first. Load
 * builds the picture boxes and their parallel filename slots, and every resize reruns the layout;
 * until Load has run, the public methods return early or do nothing. Snap pushes a copy of a new
 * bitmap into slot 0 and shifts older ones down, dropping the last, while GetPicBoxImage and
 * SetPicBoxImage read or replace a single slot. Clicking a thumbnail reports its slot index
 * through ThumbClickHandler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows;

namespace Capture
{
	/// <summary>
	/// Summary description for ThumbNailImageStrip_ufm.
	/// </summary>
	public class ThumbNailImageStrip : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Slot count; it sets the size of both arrays and so the number of grid rows.
        /// </summary>
        int m_nNumberOfThumbs = 12;

        /// <summary>
        /// Picture boxes and filenames share indices; slot 0 holds the newest image.
        /// </summary>
        PictureBox[] m_PBoxes;
        string[] m_Filenames;

        private int indexOfPBoxUnderMouseToDrop;
        private Rectangle dragBoxFromMouseDown;

        public delegate void ThumbClickedHandler(int nThumbIndex);
        /// <summary>
        /// Set by the owner to receive the slot index of a clicked thumbnail; clicks are ignored
        /// while it is null.
        /// </summary>
        public ThumbClickedHandler ThumbClickHandler;

		public ThumbNailImageStrip()
		{
            InitializeComponent();
		}


        /// <summary>
        /// Creates the boxes and empty filenames, gives each box a framed, zoomed look and the
        /// click handler, then adds them to the control; layout runs before and after they are
        /// added.
        /// </summary>
        private void ThumbNailImageStrip_Load(object sender, System.EventArgs e)
        {
            m_PBoxes = new PictureBox[m_nNumberOfThumbs];

            for (int i = 0; i < m_PBoxes.Length; i++)
            {
                m_PBoxes[i] = new PictureBox();
            }

            m_Filenames = new string[m_nNumberOfThumbs];
            for (int i = 0; i < m_PBoxes.Length; i++)
            {
                m_Filenames[i] = "";
            }

            UpdateLayout( );
            for (int i = 0; i < m_PBoxes.Length; i++)
            {

                    m_PBoxes[i].Name = "Thumbnail " + i.ToString();
                    m_PBoxes[i].Visible = true;
                    m_PBoxes[i].BringToFront();
                    m_PBoxes[i].BackColor = Color.Gainsboro;

                    m_PBoxes[i].Click += new EventHandler(PictureBox_Click);
                    m_PBoxes[i].BorderStyle = BorderStyle.Fixed3D;
                    m_PBoxes[i].SizeMode  = PictureBoxSizeMode.Zoom ;
                    this.Controls.Add(m_PBoxes[i]);
            }
            UpdateLayout();


                this.Invalidate();
            }

        private void ThumbNailImageStrip_SizeChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        

		/// <summary>
		/// Places boxes in two columns. Width is halved with integer division before 8 is
		/// subtracted, and height is three quarters of that less 8. At the default width of 960, w
		/// = 472 and h = 346; even slots sit at x = 4, odd slots at x = 4 + 472 + 8 = 484, and row
		/// r at y = 4 + 346 r, so rows touch vertically.
		/// </summary>
		private void UpdateLayout()
		{
            if (m_PBoxes == null)
            {
                return;
            }

            int art = 2; // space between boxes and the top/bottom of display.
            int asp = 4; // space between boxes horiz.
            float w = ((this.Width) / 2) - (asp * art);
            int h = (int)(w * (3.0f / 4.0f)) - (2 * asp);

            float x , y;

            System.Drawing.Point loc;
            System.Drawing.Size s;

            for (int i = 0; i < m_PBoxes.Length; i++)
            {
                int odd = (i % 2);
                 x = asp + (odd * w) + (odd * asp * 2);
                y = asp + ((int)(Math.Floor((decimal)(i) / 2)) * h);

                loc = new System.Drawing.Point((int)x, (int)y);
                s = new System.Drawing.Size((int)w, h);

                m_PBoxes[i].Location = loc;
                m_PBoxes[i].Size = s;
            }
		}

        public void Snap( Bitmap NewBmp , string filename) 
		{
            if (NewBmp == null)
            {
                return;
            }
            if (m_PBoxes == null)
            {
                return;
            }
            if (m_Filenames == null)
            {
                return;
            }
			// Exceptions are swallowed; the caller gets no sign that a copy failed.
			try
			{
				// Walks from the last slot to the first so each slot copies its predecessor before
				// that one is overwritten, and the oldest image drops off. A null predecessor
				// image or filename leaves the slot's old value in place. Each image a copy
				// replaces is disposed.
				for (int i = m_PBoxes.Length-1; i > 0; i--)
				{
					if (m_PBoxes[i-1].Image != null)
					{
                        if (m_PBoxes[i].Image != null)
                            m_PBoxes[i].Image.Dispose();
                        m_PBoxes[i].Image = new Bitmap(m_PBoxes[i-1].Image);
					}
                    if ( m_Filenames[i-1] != null )
                    {
                        m_Filenames[i] = m_Filenames[i-1];
					}
				}
                if (m_PBoxes[0].Image != null)
                    m_PBoxes[0].Image.Dispose();
                // The strip stores a copy, so the caller keeps ownership of NewBmp and may dispose
                // it.
                m_PBoxes[0].Image = new Bitmap(NewBmp);
                // A null filename is kept as "", as the empty slots have it.
                m_Filenames[0] = String.Copy(filename ?? "");
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Disposes every image and blanks all filenames. Before Load the arrays are null; the
		/// resulting exception is swallowed and nothing changes.
		/// </summary>
		public void Clear()
		{
			try
			{
                foreach (PictureBox pb in m_PBoxes)
                {
                    if (pb.Image != null)
                    {
                        pb.Image.Dispose();
                        pb.Image = null;
                    }
                }
                for (int i = 0; i < m_Filenames.Length; i++)
                {
                    m_Filenames[i] = "";
                }
			}
			catch
			{

			}
		}

		/// <summary>
		/// Only slot 0 is checked, since a successful Snap fills it first; an image placed in
		/// another slot with SetPicBoxImage alone is not seen.
		/// </summary>
		public bool HasImages()
		{
            if (m_PBoxes == null)
            {
                return false;
            }
            if (m_Filenames == null)
            {
                return false;
            }
            if (m_PBoxes[0].Image != null)
			{
                return true;
			}
            return false;
		}

        /// <summary>
        /// Returns the box's own Image object, not a copy, so the caller must not dispose it; a
        /// later Snap or Clear that replaces it disposes it. An index outside 0 to 11 returns false
        /// with bmp null and filename unchanged.
        /// </summary>
        public bool GetPicBoxImage(int nThumb, out Bitmap bmp, ref string filename)
        {
            bmp = null;
            if (m_PBoxes == null)
            {
                return false;
            }
            if (nThumb < 0 || nThumb >= m_PBoxes.Length)
            {
                return false;
            }
            filename = String.Copy(m_Filenames[nThumb]);
            bmp = (Bitmap )( m_PBoxes[nThumb].Image );
            return true;
        }

        /// <summary>
        /// Stores newbmp itself without copying, so from then on Snap or Clear may dispose it; the
        /// filename must not be null, as String.Copy throws on null.
        /// </summary>
        public void SetPicBoxImage(int nThumb, Bitmap newbmp , string filename )
        {
            if (m_PBoxes == null)
            {
                return;
            }
            if (nThumb < 0 || nThumb >= m_PBoxes.Length)
            {
                return;
            }
            m_Filenames[nThumb] = String.Copy(filename);
            m_PBoxes[nThumb].Image = newbmp;
        }

        /// <summary>
        /// Finds the clicked box by reference and passes its index to ThumbClickHandler.
        /// </summary>
        private void PictureBox_Click(object sender, EventArgs e)
        {
            if (m_PBoxes == null)
            {
                return;
            }
            PictureBox pb = (PictureBox)sender;

            if (ThumbClickHandler != null)
            {
                for (int i = 0; i < m_PBoxes.Length; i++)
                {
                    if (m_PBoxes[i].Equals(pb))
                    {
                        ThumbClickHandler(i);
                        return;
                    }
                }

            }
        }

        private void PictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(e);
            System.Drawing.Size dragSize = System.Windows.Forms.SystemInformation.DragSize;
            for (int i = 0; i < m_PBoxes.Length; i++)
            {
                if (m_PBoxes[i].Equals(sender))
                {
                    if (m_PBoxes[i].Image == null)
                    {
                        indexOfPBoxUnderMouseToDrop = 0;
                        dragBoxFromMouseDown = Rectangle.Empty;
                        return;
                    }
                    indexOfPBoxUnderMouseToDrop = i;
                    dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                    m_PBoxes[i].DoDragDrop(i + 5, DragDropEffects.Copy);
                }
                else // reset values;
                {
                    indexOfPBoxUnderMouseToDrop = 0;
                    dragBoxFromMouseDown = Rectangle.Empty;
                }
            }
        }


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The picture boxes sit in Controls and are disposed with the control by the base
			// call.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // ThumbNailImageStrip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ThumbNailImageStrip";
            this.Size = new System.Drawing.Size(960, 160);
            this.Load += new System.EventHandler(this.ThumbNailImageStrip_Load);
            this.SizeChanged += new System.EventHandler(this.ThumbNailImageStrip_SizeChanged);
            this.ResumeLayout(false);
                

		}
		#endregion
	}
}

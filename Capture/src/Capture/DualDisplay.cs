/*
 * Shows a main image panel (displayPanel1) next to a second panel, with two more panels beneath
 * them in quad layout, and a thumbnail strip along the bottom, and moves image copies between
 * them. Every slot has a position number: 0 and 1 are fixed, 2 to 4 are panels 2 to 4, and 5
 * upward are thumbnails (index = position - 5). Snap and InsertImage push new images into position
 * 2 and shift older ones down, with the overflow going into the strip. Mouse drags and thumbnail
 * clicks pass position numbers to SwapImages. m_Layout is the shared state read by layout, zoom
 * and insert code, so change it only through SetDisplayLayout.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZENNERIO;

namespace Capture
{
	/// <summary>
	/// Use this control when two image frames are to be displayed. This is usefull when comparing
	/// a (processed) image (in left window) to a snap frame (in the right window).
	/// </summary>
	public class DualDisplay : System.Windows.Forms.UserControl
	{
		#region Members

		/// <summary>
		/// DualWindow uses only panels 1 and 2; QuadWindow also shows panels 3 and 4 in a second
		/// row.
		/// </summary>
		public enum DisplayLayout
		{
			DualWindow = 0,
			QuadWindow
		}

		/// <summary>
		/// Starts as DualWindow, the enum's zero value, until SetDisplayLayout is called.
		/// </summary>
		DisplayLayout m_Layout;

		private System.ComponentModel.IContainer components;
		private ZENNERIO.DisplayPanel displayPanel1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button btnSave3;
		private System.Windows.Forms.Button btnLoad3;
		private System.Windows.Forms.Button btnSave2;
		private System.Windows.Forms.Button btnLoad2;
		private System.Windows.Forms.Button btnSave4;
		private System.Windows.Forms.Button btnLoad4;
		private ZENNERIO.DisplayPanel displayPanel3;
		private ZENNERIO.DisplayPanel displayPanel4;
		private ZENNERIO.DisplayPanel displayPanel2;
		private ThumbNailImageStrip thumbNailImageStrip1;
		#endregion

		#region Construction/Destruction
		public DualDisplay()
		{
			InitializeComponent();
		}
		#endregion

		private void DualDisplay_Load(object sender, System.EventArgs e)
		{
			// Sizes the panels once the control has its real size, then routes thumbnail clicks to
			// ThumbClickHandler.
			UpdateLayout();

			thumbNailImageStrip1.ThumbClickHandler = new ThumbNailImageStrip.ThumbClickedHandler(ThumbClickHandler);
		}

		public void SetDisplayLayout(DisplayLayout layout)
		{
			// This must read the old layout before it is overwritten below; panels 3 and 4 are
			// about to be hidden, so their images are first copied into the thumbnail strip.
			if (m_Layout == DisplayLayout.QuadWindow) // Move displayed images to strip
			{
				InsertImage((Bitmap)displayPanel3.Image,5);
				InsertImage((Bitmap)displayPanel4.Image,5);
			}
			m_Layout = layout;
			if (layout == DisplayLayout.DualWindow)
			{
				displayPanel3.Visible = false;
				displayPanel4.Visible = false;
				btnLoad3.Visible = false;
				btnSave3.Visible = false;
				btnLoad4.Visible = false;
				btnSave4.Visible = false;
			}
			else
			{
				displayPanel3.Visible = true;
				displayPanel4.Visible = true;
				btnLoad3.Visible = true;
				btnSave3.Visible = true;
				btnLoad4.Visible = true;
				btnSave4.Visible = true;
			}
			// Recomputes geometry for the new layout; in DualWindow, panels 3 and 4 are hidden but
			// not resized.
			UpdateLayout();
		}

		// This is needed because DualDisplay contains controls which can not be exposed
		// externally.
		public ZENNERIO.DisplayPanel GetDisplayPanel(int n)
		{
			// Any n outside 0 to 3 falls through and gets displayPanel1.
			switch(n)
			{
				case 0:
					return displayPanel1;
				case 1:
					return displayPanel2;
				case 2:
					return displayPanel3;
				case 3:
					return displayPanel4;
			}
			return displayPanel1;
		}

		// Snaps are taken off the main window (although the image could come from anywhere)
		// and put in the right side window
		public void Snap()
		{
			// The copy is taken between LockImage and ReleaseImage, and the snapshot is a separate
			// bitmap from the live one. The lock is released even when the copy throws.
			displayPanel1.LockImage();
			Bitmap img;
			try
			{
				img = new Bitmap(displayPanel1.Image);
			}
			finally
			{
				displayPanel1.ReleaseImage();
			}

			// Position 2 is the top-right panel, so the newest snap appears there and older images
			// move down.
			InsertImage(img, 2);
		}


		private void SwapImages(int PosnSrc, int PosnDst)
		{
			// Sources and destinations must both be 2 or more. For example, dragging panel 3 onto
			// panel 2 gives PosnSrc=3 and PosnDst=2, and the two bitmaps change places.
			if (PosnSrc < 2)
				return; // Can't drag from this position.
	
			if (PosnDst < 2) // These positions are fixed
				return;
			if (PosnSrc == PosnDst)
				return;

			string szComment = "";
			Bitmap BmpSrc=null;

			// Copy source image
			switch(PosnSrc)
			{
				case 0:
				case 1:
					return; // Sources can't come from this posn
				case 2:
					BmpSrc = (Bitmap) displayPanel2.Image;
					break;
				case 3:
					BmpSrc = (Bitmap) displayPanel3.Image;
					break;
				case 4:
					BmpSrc = (Bitmap) displayPanel4.Image;
					break;
				default:
					// For position 7, thumbnail index 2 is read along with its comment, so the
					// same comment can be written back below.
					thumbNailImageStrip1.GetPicBoxImage(PosnSrc-5, out BmpSrc, ref szComment);// Source in Thumbnail image
					break;
			}

			// The destination's old image is copied before the panel is overwritten, then written
			// back into the source position, so the two trade places; an empty destination leaves
			// the source empty. The destination panel gets its own copy of the source bitmap.
			Bitmap BmpDst;
			// Only panels 2 to 4 can be drop targets; a thumbnail destination leaves everything
			// unchanged.
			switch(PosnDst)
			{
				case 2:
					BmpDst = displayPanel2.Image == null ? null : new Bitmap((Bitmap)displayPanel2.Image);
					displayPanel2.Image = new Bitmap(BmpSrc);
					displayPanel2.Invalidate();
					break;
				case 3:
					BmpDst = displayPanel3.Image == null ? null : new Bitmap((Bitmap)displayPanel3.Image);
					displayPanel3.Image = new Bitmap(BmpSrc);
					displayPanel3.Invalidate();
					break;
				case 4:
					BmpDst = displayPanel4.Image == null ? null : new Bitmap((Bitmap)displayPanel4.Image);
					displayPanel4.Image = new Bitmap(BmpSrc);
					displayPanel4.Invalidate();
					break;
				default:
					return;
			}

			switch (PosnSrc)
			{
				case 0:
				case 1:
					return ; // Shouldn't happen.
				case 2:
					displayPanel2.Image = BmpDst;
					displayPanel2.Invalidate();
					break;
				case 3:
					displayPanel3.Image = BmpDst;
					displayPanel3.Invalidate();
					break;
				case 4:
					displayPanel4.Image = BmpDst;
					displayPanel4.Invalidate();
					break;
				default: // Thumbnail needs to be updated!
					// The thumbnail keeps its original comment but now holds the panel's previous
					// image.
					thumbNailImageStrip1.SetPicBoxImage(PosnSrc-5,BmpDst,szComment);
					break;
			}


		}


		public void InsertImage(Bitmap BmpNew,int nPosition)
		{
			// Accepts only 2 to 5. Position 5 means the strip itself; anything larger is ignored
			// here.
			if (nPosition<2 || nPosition>5)
				return;

			if (nPosition==5)
			{
				thumbNailImageStrip1.Snap(BmpNew,"");
				return;
			}

			// Move whole window at nPosition to the strip
			if (m_Layout == DisplayLayout.QuadWindow)
			{
				// Whichever panel is last in the current layout loses its image to the front of
				// the strip first, so nothing is dropped when the others shift.
				if (displayPanel4.Image != null)
					thumbNailImageStrip1.Snap((Bitmap)displayPanel4.Image,""); // Add to start of thumbnail strip.
			}
			else
			{
				if (displayPanel2.Image != null)
					thumbNailImageStrip1.Snap((Bitmap)displayPanel2.Image,""); // Add to start of thumbnail strip.
			}

			// Copy bitmaps to the position below.
			if (m_Layout == DisplayLayout.QuadWindow)
			{
				// The cascade runs bottom-up, so each panel copies its upper neighbour before that
				// neighbour is overwritten. For example, in quad layout with nPosition 2: panel4
				// goes to the strip, panel3 is copied to 4, panel2 is copied to 3, and the new
				// image goes into 2.
				if (nPosition < 4 && displayPanel3.Image != null)
				{
					displayPanel4.Image = new Bitmap(displayPanel3.Image);
					btnLoad4.Enabled = true;
					btnSave4.Enabled = true;
				}

				if (nPosition < 3 && displayPanel2.Image != null)
				{
					displayPanel3.Image = new Bitmap(displayPanel2.Image);
					btnLoad3.Enabled = true;
					btnSave3.Enabled = true;
				}
			}
			switch(nPosition)
			{
				case 2:
					// BmpNew is stored as given, not copied.
					displayPanel2.Image = BmpNew;
					btnLoad2.Enabled = true;
					btnSave2.Enabled = true;
					break;
				case 3:
					displayPanel3.Image = BmpNew;
					btnLoad3.Enabled = true;
					btnSave3.Enabled = true;
					break;
				case 4:
					displayPanel4.Image = BmpNew;
					btnLoad4.Enabled = true;
					btnSave4.Enabled = true;
					break;
				default:
					return;
			}
			// Keeps the secondary panels at the main panel's zoom, so they can be compared
			// directly.
			displayPanel2.Zoom = displayPanel1.Zoom;
			displayPanel3.Zoom = displayPanel1.Zoom;
			displayPanel4.Zoom = displayPanel1.Zoom;

			displayPanel2.Invalidate();
			displayPanel3.Invalidate();
			displayPanel4.Invalidate();
		}


		public void ZoomToFit()
		{
			// Panels 3 and 4 are fitted only when they are visible.
			displayPanel1.ZoomToFit();
			displayPanel2.ZoomToFit();
			if (m_Layout == DisplayLayout.QuadWindow)
			{
				displayPanel3.ZoomToFit();
				displayPanel4.ZoomToFit();
			}
		}

		public void ZoomIn()
		{
			// The zoom is scaled by 1.25 and truncated to an integer; for example 100 becomes 125,
			// and 3 becomes 3 (3.75 truncated).
			displayPanel1.Zoom = (int)(displayPanel1.Zoom * 1.25F);
			displayPanel2.Zoom = (int)(displayPanel2.Zoom * 1.25F);
			if (m_Layout == DisplayLayout.QuadWindow)
			{
				displayPanel3.Zoom = (int)(displayPanel3.Zoom * 1.25F);
				displayPanel4.Zoom = (int)(displayPanel4.Zoom * 1.25F);
			}
			Invalidate();
		}

		public void ZoomOut()
		{
			// Division is the inverse step, also truncated: 125 returns to 100, and 3 becomes 2
			// (2.4).
			displayPanel1.Zoom = (int)(displayPanel1.Zoom / 1.25F);
			displayPanel2.Zoom = (int)(displayPanel2.Zoom / 1.25F);
			if (m_Layout == DisplayLayout.QuadWindow)
			{
				displayPanel3.Zoom = (int)(displayPanel3.Zoom / 1.25F);
				displayPanel4.Zoom = (int)(displayPanel4.Zoom / 1.25F);
			}
			Invalidate();
		}

		private void DualDisplay_Resize(object sender, System.EventArgs e)
		{
			UpdateLayout();
		}

		// Called when the control is resized or a new image strip is set for viewing.
		private void UpdateLayout()
		{
			// With the default 603x614 control and a 120-pixel strip: column width = (603-12)/2 =
			// 295, dual height = 614-128 = 486, and the right column starts at 4+295+4 = 303.
			int nBorder = 4;

			int nStripPanelHeight = thumbNailImageStrip1.Height;
			Size DispPanelSize = Size;
			int nLeftColWidth = (DispPanelSize.Width-3*nBorder)/2; 
			int nDispHeight = DispPanelSize.Height-(nStripPanelHeight+2*nBorder);

			// Define positions based on half the panel size and the strip panel
			int nRightColPos = displayPanel1.Location.X+nLeftColWidth+nBorder;
			int nBottomRowPos = 2 * nBorder + nDispHeight;

			if (m_Layout == DisplayLayout.QuadWindow)
			{
				// The quad layout adds a third border between the rows. The example becomes
				// (614-132)/2 = 241 high, with the bottom row at 8+241 = 249.
				nDispHeight = (DispPanelSize.Height - (nStripPanelHeight+3*nBorder))/2;
				nBottomRowPos = 2 * nBorder + nDispHeight;
			}

			// Now set the sizes.
			Point Position = new Point(nBorder,nBorder);
			Size PanelSize = new Size(nLeftColWidth,nDispHeight);
			displayPanel1.Location = Position;
			displayPanel1.Size = PanelSize;
			
			Position = new Point(nRightColPos,nBorder);
			PanelSize = new Size(nLeftColWidth,nDispHeight);
			displayPanel2.Location = Position;
			displayPanel2.Size = PanelSize;
			// The Load and Save buttons sit just inside the top-left corner of their panel. The
			// strip is not placed here; its Bottom/Left/Right anchor keeps it in position.
			btnLoad2.Location = new Point(nRightColPos+nBorder+2,nBorder+4);
			btnSave2.Location = new Point(nRightColPos+nBorder+btnLoad2.Width+4,nBorder+4);

			if (m_Layout == DisplayLayout.QuadWindow)
			{
				Position = new Point(nBorder,nBottomRowPos);
				PanelSize = new Size(nLeftColWidth,nDispHeight);
				displayPanel3.Location = Position;
				displayPanel3.Size = PanelSize;
				btnLoad3.Location = new Point(nBorder+2,nBottomRowPos+4);
				btnSave3.Location = new Point(nBorder+btnLoad3.Width+4,nBottomRowPos+4);

				Position = new Point(nRightColPos,nBottomRowPos);
				PanelSize = new Size(nLeftColWidth,nDispHeight);
				displayPanel4.Location = Position;
				displayPanel4.Size = PanelSize;
				btnLoad4.Location = new Point(nRightColPos+nBorder+2,nBottomRowPos+4);
				btnSave4.Location = new Point(nRightColPos+nBorder+btnLoad4.Width+4,nBottomRowPos+4);
			}
		}

		// Thumbnail image strip has been clicked on. Replace active image with this one.
		private void ThumbClickHandler(int nThumb)
		{
			string szComment = "";
			Bitmap BmpSrc;
			// The image itself is not used; the call only checks that the clicked thumbnail exists
			// before it is swapped into panel 2.
			if (!thumbNailImageStrip1.GetPicBoxImage(nThumb,out BmpSrc,ref szComment))
				return;
			SwapImages(nThumb+5,2);
		}


		// Dragging and dropping
		private void displayPanel2_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Accepts only Int32 data, the position number that the MouseDown handlers put on the
			// drag.
			if (e.Data.GetDataPresent(typeof(Int32)))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

		private void displayPanel3_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(Int32)))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

		private void displayPanel4_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(Int32)))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

		private void displayPanel2_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(Int32)))
			{
				int nSrcPos = (int)e.Data.GetData(typeof(Int32));
				// Dropping a panel onto itself is ignored, because SwapImages returns when source
				// and destination are equal.
				SwapImages(nSrcPos,2);
			}
			else
				e.Effect = DragDropEffects.None;
		}

		private void displayPanel3_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(Int32)))
			{
				int nSrcPos = (int)e.Data.GetData(typeof(Int32));
				SwapImages(nSrcPos,3);
			}
			else
				e.Effect = DragDropEffects.None;
		}

		private void displayPanel4_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(Int32)))
			{
				int nSrcPos = (int)e.Data.GetData(typeof(Int32));
				SwapImages(nSrcPos,4);
			}
			else
				e.Effect = DragDropEffects.None;
		}

		// Mouse recording for initiation of drag and drops
		private void displayPanel2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Passes the press on to this control's own mouse-down handling before starting any
			// drag.
			base.OnMouseDown(e);
			if (displayPanel2.Image == null)
				return;

			// An empty panel never starts a drag. When it has an image, the payload is just its
			// position number, and DoDragDrop returns only after the drag ends.
			displayPanel2.DoDragDrop(2,DragDropEffects.Copy); // Source is 2		
		}

		private void displayPanel3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (displayPanel3.Image == null)
				return;

			displayPanel3.DoDragDrop(3,DragDropEffects.Copy); // Source is 3		
		}

		private void displayPanel4_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (displayPanel4.Image == null)
				return;

			displayPanel4.DoDragDrop(4,DragDropEffects.Copy); // Source is 4		
		}
		// End mouse activity for drag and drop

		// Load and Save Buttons
		private void btnLoad2_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			// A copy, so the file is not held open.
			Bitmap bmp;
			using (Bitmap file = new Bitmap(openFileDialog1.FileName))
				bmp = new Bitmap(file);
			displayPanel2.Image = bmp;
			// The loaded image is fitted to this panel rather than matched to displayPanel1's
			// zoom.
			displayPanel2.ZoomToFit();
			displayPanel2.Invalidate();
            
		}

		private void btnSave2_Click(object sender, System.EventArgs e)
		{
			if (saveFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			// Saves whatever panel 2 holds; SaveFile's result is not checked here.
			SaveFile(saveFileDialog1.FileName,(Bitmap)displayPanel2.Image);
		}

		private void btnLoad3_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			Bitmap bmp;
			using (Bitmap file = new Bitmap(openFileDialog1.FileName))
				bmp = new Bitmap(file);
			displayPanel3.Image = bmp;
			// Loading replaces the panel's bitmap without shifting the other panels or touching
			// the strip.
			displayPanel3.ZoomToFit();
			displayPanel3.Invalidate();
		}

		private void btnSave3_Click(object sender, System.EventArgs e)
		{
			if (saveFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			SaveFile(saveFileDialog1.FileName,(Bitmap)displayPanel3.Image);		
		}

		private void btnLoad4_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			Bitmap bmp;
			using (Bitmap file = new Bitmap(openFileDialog1.FileName))
				bmp = new Bitmap(file);
			displayPanel4.Image = bmp;
			displayPanel4.ZoomToFit();
			displayPanel4.Invalidate();			
		}

		private void btnSave4_Click(object sender, System.EventArgs e)
		{
			if (saveFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			SaveFile(saveFileDialog1.FileName,(Bitmap)displayPanel4.Image);				
		}

		private bool SaveFile(string szFilename,Bitmap bmp)
		{
			// If the path check rejects the name, nothing is written and false is returned.
			if (!FileIOTools.VerifySavePath(szFilename))
				return false;

			// A file does not already exist there. Save the image.
			try
			{
				FileIOTools.SaveJPG(szFilename,bmp);
			}
			catch(Exception ex)
			{
				// A save failure is shown to the user, not thrown, and the method returns false.
				MessageBox.Show("Problem saving JPEG. Message:"+ex.Message);
				return false;
			}
			return true;
		}
			
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the component container (which holds the tooltip) is released explicitly; child
			// controls are released by base.Dispose through the Controls collection.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DualDisplay));
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.displayPanel1 = new ZENNERIO.DisplayPanel();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.btnSave3 = new System.Windows.Forms.Button();
			this.btnLoad3 = new System.Windows.Forms.Button();
			this.btnSave2 = new System.Windows.Forms.Button();
			this.btnLoad2 = new System.Windows.Forms.Button();
			this.btnSave4 = new System.Windows.Forms.Button();
			this.btnLoad4 = new System.Windows.Forms.Button();
			this.displayPanel3 = new ZENNERIO.DisplayPanel();
			this.displayPanel4 = new ZENNERIO.DisplayPanel();
			this.displayPanel2 = new ZENNERIO.DisplayPanel();
			this.thumbNailImageStrip1 = new ThumbNailImageStrip();
			this.SuspendLayout();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "jpg";
			this.openFileDialog1.FileName = "CytocamSnap";
			this.openFileDialog1.Filter = "JPG Files|*.jpg|Bitmap Files|*.bmp";
			this.openFileDialog1.Title = "Load an Image";
			// 
			// displayPanel1
			// 
			this.displayPanel1.AutoPan = false;
			this.displayPanel1.AutoScroll = true;
			this.displayPanel1.AutoSize = false;
			this.displayPanel1.BotRight = new System.Drawing.Point(0, 0);
			this.displayPanel1.GridCellSize = 6;
			this.displayPanel1.GridColorAlternate = System.Drawing.Color.Gainsboro;
			this.displayPanel1.Image = null;
			this.displayPanel1.Location = new System.Drawing.Point(4, 4);
			this.displayPanel1.MouseClickZoom = false;
			this.displayPanel1.MouseWheelZoom = false;
			this.displayPanel1.Name = "displayPanel1";
			this.displayPanel1.Size = new System.Drawing.Size(279, 269);
			this.displayPanel1.TabIndex = 0;
			this.displayPanel1.TopLeft = new System.Drawing.Point(0, 0);
			this.displayPanel1.ZoomIncrement = 50;
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.FileName = "CytocamSnap";
			this.saveFileDialog1.Filter = "JPG Files|*.jpg";
			this.saveFileDialog1.Title = "Save JPG as...";
			// 
			// btnSave3
			// 
			this.btnSave3.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnSave3.Enabled = false;
			this.btnSave3.Image = ((System.Drawing.Image)(resources.GetObject("btnSave3.Image")));
			this.btnSave3.Location = new System.Drawing.Point(38, 279);
			this.btnSave3.Name = "btnSave3";
			this.btnSave3.Size = new System.Drawing.Size(35, 38);
			this.btnSave3.TabIndex = 5;
			this.toolTip1.SetToolTip(this.btnSave3, "Save this image as a JPG");
			this.btnSave3.UseVisualStyleBackColor = true;
			this.btnSave3.Click += new System.EventHandler(this.btnSave3_Click);
			// 
			// btnLoad3
			// 
			this.btnLoad3.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnLoad3.Enabled = false;
			this.btnLoad3.Image = ((System.Drawing.Image)(resources.GetObject("btnLoad3.Image")));
			this.btnLoad3.Location = new System.Drawing.Point(3, 279);
			this.btnLoad3.Name = "btnLoad3";
			this.btnLoad3.Size = new System.Drawing.Size(35, 38);
			this.btnLoad3.TabIndex = 6;
			this.toolTip1.SetToolTip(this.btnLoad3, "Load a previously saved image");
			this.btnLoad3.UseVisualStyleBackColor = true;
			this.btnLoad3.Click += new System.EventHandler(this.btnLoad3_Click);
			// 
			// btnSave2
			// 
			this.btnSave2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnSave2.Enabled = false;
			this.btnSave2.Image = ((System.Drawing.Image)(resources.GetObject("btnSave2.Image")));
			this.btnSave2.Location = new System.Drawing.Point(325, 4);
			this.btnSave2.Name = "btnSave2";
			this.btnSave2.Size = new System.Drawing.Size(35, 38);
			this.btnSave2.TabIndex = 0;
			this.toolTip1.SetToolTip(this.btnSave2, "Save this image as a JPG");
			this.btnSave2.UseVisualStyleBackColor = true;
			this.btnSave2.Click += new System.EventHandler(this.btnSave2_Click);
			// 
			// btnLoad2
			// 
			this.btnLoad2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnLoad2.Enabled = false;
			this.btnLoad2.Image = ((System.Drawing.Image)(resources.GetObject("btnLoad2.Image")));
			this.btnLoad2.Location = new System.Drawing.Point(290, 4);
			this.btnLoad2.Name = "btnLoad2";
			this.btnLoad2.Size = new System.Drawing.Size(35, 38);
			this.btnLoad2.TabIndex = 1;
			this.toolTip1.SetToolTip(this.btnLoad2, "Load a previously saved image");
			this.btnLoad2.UseVisualStyleBackColor = true;
			this.btnLoad2.Click += new System.EventHandler(this.btnLoad2_Click);
			// 
			// btnSave4
			// 
			this.btnSave4.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnSave4.Enabled = false;
			this.btnSave4.Image = ((System.Drawing.Image)(resources.GetObject("btnSave4.Image")));
			this.btnSave4.Location = new System.Drawing.Point(325, 279);
			this.btnSave4.Name = "btnSave4";
			this.btnSave4.Size = new System.Drawing.Size(35, 38);
			this.btnSave4.TabIndex = 7;
			this.toolTip1.SetToolTip(this.btnSave4, "Save this image as a JPG");
			this.btnSave4.UseVisualStyleBackColor = true;
			this.btnSave4.Click += new System.EventHandler(this.btnSave4_Click);
			// 
			// btnLoad4
			// 
			this.btnLoad4.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnLoad4.Enabled = false;
			this.btnLoad4.Image = ((System.Drawing.Image)(resources.GetObject("btnLoad4.Image")));
			this.btnLoad4.Location = new System.Drawing.Point(290, 279);
			this.btnLoad4.Name = "btnLoad4";
			this.btnLoad4.Size = new System.Drawing.Size(35, 38);
			this.btnLoad4.TabIndex = 8;
			this.toolTip1.SetToolTip(this.btnLoad4, "Load a previously saved image");
			this.btnLoad4.UseVisualStyleBackColor = true;
			this.btnLoad4.Click += new System.EventHandler(this.btnLoad4_Click);
			// 
			// displayPanel3
			// 
			this.displayPanel3.AllowDrop = true;
			this.displayPanel3.AutoPan = false;
			this.displayPanel3.AutoScroll = true;
			this.displayPanel3.AutoSize = false;
			this.displayPanel3.BotRight = new System.Drawing.Point(0, 0);
			this.displayPanel3.GridCellSize = 6;
			this.displayPanel3.GridColorAlternate = System.Drawing.Color.Gainsboro;
			this.displayPanel3.Image = null;
			this.displayPanel3.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			this.displayPanel3.Location = new System.Drawing.Point(4, 279);
			this.displayPanel3.MouseClickZoom = false;
			this.displayPanel3.MouseWheelZoom = false;
			this.displayPanel3.Name = "displayPanel3";
			this.displayPanel3.Size = new System.Drawing.Size(279, 206);
			this.displayPanel3.TabIndex = 2;
			this.displayPanel3.TopLeft = new System.Drawing.Point(0, 0);
			this.displayPanel3.ZoomIncrement = 50;
			this.displayPanel3.DragDrop += new System.Windows.Forms.DragEventHandler(this.displayPanel3_DragDrop);
			this.displayPanel3.DragEnter += new System.Windows.Forms.DragEventHandler(this.displayPanel3_DragEnter);
			this.displayPanel3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.displayPanel3_MouseDown);
			// 
			// displayPanel4
			// 
			this.displayPanel4.AllowDrop = true;
			this.displayPanel4.AutoPan = false;
			this.displayPanel4.AutoScroll = true;
			this.displayPanel4.AutoSize = false;
			this.displayPanel4.BotRight = new System.Drawing.Point(0, 0);
			this.displayPanel4.GridCellSize = 6;
			this.displayPanel4.GridColorAlternate = System.Drawing.Color.Gainsboro;
			this.displayPanel4.Image = null;
			this.displayPanel4.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			this.displayPanel4.Location = new System.Drawing.Point(290, 279);
			this.displayPanel4.MouseClickZoom = false;
			this.displayPanel4.MouseWheelZoom = false;
			this.displayPanel4.Name = "displayPanel4";
			this.displayPanel4.Size = new System.Drawing.Size(305, 206);
			this.displayPanel4.TabIndex = 3;
			this.displayPanel4.TopLeft = new System.Drawing.Point(0, 0);
			this.displayPanel4.ZoomIncrement = 50;
			this.displayPanel4.DragDrop += new System.Windows.Forms.DragEventHandler(this.displayPanel4_DragDrop);
			this.displayPanel4.DragEnter += new System.Windows.Forms.DragEventHandler(this.displayPanel4_DragEnter);
			this.displayPanel4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.displayPanel4_MouseDown);
			// 
			// displayPanel2
			// 
			this.displayPanel2.AllowDrop = true;
			this.displayPanel2.AutoPan = false;
			this.displayPanel2.AutoScroll = true;
			this.displayPanel2.AutoSize = false;
			this.displayPanel2.BotRight = new System.Drawing.Point(0, 0);
			this.displayPanel2.GridCellSize = 6;
			this.displayPanel2.GridColorAlternate = System.Drawing.Color.Gainsboro;
			this.displayPanel2.Image = null;
			this.displayPanel2.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			this.displayPanel2.Location = new System.Drawing.Point(290, 4);
			this.displayPanel2.MouseClickZoom = false;
			this.displayPanel2.MouseWheelZoom = false;
			this.displayPanel2.Name = "displayPanel2";
			this.displayPanel2.Size = new System.Drawing.Size(305, 269);
			this.displayPanel2.TabIndex = 1;
			this.displayPanel2.TopLeft = new System.Drawing.Point(0, 0);
			this.displayPanel2.ZoomIncrement = 50;
			this.displayPanel2.DragDrop += new System.Windows.Forms.DragEventHandler(this.displayPanel2_DragDrop);
			this.displayPanel2.DragEnter += new System.Windows.Forms.DragEventHandler(this.displayPanel2_DragEnter);
			this.displayPanel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.displayPanel2_MouseDown);
			// 
			// thumbNailImageStrip1
			// 
			this.thumbNailImageStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.thumbNailImageStrip1.Location = new System.Drawing.Point(4, 491);
			this.thumbNailImageStrip1.Name = "thumbNailImageStrip1";
			this.thumbNailImageStrip1.Size = new System.Drawing.Size(589, 120);
			this.thumbNailImageStrip1.TabIndex = 4;
			// 
			// DualDisplay
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.thumbNailImageStrip1);
			this.Controls.Add(this.btnLoad2);
			this.Controls.Add(this.btnSave2);
			this.Controls.Add(this.btnLoad3);
			this.Controls.Add(this.btnSave3);
			this.Controls.Add(this.btnLoad4);
			this.Controls.Add(this.btnSave4);
			this.Controls.Add(this.displayPanel2);
			this.Controls.Add(this.displayPanel1);
			this.Controls.Add(this.displayPanel3);
			this.Controls.Add(this.displayPanel4);
			this.Name = "DualDisplay";
			this.Size = new System.Drawing.Size(603, 614);
			this.Load += new System.EventHandler(this.DualDisplay_Load);
			this.Resize += new System.EventHandler(this.DualDisplay_Resize);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

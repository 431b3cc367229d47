using System;
using System.Drawing;
using System.Windows.Forms;

namespace Capture
{
    public class ComboColour : ToolStripComboBox
    {
        public ComboColour() : base()
        {
            // A drop-down list stops free text, so every item stays a ComboChannelItem that
            // OnDrawItem can cast.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawItem);

            // The item is a struct, so each Add stores a copy and the same variable can be reused
            // for the next entry.
            ComboChannelItem c = new ComboChannelItem();
            c.C = Color.White;
            c.Name = "Disabled";
            this.Items.Add(c);
            c.C = Color.Red;
            c.Name = "Red Channel";
            this.Items.Add(c);
            c.C = Color.Green;
            c.Name = "Green Channel";
            this.Items.Add(c);
            c.C = Color.Blue;
            c.Name = "Blue Channel";
            this.Items.Add(c);
            c.C = Color.LightGray;
            c.Name = "BrightField";
            this.Items.Add(c);
        }

        public struct ComboChannelItem
        {
            public Color C;
            public string Name;
        }

        protected void OnDrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to draw, such as an empty selection.
            if (e.Index < 0) return;

            this.ComboBox.SuspendLayout();

            ComboChannelItem CCMI = (ComboChannelItem)(this.Items[e.Index]);

            Brush b = new SolidBrush(CCMI.C);

            // Draws a colour swatch at fixed pixel offsets, with the name to its right.
            e.Graphics.DrawRectangle(Pens.Black, 4, e.Bounds.Top + 1, 20, 11);
            e.Graphics.FillRectangle(b, 5, e.Bounds.Top + 2, 19, 10);
            e.Graphics.DrawString(CCMI.Name, this.Font, Brushes.Black, 25, e.Bounds.Top);
            b.Dispose();
            e.DrawFocusRectangle();

            this.ComboBox.ResumeLayout();
        }
    }
}

/*
 * A toolbar drop-down list offering five channel choices, each drawn by the owner as a small
 * colour swatch beside its name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Capture
{
    public class ComboColour : ToolStripComboBox
    {
        public ComboColour() : base()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawItem);

            // ComboChannelItem is a struct, so each Add boxes a copy and reusing one variable
            // still yields five distinct items, at indexes 0 (Disabled) to 4 (BrightField).
            ComboChannelItem item = new ComboChannelItem();
            item.C = Color.White;
            item.Name = "Disabled";
            this.Items.Add(item);
            item.C = Color.Red;
            item.Name = "Red Channel";
            this.Items.Add(item);
            item.C = Color.Green;
            item.Name = "Green Channel";
            this.Items.Add(item);
            item.C = Color.Blue;
            item.Name = "Blue Channel";
            this.Items.Add(item);
            item.C = Color.LightGray;
            item.Name = "BrightField";
            this.Items.Add(item);
        }

        public struct ComboChannelItem
        {
            public Color C;
            public string Name;
        }

        protected void OnDrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to draw.
            if (e.Index < 0) return;

            this.ComboBox.SuspendLayout();

            // An unboxing cast, so every item in the list must be a ComboChannelItem.
            ComboChannelItem item = (ComboChannelItem)(this.Items[e.Index]);

            Brush brush = new SolidBrush(item.C);

            // A 20x11 black border at x=4, filled one pixel inside, with the name starting at x=25
            // just past the swatch.
            e.Graphics.DrawRectangle(Pens.Black, 4, e.Bounds.Top + 1, 20, 11);
            e.Graphics.FillRectangle(brush, 5, e.Bounds.Top + 2, 19, 10);
            e.Graphics.DrawString(item.Name, this.Font, Brushes.Black, 25, e.Bounds.Top);
            // A new brush is made on each draw, so it is disposed here.
            brush.Dispose();
            e.DrawFocusRectangle();

            this.ComboBox.ResumeLayout();
        }
    }
}

/*
 * Custom-drawn button control: pressing and releasing the mouse flips a pushed flag and triggers a
 * repaint. OnPaint then draws either an orange face with a double yellow border or a blue face,
 * with the text centered in bold Tahoma. Background painting is disabled, so OnPaint alone paints
 * the control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ExplodeIt
{
    class gButton : System.Windows.Forms.Control
    {
        private Bitmap offBmp;
        private Bitmap onBmp;
        /// <summary>
        /// Set to 1 on mouse down and 0 on mouse up; OnPaint uses it to pick the released or
        /// pressed look.
        /// </summary>
        private int is_pushed;
        private Pen pen;
        private SolidBrush back_brush;
        private SolidBrush font_brush;
        private Font font;

        public gButton()
        {
            this.pen = new System.Drawing.Pen(Color.Blue);
            this.back_brush = new System.Drawing.SolidBrush(Color.DarkBlue);
            this.font = new System.Drawing.Font("Tahoma", 12, FontStyle.Bold);
            this.font_brush = new System.Drawing.SolidBrush(Color.Black);
        }

        public void SetBitmaps(string on, string off)
        {
            this.offBmp = new System.Drawing.Bitmap(off);
            this.onBmp = new System.Drawing.Bitmap(on);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The size is one less than the client area because DrawRectangle's outline covers
            // Width + 1 pixels, so this keeps the border inside the control.
            Rectangle rect = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            System.Drawing.SizeF sz = e.Graphics.MeasureString(this.Text, font);

            if (is_pushed == 0)
            {
                e.Graphics.FillRectangle(Brushes.Orange, rect);
                e.Graphics.DrawRectangle(Pens.Yellow, rect);
                // Moves the rectangle in by one pixel on each side to draw a second, inner yellow
                // border.
                rect.X++; rect.Y++; rect.Width -= 2; rect.Height -= 2;
                e.Graphics.DrawRectangle(Pens.Yellow, rect);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.Blue, rect);
                e.Graphics.DrawRectangle(Pens.LightBlue, rect);
            }

            // Width / 2 is integer division, so a width of 101 gives 50, and text 40 wide then
            // starts at 30.
            float xx = Width / 2 - sz.Width / 2f;
            float yy = Height / 2 - sz.Height / 2f;

            e.Graphics.DrawString(this.Text, font, font_brush, xx, yy);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            is_pushed = 0;
            this.Invalidate();
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            is_pushed = 1;
            this.Invalidate();
        }

        /// <summary>
        /// Left empty so no separate background erase happens before OnPaint, which fills the whole
        /// face itself.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
        }
    }
}

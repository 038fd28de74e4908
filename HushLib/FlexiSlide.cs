using System;
using System.Drawing;
using System.Windows.Forms;

namespace HushLib
{
    /// <summary>
    /// Vertical slider whose scroller rests in the middle of its travel. While the scroller is held
    /// it reports its place through ScrollerMoved; released, it goes back to the middle.
    /// </summary>
    public class FlexiSlide : UserControl
    {
        /// <summary>
        /// position is the scroller's place as CalcOffset gives it.
        /// </summary>
        public delegate void PercentOffset(bool pressed, int position);

        public event PercentOffset ScrollerMoved;

        private const int scrollerHeight = 31;
        private int scrollerTop;
        /// <summary>
        /// Where the scroller was grabbed, measured from its top; -1 while it is not held.
        /// </summary>
        private int grabY = -1;

        /// <summary>
        /// The scroller's place as a percent of its travel, in steps of ten: 0 at the top, 50 in the
        /// middle and 100 at the bottom.
        /// </summary>
        public int CalcOffset()
        {
            return (int)Math.Round(scrollerTop * 10.0 / (Height - scrollerHeight)) * 10;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            scrollerTop = (Height - scrollerHeight) / 2;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Y < scrollerTop || e.Y >= scrollerTop + scrollerHeight)
                return;
            grabY = e.Y - scrollerTop;
            if (ScrollerMoved != null) ScrollerMoved(true, CalcOffset());
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (grabY < 0)
                return;
            scrollerTop = Math.Max(0, Math.Min(Height - scrollerHeight, e.Y - grabY));
            Invalidate();
            if (ScrollerMoved != null) ScrollerMoved(true, CalcOffset());
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (grabY < 0)
                return;
            grabY = -1;
            scrollerTop = (Height - scrollerHeight) / 2;
            Invalidate();
            if (ScrollerMoved != null) ScrollerMoved(false, CalcOffset());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(Brushes.Gray, Width / 2 - 2, 0, 4, Height);
            e.Graphics.FillRectangle(Brushes.Black, 5, scrollerTop, Width - 10, scrollerHeight);
        }
    }
}

/*
 * Draws a rectangular text label whose width follows its text. Path 0 is the rectangle, path 1 is
 * the text outline and path 2 is an optional leader line running out from one corner. When the
 * Text or CompNumberString setters change a value, they call AddTextToGraphicsPath, which rebuilds
 * the text, moves the width one unit at a time until the text fits, and then rebuilds the leader
 * line. Height is set only in the constructor, and all geometry is built at local coordinates and
 * then translated by Position.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System;

namespace Branevik.Labels
{
    /// <summary>
    /// Represents a single rectangular label.
    /// </summary>
    public sealed class RectangleLabel : AbstractTextLabel
    {
        /// <summary>
        /// Selects the corner the leader line starts from; None leaves path 2 empty.
        /// </summary>
        private RectangleLabelPosition labelPosition;
        /// <summary>
        /// Changed one step at a time by the fitting loop in AddTextToGraphicsPath; height never
        /// changes after construction and acts as the lower bound for width.
        /// </summary>
        private int width;
        private int height;

        /// <summary> Gets/Sets the label position of this </summary>
        public RectangleLabelPosition LabelPosition
        {
            get { return this.labelPosition; }
            set 
            {
                // Compares through the property getter, so only a real change fires the changing
                // and changed events around the rebuild of the leader line.
                if (LabelPosition != value)
                {
                    FirePositionableChanging(this);
                    this.labelPosition = value;
                    this.CreateLinePoints();
                    FirePositionableChanged(this);
                }
            }
        }

        /// <summary>Does not do anything. Rotation cannot be changed for this label. </summary>
        public override float Rotation
        {
            set { /* do nothing */ }
        }

        /// <summary> Returns false.  Rotation cannot be changed for this label. </summary>
        public override bool SupportsRotation
        {
            get { return false; }
        }

        /// <summary> Renders these positionedPoints to the thumbnail for this label. </summary>
        public override void PaintThumbnail(Graphics g)
        {
            // Moves the label so it is centered in the thumbnail's visible clip bounds, then
            // paints it. For example, a 200 by 100 clip and a 100 by 50 label give Position (50,
            // 25). The finally block restores the original Position even if painting throws.
            Point originalPosition = this.Position;
            try
            {
                RectangleF newBounds = g.VisibleClipBounds;
                int bitmapWidth = Convert.ToInt32(Math.Floor(newBounds.Width));
                int bitmapHeight = Convert.ToInt32(Math.Floor(g.VisibleClipBounds.Height));
                int halfWidth = this.width / 2;
                int halfHeight = this.height / 2;
                int newX = (bitmapWidth / 2) - halfWidth;
                int newY = (bitmapHeight / 2) - halfHeight;
                Position = new Point(newX, newY);
                using (SolidBrush b = new SolidBrush(Color.Black))
                {
                    using (Pen p = new Pen(Color.Black))
                    {
                        Paint(g, b, p);
                    }
                }
            }
            finally
            {
                Position = originalPosition;
            }
        }

        protected override void AddTextToGraphicsPath()
        {
            AddText();
            bool textOutOfBounds = TextOutOfBounds();
            bool rectangleOutOfBounds = RectangleOutOfBounds();
            // Widens while the text overflows or width is below height, narrows while the
            // rectangle is more than 22 units wider than the text, and never lets width drop below
            // height. Example: height 50, width 100 and text 120 wide; width climbs to 141, where
            // both 141 < 141 and 141 > 142 are false, so the loop stops. The text bounds stay the
            // same at every step because AddText depends only on height, Position and the text.
            while (textOutOfBounds || rectangleOutOfBounds)
            {
                if (textOutOfBounds)
                {
                    ++width;
                }
                else
                {
                    --width;
                }
                if (width < height)
                {
                    width = height;
                }
                RefreshForAddTextToGraphicsPath();
                textOutOfBounds = TextOutOfBounds();
                rectangleOutOfBounds = RectangleOutOfBounds();
            }
            // Built last because the leader line's endpoints depend on the final width.
            CreateLinePoints();
        }


        /// <summary>
        /// Rebuilds the rectangle at the current width and regenerates the text, so the next bounds
        /// checks see up-to-date geometry.
        /// </summary>
        private void RefreshForAddTextToGraphicsPath()
        {
            CreateRectanglePoints();
            AddText();
        }

        private void AddText()
        {
            string text = GetTotalTitleText();

            float x, y;
            Point origin = Position;
            x = origin.X;
            y = Position.Y;

            // Places the text 7 units from the left and 11 units above the vertical middle; height
            // 50 gives y 14, before the shift by Position.
            int textY = height / 2 - 11;
            Point pos = new Point(7, textY);
            // Reset clears the previous text, so each call replaces the text path instead of
            // appending to it.
            positionedPoints[1].Reset();
            positionedPoints[1].FillMode = FillMode.Winding;
            positionedPoints[1].AddString(text,
                System.Drawing.FontFamily.GenericSansSerif,
                (int)System.Drawing.FontStyle.Bold,
                20.0f,
                pos,
                System.Drawing.StringFormat.GenericDefault);
            // now apply the transform to everything
            positionedPoints[1].CloseFigure();
            using (Matrix m = new Matrix())
            {
                m.Translate(x, y, MatrixOrder.Append);
                positionedPoints[1].Transform(m);
            }
        }

        private bool TextOutOfBounds()
        {
            using (Pen backing = new Pen(drawInfo[1].BorderColor, drawInfo[1].BorderWidth))
            {
                RectangleF textBounds = GetGraphicsPathBounds(positionedPoints[1], backing);
                // A width below height counts as overflow, which forces the loop to widen.
                // Otherwise the rectangle needs 21 units of room beyond the width of the text
                // bounds.
                return (width < height) ? true : width < textBounds.Width + 21.0f;
            }
        }

        private bool RectangleOutOfBounds()
        {
            using (Pen backing = new Pen(drawInfo[1].BorderColor, drawInfo[1].BorderWidth))
            {
                RectangleF textBounds = GetGraphicsPathBounds(positionedPoints[1], backing);
                // Reports the rectangle as too wide only while width exceeds height, so shrinking
                // stops at height.
                return (width > height) ? width > textBounds.Width + 22.0f : false;
            }
        }

        private void CreateRectanglePoints()
        {
            Point s1 = new Point(0, 0);
            Point s2 = new Point(width, 0);
            Point s3 = new Point(width, height);
            Point s4 = new Point(0, height);
            Point[] points = { s1, s2, s3, s4 };
            positionedPoints[0].Reset();
            positionedPoints[0].AddPolygon(points);
            positionedPoints[0].CloseFigure();
            using(Matrix m = new Matrix())
            {
                m.Translate(Position.X, Position.Y, MatrixOrder.Append);
                positionedPoints[0].Transform(m);
            }
        }

        private void CreateLinePoints()
        {
            positionedPoints[2].Reset();
            positionedPoints[2].FillMode = FillMode.Winding;
            // With None, path 2 stays empty after the Reset, so there is no line to draw or
            // hit-test.
            if (this.labelPosition != RectangleLabelPosition.None)
            {
                Point startPoint = GetStartPoint(this.labelPosition);
                Point endPoint = GetEndPoint(this.labelPosition);
                positionedPoints[2].AddLine(startPoint, endPoint);
                positionedPoints[2].CloseFigure();
                using (Matrix m = new Matrix())
                {
                    m.Translate(Position.X, Position.Y, MatrixOrder.Append);
                    positionedPoints[2].Transform(m);
                }
            }
        }

        private Point GetStartPoint(RectangleLabelPosition labelPositionVal)
        {
            // UpperLeft, UpperRight and LowerRight each pick their own corner; any other value,
            // LowerLeft included, falls through to (0, height).
            if (labelPositionVal == RectangleLabelPosition.UpperLeft)
            {
                return new Point(0,0);
            }
            else if (labelPositionVal == RectangleLabelPosition.UpperRight)
            {
                return new Point(width, 0);
            }
            else if (labelPositionVal == RectangleLabelPosition.LowerRight)
            {
                return new Point(width, height);
            }
            return new Point(0, height);
        }

        private Point GetEndPoint(RectangleLabelPosition labelPositionVal)
        {
            // Each end point lies 10 units diagonally outward from the matching start corner; for
            // example, LowerRight runs from (width, height) to (width + 10, height + 10).
            if (labelPositionVal == RectangleLabelPosition.UpperLeft)
            {
                return new Point(-10, -10);
            }
            else if (labelPositionVal == RectangleLabelPosition.UpperRight)
            {
                return new Point(width + 10, -10);
            }
            else if (labelPositionVal == RectangleLabelPosition.LowerRight)
            {
                return new Point(width + 10, height + 10);
            }
            return new Point(-10, height + 10);
        }

        /// <summary> Returns a text editing control for this, always RectangleLabelEditor. </summary>
        public override Control CreateEditor()
        {
            return new RectangleLabelEditor(this);
        }

        /// <summary>
        /// Passes 3 to the base constructor, one each for the rectangle, text and line paths, and
        /// gives the line the border's draw data. Height is half the initial width rounded up, so
        /// 101 gives 51. The text path stays empty until Text or CompNumberString is set.
        /// </summary>
        public RectangleLabel(int initialWidth, RectangleLabelPosition labelPosition)
            : base(3)
        {
            //1 is the text graph
            this.drawInfo[2] = this.drawInfo[0];
            width = initialWidth;
            height = Convert.ToInt32(Math.Ceiling(width / 2.0));
            CreateRectanglePoints();
            this.LabelPosition = labelPosition;
        }
    }
}

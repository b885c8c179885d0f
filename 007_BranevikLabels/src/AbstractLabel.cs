using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Branevik.Labels
{
    /// <summary> Tells a subscriber that a label is about to change, or has changed, how it looks or where it is. </summary>
    public delegate void PositionableEventHandler(AbstractLabel label);

    /// <summary> Tells whether a details label's address is to follow the report. </summary>
    public delegate void UpdateAddressCheckDelegate(bool updateAddressAutomatically);

    /// <summary> Where a rectangle label's pointer starts: a corner, or no pointer. </summary>
    public enum RectangleLabelPosition
    {
        None,
        UpperLeft,
        UpperRight,
        LowerRight,
        LowerLeft
    }

    /// <summary>
    /// A label drawn on a map image: a set of graphics paths in image coordinates, each drawn with
    /// its own DrawData. Moving or rotating the label transforms the paths; subscribers hear of each
    /// change before and after it, so they can repaint the old and the new region.
    /// </summary>
    public abstract class AbstractLabel
    {
        /// <summary> How one path is drawn: its outline's width and colour and its fill colour. </summary>
        public class DrawData
        {
            public float BorderWidth;
            public Color BorderColor;
            public Color FillColor;

            public DrawData(float borderWidth, Color borderColor, Color fillColor)
            {
                BorderWidth = borderWidth;
                BorderColor = borderColor;
                FillColor = fillColor;
            }
        }

        protected readonly GraphicsPath[] positionedPoints;
        protected Point currentPosition;
        protected float currentRotation;

        public event PositionableEventHandler PositionableChanging;
        public event PositionableEventHandler PositionableChanged;

        protected AbstractLabel(int graphicsPathCount)
        {
            positionedPoints = new GraphicsPath[graphicsPathCount];
            for (int i = 0; i < graphicsPathCount; i++)
                positionedPoints[i] = new GraphicsPath();
        }

        public abstract float ScaleFactor { get; set; }

        public abstract bool Selected { get; set; }

        public virtual bool SupportsSelection
        {
            get { return true; }
        }

        public virtual bool SupportsRotation
        {
            get { return true; }
        }

        /// <summary> Degrees clockwise; setting it turns every path about Position. </summary>
        public virtual float Rotation
        {
            get { return currentRotation; }
            set
            {
                if (currentRotation != value)
                {
                    FirePositionableChanging(this);
                    Transform(m => m.RotateAt(value - currentRotation, currentPosition));
                    currentRotation = value;
                    FirePositionableChanged(this);
                }
            }
        }

        /// <summary> Setting it moves every path by the difference. </summary>
        public virtual Point Position
        {
            get { return currentPosition; }
            set
            {
                if (currentPosition != value)
                {
                    FirePositionableChanging(this);
                    Point from = currentPosition;
                    Transform(m => m.Translate(value.X - from.X, value.Y - from.Y));
                    currentPosition = value;
                    FirePositionableChanged(this);
                }
            }
        }

        private void Transform(System.Action<Matrix> build)
        {
            using (Matrix m = new Matrix())
            {
                build(m);
                foreach (GraphicsPath path in positionedPoints)
                    path.Transform(m);
            }
        }

        public virtual bool HasEditor
        {
            get { return false; }
        }

        public abstract Control CreateEditor();

        public abstract void Paint(Graphics g, SolidBrush b, Pen p);

        /// <summary> Draws the label as it stands onto a thumbnail. </summary>
        public virtual void PaintThumbnail(Graphics g)
        {
            using (SolidBrush b = new SolidBrush(Color.Black))
            using (Pen p = new Pen(Color.Black))
                Paint(g, b, p);
        }

        /// <summary> The area the label covers, to repaint; null when it covers none. </summary>
        public abstract Region GetClippingRegion();

        public abstract bool ContainsPoint(Point location);

        protected Region GetClippingRegion(Pen pen)
        {
            return GetClippingRegion(System.Array.ConvertAll(positionedPoints, path => pen));
        }

        /// <summary> The union of the paths' bounds, each outlined with its pen. </summary>
        protected Region GetClippingRegion(Pen[] pens)
        {
            Region region = null;
            for (int i = 0; i < positionedPoints.Length; i++)
            {
                if (positionedPoints[i].PointCount == 0)
                    continue;
                RectangleF bounds = GetGraphicsPathBounds(positionedPoints[i], pens[i]);
                bounds.Inflate(1, 1);
                if (region == null)
                    region = new Region(bounds);
                else
                    region.Union(bounds);
            }
            return region;
        }

        protected bool ContainsPoint(Point location, Pen pen)
        {
            return ContainsPoint(location, System.Array.ConvertAll(positionedPoints, path => pen));
        }

        /// <summary> Whether the point is inside a path or on its outline. </summary>
        protected bool ContainsPoint(Point location, Pen[] pens)
        {
            for (int i = 0; i < positionedPoints.Length; i++)
                if (positionedPoints[i].PointCount > 0 &&
                    (positionedPoints[i].IsVisible(location) || positionedPoints[i].IsOutlineVisible(location, pens[i])))
                    return true;
            return false;
        }

        protected static RectangleF GetGraphicsPathBounds(GraphicsPath path, Pen pen)
        {
            return path.GetBounds(null, pen);
        }

        protected void FirePositionableChanging(AbstractLabel label)
        {
            if (PositionableChanging != null)
                PositionableChanging(label);
        }

        protected void FirePositionableChanged(AbstractLabel label)
        {
            if (PositionableChanged != null)
                PositionableChanged(label);
        }
    }
}

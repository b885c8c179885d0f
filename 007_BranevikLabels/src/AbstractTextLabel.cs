using System;
using System.Drawing;
using System.Windows.Forms;
using Branevik.TraOleNet;
using System.Drawing.Drawing2D;

namespace Branevik.Labels
{
    /// <summary>
    /// This abstract label exists because the label that "Starts" communities should behave exactly the
    /// same as the Subject label or the Comp label, with the only difference being the actual text label inside.
    /// </summary>
    public abstract class AbstractTextLabel : AbstractLabel
    {
        /// <summary> each class has a set of labels it can create, this array holds them </summary>
        public readonly ComparableType[] supportedComps;
        protected int selectedTransparencyLevel;
        protected AbstractLabel.DrawData[] drawInfo;
        protected string currentText;
        protected string cmpNumberString;
        protected bool isSelected;
        private Color bgroundColor;

        /// <summary><see cref="Labels.AbstractLabel.ScaleFactor"/></summary>
        public override float ScaleFactor
        {
            get { return 1.0f; }
            set { /* do nothing, like positionables */ }
        }

        /// <summary> Sets/Gets the text of this. </summary>
        public virtual string Text
        {
            get { return currentText; }

            set
            {
                // Setting the same value again does nothing and raises no change events; the text
                // path is rebuilt only between the Changing and Changed events.
                if (!(this.Text.Equals(value)))
                {
                    FirePositionableChanging(this);
                    currentText = value;
                    AddTextToGraphicsPath();
                    FirePositionableChanged(this);
                }
            }
        }

        /// <summary> Sets/Gets the number of this label, if applicable for the type implementing this. </summary>
        public virtual string CompNumberString
        {
            get { return this.cmpNumberString; }

            set
            {
                if (!(this.CompNumberString.Equals(value)))
                {
                    FirePositionableChanging(this);
                    this.cmpNumberString = value;
                    this.AddTextToGraphicsPath();
                    FirePositionableChanged(this);
                }
            }
        }

        /// <summary> Sets/Gets the flag representing if this object is selected. </summary>
        public override bool Selected 
        {
            get { return isSelected; }
            set 
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    if (isSelected)
                    {
                        // 0 is border, 1 is string, 2 is internal border around inner line. 
                        for (int i = 0; i < positionedPoints.Length; ++i)
                        {
                            switch (i)
                            {
                                case 1:
                                    continue;
                                default:
                                    // Color.FromArgb keeps the RGB values and replaces only the
                                    // alpha, so toggling selection back restores the same colour.
                                    this.drawInfo[i].FillColor = Color.FromArgb(this.selectedTransparencyLevel, this.drawInfo[i].FillColor);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < positionedPoints.Length; ++i)
                        {
                            switch (i)
                            {
                                case 1:
                                    continue;
                                default:
                                    this.drawInfo[i].FillColor = Color.FromArgb(255, this.drawInfo[i].FillColor);
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary> Gets/Sets the color of the text(including numbers) of this label </summary>
        public Color TextColor 
        {
            // The text path draws and fills with the same colour, so the border colour of path 1
            // stands for both.
            get { return this.drawInfo[1].BorderColor; }
            set 
            {
                if (!(this.TextColor.Equals(value)))
                {
                    FirePositionableChanging(this);
                    this.drawInfo[1].BorderColor = value;
                    this.drawInfo[1].FillColor = value;
                    FirePositionableChanged(this);
                }
            }
        }

        /// <summary> Gets/Sets the color contained in the middle of the main border. </summary>
        public Color BackgroundColor
        {
            get { return bgroundColor; }
            set 
            {
                if (!(this.BackgroundColor.Equals(value)))
                {
                    FirePositionableChanging(this);
                    this.bgroundColor = value;
                    // The background keeps the selected transparency if changed while selected.
                    if (this.Selected)
                    {
                        this.drawInfo[0].FillColor = Color.FromArgb(selectedTransparencyLevel, this.bgroundColor);
                    }
                    else
                    {
                        this.drawInfo[0].FillColor = this.bgroundColor;
                    }
                    FirePositionableChanged(this);
                }
            }
        }

        /// <summary> Gets/Sets the color of the sidelines of the square/rectangle. </summary>
        public Color BorderColor
        {
            get { return drawInfo[0].BorderColor; }
            set 
            {
                if (!this.BorderColor.Equals(value))
                {
                    FirePositionableChanging(this);
                    this.drawInfo[0].BorderColor = value;
                    FirePositionableChanged(this);
                }
            }
        }

        /// <summary> Returns the clipping region of this object.  This can return null if it has no positionedPoints inside the given request region. </summary>
        public override Region GetClippingRegion()
        {
            Pen[] pens = null;
            try
            {
                pens = this.GetBorderPens();
                return GetClippingRegion(pens);
            }
            finally
            {
                if (pens != null)
                {
                    foreach (Pen p in pens)
                    {
                        p.Dispose();
                    }
                }
            }
        }

        /// <summary> Returns true if the given point is on any of the positionedPoints of this.  Returns false if it is not within
        /// any of the positionedPoints created by this object. </summary>
        public override bool ContainsPoint(Point location)
        {
            Pen[] pens = null;
            try
            {
                pens = this.GetBorderPens();
                return ContainsPoint(location, pens);
            }
            finally
            {
                if (pens != null)
                {
                    foreach (Pen p in pens)
                    {
                        p.Dispose();
                    }
                }
            }
        }

        protected abstract void AddTextToGraphicsPath();

        /// <summary> returns the text of the label, plus its supporting comp number (if it has one) </summary>
        protected string GetTotalTitleText()
        {
            string titleText = Text;
            // Comparable labels get their number appended, for example a text matching a supported
            // comparable type with number 3 gives that text followed by " 3".
            if (TextIsComp(Text))
            {
                titleText += (" " + CompNumberString);
            }
            return titleText;
        }

        /// <summary> Returns true if the given string is one of the supported comp types of this object. </summary>
        public virtual bool TextIsComp(string text)
        {
            foreach (ComparableType comp in this.supportedComps)
            {
                string str = TraAddressHelper.GetComparableTypeLabelString(comp);
                // The comparison ignores case.
                if (String.Compare(text, str, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary> Returns true if the given string is a Subject Property string. </summary>
        public virtual bool TextIsSubject(string text)
        {
            string str = TraAddressHelper.GetAddressTypeLabelString(TraAddressType.Subject);
            return String.Compare(text, str, true) == 0;
        }

        private Pen[] GetBorderPens()
        {
            Pen[] pens = new Pen[drawInfo.Length];
            for (int i = 0; i < drawInfo.Length; ++i)
            {
                pens[i] = new Pen(drawInfo[i].BorderColor, drawInfo[i].BorderWidth);
            }
            return pens;
        }

        /// <summary> Uses the given graphics object to draw itself with the section data it was constructed with. </summary>
        public override void Paint(Graphics g, SolidBrush b, Pen p)
        {
            // Unlike the legend, each path is outlined before it is filled, in index order, so the
            // text path 1 covers the background path 0.
            for (int i = 0; i < positionedPoints.Length; ++i)
            {
                DrawData dat = drawInfo[i];
                p.Color = dat.BorderColor;
                p.Width = dat.BorderWidth;
                g.DrawPath(p, positionedPoints[i]);
                b.Color = dat.FillColor;
                g.FillPath(b, positionedPoints[i]);
            }
        }

        /// <summary> This class' implementation always returns true. </summary>
        public override bool HasEditor
        {
            get { return true; }
        }

        /// <summary> Returns a text editing control for this, always TextLabelEditor. </summary>
        public override Control CreateEditor()
        {
            return new TextLabelColorEditor(this);
        }

        public AbstractTextLabel(int graphicsPathCount)
            : base(graphicsPathCount)
        {
            // Selected labels draw their fills at alpha 150 of 255.
            selectedTransparencyLevel = 150;
            currentText = String.Empty;
            cmpNumberString = String.Empty;
            
            Color backingColor = Color.Yellow;
            Color foregroundColor1 = Color.Black;
            Color foregroundColor2 = Color.Black;

            drawInfo = new AbstractLabel.DrawData[graphicsPathCount];
            // Path 0 is the bordered background and path 1 the text; subclasses fill any further
            // slots.
            drawInfo[0] = new AbstractLabel.DrawData(2, foregroundColor1, backingColor);
            drawInfo[1] = new AbstractLabel.DrawData(1, foregroundColor2, foregroundColor2);
            bgroundColor = backingColor;
            supportedComps = new ComparableType[] 
            { 
                default(ComparableType),
                ComparableType.Foreclosure,
                ComparableType.Listing,
                ComparableType.Rental,
                ComparableType.Sale
            };
        }
    }
}

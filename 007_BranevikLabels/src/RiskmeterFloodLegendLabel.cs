/*
 * Builds a fixed flood legend as ten graphics paths. Paths 0 to 7 are colored swatches, path 8
 * holds all the text, and path 9 holds the outer border and a divider line, each path taking its
 * colors from the drawInfo entry with the same index. The constructor lays everything out at a
 * reference width of 640 and the height CalculateLegendHeight gives for it. The upper band holds a
 * two-column zone key; the lower band holds determination values on the left and a disclaimer on
 * the right. Every path is then scaled uniformly to the requested width, and the label cannot be
 * rotated, selected or edited.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Drawing.Drawing2D;

namespace Branevik.Labels
{
    /// <summary> Represents a legend for the flood street map. </summary>
    public sealed class RiskmeterFloodLegendLabel : AbstractLabel
    {
        private const float LegendHeightToWidthRatio = 0.42125237f;
        /// <summary>
        /// One DrawData per path, at the same index as its path in positionedPoints; filled by
        /// InitPensAndBrushes.
        /// </summary>
        private AbstractLabel.DrawData[] drawInfo;
        private bool isSelected;

        /// <summary> Returns 1. Sizes cannot be changed and are measured in pixels, as this is a synthetic image. </summary>
        public override float ScaleFactor
        {
            get { return 1.0f; }
            set { }
        }

        /// <summary> Does not do anything. </summary>
        public override float Rotation
        {
            set { }
        }

        /// <summary> Returns false.  Rotation cannot be changed for this label. </summary>
        public override bool SupportsRotation
        {
            get { return false; }
        }

        /// <summary> Returns false.  Legends cannot be selected by the tool. </summary>
        public override bool SupportsSelection
        {
            get { return false; }
        }

        /// <summary> Returns/Sets the selection status. </summary>
        public override bool Selected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }

        /// <summary>
        /// Calculates the legend height for a given image width, which is assumed to be the same as drawing area width.
        /// </summary>
        /// <param name="width">Required. Width of the channel to put the legend into.</param>
        /// <returns>The correct legend height to fit the legend into.</returns>
        public static int CalculateLegendHeight(int width)
        {
            // For example, width 640 gives 269.60…, which rounds up to 270, the reference height
            // the constructor lays out at.
            float unrounded = LegendHeightToWidthRatio * width;
            return Convert.ToInt32(Math.Ceiling(unrounded));
        }

        /// <summary> Returns the clipping region of this object.  This can return null if it has no positionedPoints inside the given request region. </summary>
        public override Region GetClippingRegion()
        {
            Pen[] pens = null;
            try
            {
                pens = GetBorderPens();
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
                pens = GetBorderPens();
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

        /// <summary>
        /// Creates a new pen for each drawInfo entry; the callers own these pens and dispose them
        /// in their finally blocks.
        /// </summary>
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
            // Draws from the last path to the first, so the border path's white fill goes down
            // first, then the black text, then the swatches on top. Within each path the fill
            // comes before the outline, so outlines stay visible.
            int polyCount = positionedPoints.Length - 1;
            for (int i = polyCount; i >= 0; --i)
            {
                b.Color = drawInfo[i].FillColor;
                g.FillPath(b, positionedPoints[i]);
                p.Color = drawInfo[i].BorderColor;
                p.Width = drawInfo[i].BorderWidth;
                g.DrawPath(p, positionedPoints[i]);
            }
        }

        /// <summary> Returns null. This class does not support selection or editing through the tool. </summary>
        public override Control CreateEditor()
        {
            return null;
        }

        private LegendEntry[] CreateLegendEntries()
        {
            // Eight entries; the color and description at each index belong together, and later
            // drive swatch path i and drawInfo entry i.
            LegendEntry[] entries = new LegendEntry[8];
            
            Color[] colors = new Color[8];
            string[] desc = new string[8];

            colors[0] = Color.FromArgb(255, 255, 0);
            colors[1] = Color.FromArgb(255, 255, 210);
            colors[2] = Color.FromArgb(190, 130, 250);
            colors[3] = Color.FromArgb(130, 130, 250);
            colors[4] = Color.FromArgb(160, 64, 255);
            colors[5] = Color.FromArgb(64, 130, 255);
            colors[6] = Color.FromArgb(255, 255, 145);
            colors[7] = Color.FromArgb(190, 255, 100);

            desc[0] = "Areas inundated by 500-year flooding";
            desc[1] = "Areas outside of the 100- and 500-year flood plains";
            desc[2] = "Areas inundated by 100-year flooding";
            desc[3] = "Areas inundated by 100-year flooding with velocity hazard";
            desc[4] = "Floodway areas";
            desc[5] = "Floodway areas with velocity hazard";
            desc[6] = "Areas of undetermined but possible flood hazards";
            desc[7] = "Areas not mapped on any published FIRM";

            for (int i = 0; i < entries.Length; ++i)
            {
                entries[i] = new LegendEntry(colors[i], desc[i]);
            }

            return entries;
        }

        /// <summary> Initializes the pens and brushes. </summary>
        private void InitPensAndBrushes(LegendEntry[] entries)
        {
            // i starts at drawInfo.Length - 2, which is 8 for ten paths, so swatches 0 to 7 each
            // get a black border 1 unit wide and a fill in their legend color.
            for (int i = drawInfo.Length - 2, x = 0; x < i; x++)
            {
                drawInfo[x] = new AbstractLabel.DrawData(1, Color.Black, entries[x].EntryColor);
            }

            // Index entries.Length (8) is the text path, filled black, and the next index (9) is
            // the border path, filled white. This depends on there being exactly two more paths
            // than legend entries.
            drawInfo[entries.Length] = new AbstractLabel.DrawData(1, Color.Black, Color.Black);
            drawInfo[entries.Length + 1] = new AbstractLabel.DrawData(1, Color.Black, Color.White);
        }

        /// <summary> Initializes the contents of the image using the given entries.</summary>
        private void InitContents(LegendEntry[] legEntries, DeterminationEntry[] detEntries, int renderWidth, int renderHeight)
        {
            // With the reference height of 270, the upper band is ceil(270 * 2 / 5) = 108 and the
            // lower band gets the remaining 162.
            double unrounded = renderHeight;
            double proportional = ((unrounded * 2.0) / 5.0);
            int legendHeight = (int)Math.Ceiling(proportional);
            int disclaimerHeight = renderHeight - legendHeight;

            double unroundedWidth = renderWidth;
            // Three sevenths of the width plus 10, rounded up; at 640 this is ceil(284.29) = 285,
            // the x where the disclaimer column starts.
            double propWidth = ((unroundedWidth * 3.0) / 7.0) + 10.0;
            int detWidth = (int)Math.Ceiling(propWidth);

            // The divider line is drawn at the bottom of the upper legend band, where the lower
            // band starts.
            InitBorder(renderWidth, renderHeight, legendHeight);
            // The key uses a horizontal indent of 10, a vertical indent of 6 and a title size of
            // 16, and only the upper band's height.
            InitLegend(legEntries, renderWidth, legendHeight, 10, 6, 16);
            InitDisclaimer(detWidth, legendHeight, disclaimerHeight);
            InitDetermination(detEntries, 0, legendHeight, disclaimerHeight, 10, 6, 16);
        }

        /// <summary> This initializes the main border. </summary>
        private void InitBorder(int width, int height, int legendHeight)
        {
            // The outer rectangle and the divider are separate figures in path 9. The divider is a
            // closed two-point figure that encloses no area, so only its outline shows.
            Rectangle border = new Rectangle(0, 0, width, height);
            positionedPoints[9].AddRectangle(border);
            positionedPoints[9].CloseFigure();
            
            // draw line above legend/disclaimer
            positionedPoints[9].AddLine(0, legendHeight, width, legendHeight);
            positionedPoints[9].CloseFigure();
        }

        private void InitLegend(LegendEntry[] entries, int renderWidth, int renderHeight, int horizontalIndent, int verticalIndent, int titleSize)
        {
            // The row count is half the entry count plus two, which leaves room for the title.
            // With eight entries and height 108 this gives 6 rows of 18 units, 26 by 13 swatches
            // and text starting at x 41.
            int legendCount = (int)Math.Floor(entries.Length / 2.0) + 2;
            float regHeight = (float)renderHeight / legendCount;
            float regY = verticalIndent;
            float regX = horizontalIndent;
            float colorHeight = regHeight - 5.0f;
            float colorWidth = colorHeight * 2.0f;
            float textX = horizontalIndent + colorWidth + 5.0f;
            PointF titlePoint = new PointF(regX, regY);
            AddTextToGraphicsPath(titlePoint, "Flood Zones", FontStyle.Bold | FontStyle.Underline, titleSize);
            // The first swatch row starts one and a half rows below the top indent, at 6 + 27 =
            // 33.
            float originalY = regY + 3.0f/2.0f * regHeight;
            regY = originalY;
            for (int i = 0; i < entries.Length; ++i)
            {
                // Halfway through the entries, the second column restarts at the first row's y. It
                // is shifted right by 10 + renderWidth / 2 + horizontalIndent, using integer
                // halving; at width 640 that is 340, moving swatches to x 350 and text to x 381.
                if (i == entries.Length / 2)
                {
                    regY = originalY;
                    float textXAdjustment = 10.0f + renderWidth / 2 + horizontalIndent;
                    textX += textXAdjustment;
                    regX += textXAdjustment;
                }

                LegendEntry entry = entries[i];
                RectangleF colorMarker = new RectangleF(regX, regY, colorWidth, colorHeight);
                // Swatch i goes into its own path i, so it takes the color from drawInfo i; only
                // the descriptions go into the shared text path.
                positionedPoints[i].AddRectangle(colorMarker);

                // Sets the text's y 12 units above the bottom of the swatch, which puts it 1 unit
                // below the swatch top when colorHeight is 13.
                float textY = regY + colorHeight - 11.0f - 1.0f;
                
                PointF textPoint = new PointF(textX, textY);
                AddTextToGraphicsPath(textPoint, entry.Text, FontStyle.Regular, 11);
                regY += regHeight;
            }
        }

        private void InitDisclaimer(int x, int y, int height)
        {
            // Lines start 10 units right of the column's x. Spacing is the band height minus 10,
            // divided by one more than the line count; with 12 lines and height 162 each step is
            // 152 / 13 ≈ 11.69, and the first line sits one step below y.
            int indent = x + 10; 
            int heightDif = height - 10;
            string[] lines = { "This Report is for the sole benefit of the Customer that ordered and paid",
                               "for the Report and is based on the property information provided by that",
                               "Customer. That Customer's use of this Report is subject to the terms",
                               "agreed to by that Customer when accessing this product. No third party",
                               "is authorized to use or rely on this Report for any purpose.  NEITHER",
                               "NORTHWIND HAZARD INFORMATION NOR THE SELLER OF",
                               "THIS REPORT MAKES ANY REPRESENTATIONS OR WARRANTIES",
                               "TO ANY PARTY CONCERNING THE CONTENT, ACCURACY OR",
                               "COMPLETENESS OF THIS REPORT, INCLUDING ANY WARRANTY",
                               "OF MERCHANTABILITY OR FITNESS FOR A PARTICULAR",
                               "PURPOSE.  Neither Northwind nor the seller of this Report shall have any",
                               "liability to any third party for any use or misuse of this Report."
                             };
            float increment = (float)heightDif / (lines.Length + 1);
            float rowY = y + increment;

            for (int i = 0; i < lines.Length; ++i)
            {
                string line = lines[i];
                PointF p = new PointF(indent, rowY);
                AddTextToGraphicsPath(p, line, FontStyle.Regular, 10);
                rowY += increment;
            }
        }

        private void InitDetermination(DeterminationEntry[] entries, int x, int y, int height, int horizontalIndent, int verticalIndent, int titleSize)
        {
            // The title sits at the top of the lower band plus the vertical indent.
            float rowY = y + verticalIndent;
            PointF p = new PointF(horizontalIndent, rowY);
            AddTextToGraphicsPath(p, "Flood Zone Determination", FontStyle.Bold | FontStyle.Underline, titleSize);

            int lineCount = GetLineCount(entries);
            // Rows share the band height minus 8, divided by the row count plus 2; with 10 rows
            // and height 162 each step is 154 / 12 ≈ 12.83. The first entry sits one step plus 8
            // units below the title.
            float increment = (float)(height - 8) / (lineCount + 2);
            rowY += increment + 8.0f;
            for (int i = 0; i < entries.Length; ++i)
            {
                DeterminationEntry entry = entries[i];
                int textIndex = horizontalIndent + entry.TitleOffset;
                PointF textPoint = new PointF(textIndex, rowY);
                AddTextToGraphicsPath(textPoint, entry.Title, FontStyle.Regular, 11);
                int dataStart = horizontalIndent + entry.DataOffset;
                PointF dataPoint = new PointF(dataStart, rowY);
                AddTextToGraphicsPath(dataPoint, entry.Data, FontStyle.Italic | FontStyle.Bold, 11);
                int nextIndex = i + 1;
                // The row advances only when the next entry starts a new line, so an entry marked
                // GoesOnPreviousLine shares the row of the entry before it; nothing advances after
                // the last entry.
                if (nextIndex != entries.Length)
                {
                    DeterminationEntry nextEntry = entries[nextIndex];
                    if (!nextEntry.GoesOnPreviousLine)
                    {
                        rowY += increment;
                    }
                }
            }
        }

        /// <summary>
        /// Counts rows rather than entries: entries that continue the previous line are skipped, so
        /// the twelve built entries make ten rows.
        /// </summary>
        private int GetLineCount(DeterminationEntry[] entries)
        {
            int specialCount = 0;
            foreach(DeterminationEntry entry in entries)
            {
                if (entry.GoesOnPreviousLine)
                {
                    ++specialCount;
                }
            }
            return entries.Length - specialCount;
        }

        /// <summary>
        /// Community Name takes two rows, a title row and a data row, both at offset 0. Panel Date
        /// and Census Tract must come straight after the Panel and FIPS entries, since they
        /// continue those rows at title offset 123. Their data offset adds the base, so Panel
        /// Date's data sits at 123 + 70 = 193 plus the indent of 10.
        /// </summary>
        private DeterminationEntry[] CreateDeterminationEntries(LegendFloodZoneData zoneData)
        {
            DeterminationEntry communityNameTitle = new DeterminationEntry("Community Name:", String.Empty, 0, 0, false);
            DeterminationEntry communityNameData = new DeterminationEntry(String.Empty, zoneData.CommunityName, 0, 0, false);
            DeterminationEntry communityCodeData = new DeterminationEntry("Community:", zoneData.Community, 0, 73, false);
            DeterminationEntry latitudeData = new DeterminationEntry("Latitude:", zoneData.Latitude, 0, 58, false);
            DeterminationEntry longitudeData = new DeterminationEntry("Longitude:", zoneData.Longitude, 0, 67, false);
            DeterminationEntry sfhaData = new DeterminationEntry("SFHA (Flood Zone):", zoneData.Sfha, 0, 112, false);
            DeterminationEntry within250Data = new DeterminationEntry("Within 250 ft. of multiple flood zones:", zoneData.Within250Feet, 0, 195, false);
            DeterminationEntry zoneEntry = new DeterminationEntry("Zone:", zoneData.Zone, 0, 41, false);
            DeterminationEntry panelNumber = new DeterminationEntry("Panel:", zoneData.PanelNumber,  0, 43, false);
            DeterminationEntry panelDateData = new DeterminationEntry("Panel Date:", zoneData.PanelDate, 123, 70, true);
            DeterminationEntry fips = new DeterminationEntry("FIPS Code:", zoneData.Fips,  0, 69, false);
            DeterminationEntry censusData = new DeterminationEntry("Census Tract:", zoneData.CensusTract, 123, 81, true);

            DeterminationEntry[] entries = new DeterminationEntry[] { latitudeData, longitudeData, 
                communityNameTitle, communityNameData, communityCodeData, sfhaData, within250Data, zoneEntry,
                panelNumber, panelDateData, fips, censusData };

            return entries;


        }

        /// <summary> Adds the given text at the given point to the graphics path of this. </summary>
        private void AddTextToGraphicsPath(PointF textPosition, string text, FontStyle style, int size)
        {
            float x, y;
            Point origin = Position;
            x = origin.X;
            y = Position.Y;

            FontFamily family = System.Drawing.FontFamily.GenericSansSerif;
            StringFormat format = StringFormat.GenericDefault;
            
            // All text, whatever its size or style, goes into path 8, so it shares one black fill
            // and is drawn by a single FillPath.
            positionedPoints[8].AddString(text, family, (int)style, size, textPosition, format);
            positionedPoints[8].CloseFigure();
            // Shifts path 8 by the label's current Position after each string is added.
            using (Matrix m = new Matrix())
            {
                m.Translate(x, y, MatrixOrder.Append);
                positionedPoints[8].Transform(m);
            }
        }

        public RiskmeterFloodLegendLabel(int width, LegendFloodZoneData zoneData)
            : base(10)
        {
            // Layout always uses the reference width of 640 and its height of 270; the requested
            // width only comes in through the scale applied afterwards.
            int legHeight = CalculateLegendHeight(640);
            drawInfo = new AbstractLabel.DrawData[10];
            LegendEntry[] entries = CreateLegendEntries();
            DeterminationEntry[] detEntries = CreateDeterminationEntries(zoneData);
            // The drawInfo array must exist before this call, and the legend entries feed both the
            // swatch colors and the layout.
            InitPensAndBrushes(entries);
            InitContents(entries, detEntries, 640, legHeight);
            // key point here is that both Width and the Height of the image is to be scaled in the same proportion
            // so, for resizing, we'll use the proportion between width and 640 (the initial construction width).
            float scaleValue = width / 640f;
            // Scaling every path by the same factor keeps the proportions; width 320 gives 0.5,
            // turning the 640 by 270 legend into 320 by 135.
            using (Matrix transform = new Matrix())
            {
                transform.Scale(scaleValue, scaleValue, MatrixOrder.Append);
                // transform everything to the right size. 
                foreach (GraphicsPath path in this.positionedPoints)
                {
                    path.Transform(transform);
                }
            }
        }

        /// <summary>
        /// Pairs a swatch color with the description drawn beside it.
        /// </summary>
        private class LegendEntry
        {
            public readonly Color EntryColor;
            public readonly string Text;

            public LegendEntry(Color entryColor, string text)
            {
                EntryColor = entryColor;
                Text = text;
            }
        }

        /// <summary> This class is here because some of the data is two lines, some is one </summary>
        private class DeterminationEntry
        {
            public readonly string Title;
            public readonly string Data;
            public readonly int TitleOffset;
            public readonly int DataOffset;
            /// <summary>
            /// When true, the entry is drawn on the same row as the entry before it in the array
            /// and is not counted as a row.
            /// </summary>
            public readonly bool GoesOnPreviousLine;

            public DeterminationEntry(string title, string data, int titleOffset, int dataOffsetBase, bool goesOnPreviousLine)
            {
                this.Title = title;
                this.Data = data;
                this.TitleOffset = titleOffset;
                // Stores the data position measured from the indent, which is the title offset
                // plus the base, so the base is measured from where the title starts.
                this.DataOffset = titleOffset + dataOffsetBase;
                this.GoesOnPreviousLine = goesOnPreviousLine;
            }
        }
    }
}

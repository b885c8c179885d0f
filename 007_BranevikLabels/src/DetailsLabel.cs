using System;
using System.Drawing;
using Branevik.Util;
using Branevik.TraOleNet;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Branevik.Labels
{
	/// <summary>
	/// A details label, which can add address information and a title.
	/// </summary>
	public sealed class DetailsLabel : AbstractTextLabel
	{
		private const int INTERNAL_WIDTH = 100;
		private const int INTERNAL_HEIGHT = 62;
		
		public readonly string Report;
		public readonly TraComparableType[] supportedTraComps;
		public bool UpdateAddressAutomatically;

		private readonly MessagePump messagePumper;
		private readonly TraConfig config;
		private float scaleFactor;
		private int width;
		private string addrLine1;
		private string addrLine2;
		private string line3;
		private Point labelPosition;

		#region Events
		private UpdateAddressCheckDelegate checkedDelegate;
		#endregion

		#region Properties
		public override float ScaleFactor
		{
			get
			{
				return scaleFactor;
			}
			set
			{
				if (scaleFactor != value)
				{
					FirePositionableChanging(this);

					scaleFactor = value;
					Refresh();

					FirePositionableChanged(this);
				}
			}
		}

		public int CurrentScaledWidth
		{
			get
			{
				// Rounds up after scaling: width 101 at 1.25 is 126.25, giving 127.
				return (int)Math.Ceiling(this.width * ScaleFactor);
			}
		}

		public int CurrentScaledHeight
		{
			get
			{
				int height = INTERNAL_HEIGHT;
				if (Line3.Length > 0)
				{
					height += 17;
				}

				// Unlike the width, this truncates after scaling: a 79-unit box at scale 1.5 gives
				// (int)118.5 = 118. The extra 17 matches the box growth in CreateRectanglePoints.
				return (int)(Math.Ceiling((float)height) * ScaleFactor);
			}
		}

		public Size CurrentScaledSize
		{
			get
			{
				return new Size(CurrentScaledWidth, CurrentScaledHeight);
			}
		}

		/// <summary>
		/// On select every path except the text (1) takes the translucent alpha. On deselect the
		/// title band (3) keeps it, as the constructor created it, and the others go opaque. Only
		/// alpha changes; each colour's RGB is kept.
		/// </summary>
		public override bool Selected
		{
			set
			{
				if (isSelected != value)
				{
					isSelected = value;

					if (isSelected)
					{
						for (int i = 0; i < positionedPoints.Length; i++)
						{
							// make the cover not selected, so it doesn't change color
							if (i == 1) continue;

							drawInfo[i].FillColor = Color.FromArgb(selectedTransparencyLevel, drawInfo[i].FillColor);
						}
					}
					else
					{
						for (int i = 0; i < positionedPoints.Length; i++)
						{
							// make the cover not selected, so it doesn't change color
							if (i == 3)
							{
								drawInfo[i].FillColor = Color.FromArgb(selectedTransparencyLevel, drawInfo[i].FillColor);
							}
							else if (i == 1) continue;
							else
							{
								drawInfo[i].FillColor = Color.FromArgb(255, drawInfo[i].FillColor);
							}
						}
					}
				}
			}
		}

		public override string Text
		{
			set
			{
				// currentText changes at once, but the drawn title keeps its old text until the
				// queued update runs.
				if (!currentText.Equals((value)))
				{
					currentText = value;
					UpdateAddress();
				}
			}
			get
			{
				return currentText;
			}
		}

		public override string CompNumberString
		{
			set
			{
				if (!CompNumberString.Equals(value))
				{
					cmpNumberString = value;
					UpdateAddress();
				}
			}
			get
			{
				return cmpNumberString;
			}
		}

		public string AddressLine1
		{
			set
			{
				if (!AddressLine1.Equals(value))
				{
					FirePositionableChanging(this);

					addrLine1 = value;
					AddTextToGraphicsPath();

					FirePositionableChanged(this);
				}
			}

			get
			{
				return addrLine1;
			}
		}

		public string AddressLine2
		{
			set
			{
				if (!AddressLine2.Equals(value))
				{
					FirePositionableChanging(this);

					addrLine2 = value;
					AddTextToGraphicsPath();

					FirePositionableChanged(this);
				}
			}

			get
			{
				return addrLine2;
			}
		}

		public string Line3
		{
			set
			{
				if (!Line3.Equals(value))
				{
					FirePositionableChanging(this);

					line3 = value;
					AddTextToGraphicsPath();

					FirePositionableChanged(this);
				}
			}

			get
			{
				return line3;
			}
		}

		public override Point Position
		{
			set
			{
				if (!Position.Equals(value))
				{
					FirePositionableChanging(this);

					currentPosition = value;
					// Paths hold absolute coordinates, so any move rebuilds all of them.
					Refresh();

					FirePositionableChanged(this);
				}
			}
		}

		public Point LabelPosition
		{
			get
			{
				return labelPosition;
			}
			set
			{
				if (!LabelPosition.Equals(value))
				{
					FirePositionableChanging(this);

					labelPosition = value;
					Refresh();

					FirePositionableChanged(this);
				}
			}
		}

		public override float Rotation
		{
			set
			{
				// rotation isn't supported on the details label
			}
		}

		public override bool SupportsRotation
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Get the width of the cover area without the border
		/// </summary>
		public int ScaledInternalWidth
		{
			get
			{
				return (int)Math.Ceiling(INTERNAL_WIDTH * ScaleFactor);
			}
		}
		#endregion

		/// <summary>
		/// The three default lines must be non-null: the setters call Equals on the current value
		/// and the geometry reads Line3.Length. Paths and draw data are indexed 0 box, 1 text, 2
		/// pointer, 3 title band.
		/// </summary>
		public DetailsLabel(float scaleFactor, MessagePump messagePumper,
			TraConfig config, string defaultLine1,
			string defaultLine2, string defaultLine3,
			string report, UpdateAddressCheckDelegate checkedDelegate,
			bool updateAddressAutomatically) : base(4)
		{
			this.messagePumper = messagePumper;
			this.config = config;
			addrLine1 = defaultLine1;
			addrLine2 = defaultLine2;
			line3 = defaultLine3;
			Report = report;

			// initialize paint data
			drawInfo[2] = drawInfo[0];

			// The title band starts translucent light grey.
			Color transparent = Color.FromArgb(selectedTransparencyLevel, Color.LightGray);
			drawInfo[3] = new DrawData(0f, transparent, transparent);

			currentRotation = 0f;
			width = INTERNAL_WIDTH;
			this.scaleFactor = scaleFactor;

			LabelPosition = new Point(0, 0);

			// get all the points for everything
			CreateAllPoints();

			// Without a report there is nothing to fetch, so automatic updates are forced off
			// whatever was passed.
			if (report != null)
			{
				UpdateAddressAutomatically = updateAddressAutomatically;
			}
			else
			{
				UpdateAddressAutomatically = false;
			}

			this.checkedDelegate = checkedDelegate;

			supportedTraComps = TraAddressHelper.GetAllTraComparableTypes();
		}

		public bool IntersectsLabel(DetailsLabel label)
		{
			// Position is the box centre, so each box is taken from its own drawn path.
			RectangleF thisRect = positionedPoints[0].GetBounds();
			RectangleF labelRect = label.positionedPoints[0].GetBounds();

			return thisRect.IntersectsWith(labelRect);
		}

		/// <summary>
		/// Retrieves the address information for the details label.
		/// </summary>
		/// <remarks>
		/// The update is queued on the message pump.
		/// </remarks>
		public void UpdateAddress()
		{
			AddressUpdater updater = new AddressUpdater(this);
			MethodInvoker methodToQueue = new MethodInvoker(updater.Exec);

			messagePumper.Enqueue(this, methodToQueue);
		}

		/// <summary>
		/// The order and clip changes matter: the pointer is drawn with the box excluded, the box
		/// and title band are filled over it, and the border is clipped to the box minus the
		/// pointer, so only its inner half is stroked and none of it where the pointer overlaps.
		/// The text goes on last. The finally block restores the caller's clip even if a draw call
		/// throws.
		/// </summary>
		public override void Paint(Graphics g, SolidBrush b, Pen p)
		{
			Region origClip = g.Clip;
			try
			{
				using (Region paintRegion = new Region(positionedPoints[0]))
				{
					// make a region for clipping here
					g.ExcludeClip(paintRegion);

					// draw the shadow or whatever is supposed to be behind the rectangle
					p.Color = drawInfo[2].BorderColor;
					p.Width = drawInfo[2].BorderWidth;

					g.DrawPath(p, positionedPoints[2]);
					b.Color = drawInfo[2].FillColor;
					g.FillPath(b, positionedPoints[2]);

					// The clip must be restored here, or the box fill below would be clipped away
					// entirely.
					g.Clip = origClip;

					// draw the rectangle	
					b.Color = drawInfo[0].FillColor;			
					g.FillRegion(b, paintRegion);

					// draw the title background
					b.Color = drawInfo[3].FillColor;
					g.FillPath(b, positionedPoints[3]);

					// add a new clip to make sure we don't draw the border on the inside
					using (Region newPaintRegion = new Region(positionedPoints[0]))
					{
						g.Clip = newPaintRegion;

						// get a new paint region that doesn't include the shaddow
						using (Region shadowRegion = new Region(positionedPoints[2]))
						{
							g.ExcludeClip(shadowRegion);

							// draw the border
							p.Color = drawInfo[0].BorderColor;
							p.Width = drawInfo[0].BorderWidth;
							g.DrawPath(p, positionedPoints[0]);

							g.Clip = origClip;

							// draw the text
							p.Color = drawInfo[1].BorderColor;
							p.Width = drawInfo[1].BorderWidth;
							g.DrawPath(p, positionedPoints[1]);
							b.Color = drawInfo[1].FillColor;
							g.FillPath(b, positionedPoints[1]);
						}
					}
				}
			}
			finally
			{
				g.Clip = origClip;
				origClip.Dispose();
			}
		}

		/// <summary>
		/// Temporarily moves the label to the centre of the visible clip, offset by (-3, -10): a
		/// 120 x 80 area puts it at (57, 30). Each move goes through the Position setter, so it
		/// fires change events and rebuilds all paths.
		/// </summary>
		public override void PaintThumbnail(Graphics g)
		{
			// we don't want to overwrite our position on the editor
			Point origPosition = Position;
			try
			{		
				RectangleF visibleArea = g.VisibleClipBounds;
				int visibleWidth = Convert.ToInt32(Math.Floor(visibleArea.Width));
				int visibleHeight = Convert.ToInt32(Math.Floor(g.VisibleClipBounds.Height));	

				int xPosition = (visibleWidth / 2) - 3;
				int yPosition = (visibleHeight / 2) - 10;

				Position = new Point(xPosition, yPosition);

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
				// restore default position
				Position = origPosition;
			}
		}
		#region Add Text
		/// <summary>
		/// Lays the four lines out in design units around the origin, then scales and moves them to
		/// Position. Scaling before translating keeps the offsets proportional while Position stays
		/// unscaled. The title at -28 falls inside the 20-unit title band, which starts at -31.
		/// </summary>
		private void AddText()
		{
			float xCoord = this.Position.X;
			float yCoord = this.Position.Y;

			// Text starts 2 units in from the left edge; with width 100 this is 2 - 50 = -48.
			int titleX = ((2) - (width / 2));

			Point titleOrg = new Point(titleX, -28);
			Point addressLine1 = new Point(titleX, -8);
			Point addressLine2 = new Point(titleX, 9);
			Point line3 = new Point(titleX, 26);

			positionedPoints[1].Reset();
			positionedPoints[1].FillMode = FillMode.Winding;

			string totalTitle = GetTotalTitleText();

			positionedPoints[1].StartFigure();
			// The em size 14 is in path units, so it grows and shrinks with the matrix below.
			positionedPoints[1].AddString(totalTitle, FontFamily.GenericSansSerif, (int)FontStyle.Bold, 14, titleOrg, StringFormat.GenericDefault);
			positionedPoints[1].CloseFigure();

			positionedPoints[1].StartFigure();
			positionedPoints[1].AddString(AddressLine1, FontFamily.GenericSansSerif, (int)FontStyle.Bold, 14, addressLine1, StringFormat.GenericDefault);
			positionedPoints[1].CloseFigure();

			positionedPoints[1].StartFigure();
			positionedPoints[1].AddString(AddressLine2, FontFamily.GenericSansSerif, (int)FontStyle.Bold, 14, addressLine2, StringFormat.GenericDefault);
			positionedPoints[1].CloseFigure();

			positionedPoints[1].StartFigure();
			positionedPoints[1].AddString(Line3, FontFamily.GenericSansSerif, (int)FontStyle.Bold, 14, line3, StringFormat.GenericDefault);
			positionedPoints[1].CloseFigure();

			// scale and move the text
			using (Matrix scaleMatrix = new Matrix())
			{
				scaleMatrix.Scale(scaleFactor, scaleFactor, MatrixOrder.Append);
				scaleMatrix.Translate(xCoord, yCoord, MatrixOrder.Append);
			
				positionedPoints[1].Transform(scaleMatrix);
			}
		}
		
		/// <summary>
		/// Lays the text out with the current width, measures it, and if the box must change width
		/// rebuilds everything once with the new width. The second pass does not measure again,
		/// since moving the text does not change its size, so it cannot loop. The title band is
		/// rebuilt only on that second pass or through Refresh.
		/// </summary>
		protected override void AddTextToGraphicsPath()
		{ 
			AddText();
			
			// create these rectangles with the new width
			CreateRectanglePoints();
			CreateLinePoints();

			// if we need to, make the rectangle bigger
			int desiredWidth = GetDesiredWidth();
			if (desiredWidth != width)
			{
				width = desiredWidth;

				// this time we want to recreate the text because it needs to be centered now
				RefreshForAddTextToGraphicsPath();
			}
		}

		/// <summary>
		/// Gets the width that the internal width has to be to fit all text
		/// </summary>
		private int GetDesiredWidth()
		{
			// Text bounds are in scaled coordinates, so they are divided back to design units
			// before padding: bounds 186 wide at scale 1.5 give 124 + 7 = 131. The result never
			// drops below INTERNAL_WIDTH, and scaleFactor must be non-zero.
			using (Pen p = new Pen(drawInfo[1].BorderColor, drawInfo[1].BorderWidth))
			{
				RectangleF textBounds = GetGraphicsPathBounds(positionedPoints[1], p);

				// scale bounds back down
				int guessWidth = (int)Math.Ceiling(textBounds.Width / scaleFactor);

				// add another 7 for borders
				int actualWidth = guessWidth + 7;

				// use default value if it's less
				if (actualWidth < INTERNAL_WIDTH) actualWidth = INTERNAL_WIDTH;

				return actualWidth;
			}
		}
		#endregion

		private void Refresh()
		{
			CreateRectanglePoints();
			CreateTitleRectanglePoints();
			CreateLinePoints();
			AddTextToGraphicsPath();
		}

		private void RefreshForAddTextToGraphicsPath()
		{
			// the width of the rectangle changed, so it wreaks havoc
			// on current calculations: workaround is to skip the
			// recalculation of the width
			CreateRectanglePoints();

			CreateTitleRectanglePoints();

			CreateLinePoints();

			AddText();
		}

		private void CreateAllPoints()
		{
			CreateRectanglePoints();
			CreateTitleRectanglePoints();
			CreateLinePoints();
		}

		private void CreateRectanglePoints()
		{
			// Built in design units centred on Position, then scaled about Position. Half sizes
			// round up, so a width of 101 gives a box 102 wide. A non-empty Line3 moves only the
			// bottom edge, by 17, taking the height from 62 to 79.
			int halfWidth = Convert.ToInt32(Math.Ceiling(width / 2.0));
			int halfHeight = Convert.ToInt32(Math.Ceiling(INTERNAL_HEIGHT / 2.0));

			int xMin = Position.X - halfWidth;
			int xMax = Position.X + halfWidth;
			int yMin = Position.Y - halfHeight;
			int yMax = Position.Y + halfHeight;

			if (Line3.Length > 0)
			{
				yMax += 17;
			}

			Point topLeftCorner = new Point (xMin, yMin);
			Point topRightCorner = new Point (xMax, yMin);
			Point bottomRightCorner = new Point (xMax, yMax);
			Point bottomLeftCorner = new Point (xMin, yMax);

			Point[] positions = new Point[] {topLeftCorner, topRightCorner, bottomRightCorner, bottomLeftCorner};

			positionedPoints[0].Reset();
			positionedPoints[0].FillMode = FillMode.Winding;

			positionedPoints[0].StartFigure();		
			positionedPoints[0].AddPolygon(positions);
			positionedPoints[0].CloseFigure();

			ScaleGraphicsPath(0, ScaleFactor);
		}

		private void CreateTitleRectanglePoints()
		{
			int halfWidth = Convert.ToInt32(Math.Ceiling(width / 2.0));
			int halfHeight = Convert.ToInt32(Math.Ceiling(INTERNAL_HEIGHT / 2.0));

			int xMin = Position.X - halfWidth;
			int xMax = Position.X + halfWidth;
			int yMin = Position.Y - halfHeight;
			// The title band is always 20 design units high from the top edge, whatever Line3
			// holds.
			int yMax = yMin + 20;

			Point topLeftCorner = new Point (xMin, yMin);
			Point topRightCorner = new Point (xMax, yMin);
			Point bottomRightCorner = new Point (xMax, yMax);
			Point bottomLeftCorner = new Point (xMin, yMax);

			Point[] positions = new Point[] {topLeftCorner, topRightCorner, bottomRightCorner, bottomLeftCorner};

			positionedPoints[3].Reset();
			positionedPoints[3].FillMode = FillMode.Winding;

			positionedPoints[3].StartFigure();		
			positionedPoints[3].AddPolygon(positions);
			positionedPoints[3].CloseFigure();

			ScaleGraphicsPath(3, ScaleFactor);
		}

		private void ScaleGraphicsPath(int pathIndex, float scale)
		{
			using (Matrix scaleMatrix = new Matrix())
			{
				// Moving Position to the origin, scaling and moving back scales about Position, so
				// the box stays centred where it was.
				scaleMatrix.Translate(-Position.X, -Position.Y, MatrixOrder.Append);
				scaleMatrix.Scale(ScaleFactor, ScaleFactor, MatrixOrder.Append);
				scaleMatrix.Translate(Position.X, Position.Y, MatrixOrder.Append);
			
				positionedPoints[pathIndex].Transform(scaleMatrix);
			}
		}

		/// <summary>
		/// The pointer is a triangle from two base points near the box centre to LabelPosition. Its
		/// points are already absolute and scaled, so it gets no scaling pass.
		/// </summary>
		private void CreateLinePoints()
		{
			Point[] lineStartPoints = GetLineStartPoints();
			Point[] points = new Point[]{lineStartPoints[0], lineStartPoints[1], LabelPosition};

			positionedPoints[2].Reset();
			positionedPoints[2].FillMode = FillMode.Winding;

			positionedPoints[2].StartFigure();
			positionedPoints[2].AddPolygon(points);
			positionedPoints[2].CloseFigure();
		}

		/// <summary>
		/// Half the pointer base is the smaller of box height and width times r, scaled once by
		/// ScaleFactor. At scale 1 and width 100: 62 * 0.25 = 15.5, rounded up to 16, so the
		/// base is 32 wide; with Line3 it is 62 * 0.2857... = 17.7, giving 18. INTERNAL_HEIGHT is
		/// used even when Line3 enlarges the box.
		/// </summary>
		private Point[] GetLineStartPoints()
		{
			// get the line attach point start
			double labelSize = 0;
			if (INTERNAL_HEIGHT < width)
			{
				labelSize = (float)INTERNAL_HEIGHT * ScaleFactor;
			}
			else
			{
				labelSize = (float)width * ScaleFactor;
			}

			double r;
			if (Line3.Length == 0)
			{
				r = 0.25;
			}
			else
			{
				r = 0.2857142857142857;
			}
				
			int aps = Convert.ToInt32(Math.Ceiling(labelSize*r));
			int centerX = Position.X;
			int centerY = Position.Y + 1;
			int apslX = Position.X - aps;
			int apslY = Position.Y;
			int apsrX = Position.X + aps;
			int apsrY = Position.Y;
			Point centerPoint = new Point(centerX, centerY);
			Point attachPointLeftStart = new Point(apslX, apslY);
			Point attachPointRightStart = new Point(apsrX, apsrY);

			Point[] coverImageLabelPositions = new Point[]{attachPointLeftStart, attachPointRightStart};

			// get the angle:
			double angle = 0-MathUtility.GetAngle(Position, centerPoint, LabelPosition);
			if (LabelPosition.X < Position.X)
			{
				// our angle is too small
				angle = 0-angle;
			}

			// The base starts horizontal through Position and is rotated about Position by the
			// computed angle.
			using (Matrix rotationMatrix = new Matrix())
			{
				rotationMatrix.RotateAt(Convert.ToSingle(angle), Position, MatrixOrder.Append);
				rotationMatrix.TransformPoints(coverImageLabelPositions);

				return coverImageLabelPositions;
			}
		}
		#region Editor stuff
		public override Control CreateEditor()
		{
			return new DetailsLabelEditor(this, checkedDelegate);
		}

		/// <summary>
		/// Checks to see if the given text represents a comp
		/// </summary>
		/// <param name="text">The text to compare</param>
		/// <returns>Whether the text matches a comp</returns>
		public override bool TextIsComp(string text)
		{
			// Matching is case-insensitive, against the label string of each supported comparable
			// type.
			foreach (TraComparableType trac in supportedTraComps)
			{
				string compare = TraAddressHelper.GetTraComparableTypeLabelString(trac);
				if (string.Compare(text, compare, true) == 0)
					return true;
			}

			return false;
		}
		#endregion

		/// <summary>
		/// Holds the title, comp number and update flag as they were when queued, and applies them
		/// when the pump runs Exec.
		/// </summary>
		private sealed class AddressUpdater
		{
			private readonly DetailsLabel label;
			private readonly string title;
			private readonly string compNumber;
			private readonly bool updateAddressAutomatically;

			public void Exec()
			{
				try
				{
					if (label.Report != null && updateAddressAutomatically)
					{
						// just create it every time because who knows if there's a bug that would free it
						using (TraOleWrapper wrapper = new TraOleWrapper())
						{
							TraAddress addresser = new TraAddress(wrapper, label.config);

							// If the report host is not running, nothing changes: the label keeps
							// its previous lines and title path.
							if (addresser.Toolkit.Wrap.IsRunning())
							{
								UpdateAddressHelper(addresser);
							}
						}
					}
					else
					{
						// there is no report or automatic updating is off, so only the title is refreshed
						label.FirePositionableChanging(label);

						label.currentText = title;
						label.cmpNumberString = compNumber;
						label.AddTextToGraphicsPath();

						label.FirePositionableChanged(label);
					}
				}
				catch (ObjectDisposedException)
				{
					// as long as the address updater exists, the label must as well
				}
				catch (Exception e)
				{
					// Any other failure is shown in a dialog with no owner window.
					IOUtility.ShowErrorDialog(null, e.Message);
				}
			}

			private void UpdateAddressHelper(TraAddress addresser)
			{
				string line1 = string.Empty, line2 = string.Empty;

				string subjectString = TraAddressHelper.GetAddressTypeLabelString(TraAddressType.Subject);

				if (string.Compare(title, subjectString, true) == 0)
				{
					string city = addresser.GetSubjectInfo(label.Report, TraAddressPart.City);
					string state = addresser.GetSubjectInfo(label.Report, TraAddressPart.State);
					string zip = addresser.GetSubjectInfo(label.Report, TraAddressPart.Zip);
				  
					line1 = addresser.GetSubjectInfo(label.Report, TraAddressPart.Street);
					line2 = city;
					if (city.Trim().Length > 0)
					{
						line2 += ",";
					}
					line2 = line2 + " " + state + " " + zip;
				}
				else
				{
					// A comp number that is not an integer, a title matching no type, or a missing
					// comp form leaves both lines empty and clears the address. The loop does not
					// stop at a match, so the last matching type wins.
					int cmpNumberInt;
					bool isInteger = Int32.TryParse(compNumber, out cmpNumberInt);
					if (isInteger)
					{
						foreach (TraComparableType trac in label.supportedTraComps)
						{
							string compare = TraAddressHelper.GetTraComparableTypeLabelString(trac);

							if (string.Compare(title, compare, true) == 0 &&
								addresser.HasCompForm(label.Report, trac, cmpNumberInt))
							{
								line1 = addresser.GetCompAddress(label.Report, trac, cmpNumberInt, true);
								line2 = addresser.GetCompAddress(label.Report, trac, cmpNumberInt, false);
							}
						}
					}	
				}

				// Fields are written directly, bypassing the setters, so the label fires one
				// changing/changed pair and rebuilds its text once.
				label.FirePositionableChanging(label);

				// so the compNumber doesn't have to be reset
				label.currentText = title;
				label.cmpNumberString = compNumber;

				label.addrLine1 = line1;
				label.addrLine2 = line2;
				
				label.AddTextToGraphicsPath();

				label.FirePositionableChanged(label);
			}

			public AddressUpdater(DetailsLabel label)
			{
				this.compNumber = label.CompNumberString;
				this.title = label.Text;
				this.updateAddressAutomatically = label.UpdateAddressAutomatically;
				this.label = label;
			}
		}
	}
}

/*
 * Draws a bitmap as a label whose outline is one rectangle path the size of the image, starting at
 * the origin. Scaling and rotation are ignored. Paint stretches the bitmap onto that path's
 * corners and, while selected, strokes the path in the selection color.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Branevik.Labels
{
	/// <summary>
	/// An image label
	/// </summary>
	public sealed class ImageLabel : AbstractLabel
	{
		private Bitmap img;
		private Color selectedBorderColor;
		private int selectedBorderWidth;
		private bool isSelected = false;

		#region Properties
		public override float ScaleFactor
		{
			get
			{
				return 1.0f;
			}
			set
			{
				// no scaling
			}
		}

		public override bool Selected
		{
			get
			{
				return isSelected;
			}
			// Unlike SelectedColor, this setter fires no changing or changed events.
			set
			{
				this.isSelected = value;
			}
		}

		public Color SelectedColor
		{
			set
			{
				if (!SelectedColor.Equals(value))
				{
					FirePositionableChanging(this);

					selectedBorderColor = value;

					FirePositionableChanged(this);
				}
			}
			get
			{
				return selectedBorderColor;
			}
		}

		public override float Rotation
		{
			set
			{
				// rotation isn't supported on the image label
			}
		}

		public override bool SupportsRotation
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region Contains
		public override Region GetClippingRegion()
		{
			// Hit testing and clipping use a pen of the selection color at the default width of 1,
			// not the width of 2 that Paint strokes with.
			using (Pen p = new Pen(selectedBorderColor))
			{
				return GetClippingRegion(p);
			}
		}

		public override bool ContainsPoint(Point location)
		{
			using (Pen p = new Pen(selectedBorderColor))
			{
				return ContainsPoint(location, p);
			}
		}
		#endregion

		public ImageLabel(Bitmap img) : base(1)
		{
			this.img = img;
			this.selectedBorderWidth = 2;
			this.selectedBorderColor = Color.Red;

			Point createRect = new Point(0, 0);
			Rectangle thisRect = new Rectangle(createRect, this.img.Size);
			positionedPoints[0].AddRectangle(thisRect);
			positionedPoints[0].CloseFigure();
		}

		public ImageLabel(Bitmap img, Color transparentColor) : this(img)
		{
			// MakeTransparent changes the caller's bitmap itself, since img holds that same
			// reference.
			this.img.MakeTransparent(transparentColor);
		}

		public override void Paint(Graphics g, SolidBrush b, Pen p)
		{
			PointF[] origPoints = positionedPoints[0].PathPoints;
			// AddRectangle stores corners as top-left, top-right, bottom-right, bottom-left, so
			// indices 0, 1 and 3 give the upper-left, upper-right and lower-left points DrawImage
			// expects.
			PointF[] destPoints = new PointF[]{origPoints[0], origPoints[1], origPoints[3]};

			g.DrawImage(img, destPoints);

			if (Selected)
			{
				p.Color = this.selectedBorderColor;				
				p.Width = this.selectedBorderWidth;

				g.DrawPath(p, positionedPoints[0]);
			}
		}

		public override Control CreateEditor()
		{
			// we have no editor for this
			return null;
		}
	}
}

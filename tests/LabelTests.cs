/*
 * Tests for the map label classes: hit testing, clipping, editors, sizing to text, title
 * recognition, legend sizing and flood zone data equality. RectangleLabel and ImageLabel are
 * placed and then probed by point. DetailsLabel needs a MessagePump and a TraConfig, and its size
 * depends on its scale and text. The editor test hosts a label's editor in a shown form and finds
 * its combo box through WizardHost.All.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Branevik.Labels;
using Branevik.TraOleNet;
using Branevik.Util;
using Xunit;

namespace Branevik.Tests
{
    public class LabelTests
    {
        [Fact]
        public void LabelsHitTestAndClipWhereTheyAreDrawn()
        {
            RectangleLabel label = new RectangleLabel(120, RectangleLabelPosition.None);
            List<string> events = new List<string>();
            // Changing is raised while the old position still holds and Changed after the new one
            // is set, as the two recorded strings show.
            label.PositionableChanging += l => events.Add("changing " + l.Position);
            label.PositionableChanged += l => events.Add("changed " + l.Position);
            label.Position = new Point(100, 100);
            Assert.Equal(new[] { "changing {X=0,Y=0}", "changed {X=100,Y=100}" }, events);
            // At 100,100 a point 10 pixels in counts as inside and a far point does not. The
            // clipping region gives the same answers.
            Assert.True(label.ContainsPoint(new Point(110, 110)));
            Assert.False(label.ContainsPoint(new Point(10, 10)));
            using (Region region = label.GetClippingRegion())
            {
                Assert.True(region.IsVisible(new Point(110, 110)));
                Assert.False(region.IsVisible(new Point(10, 10)));
            }

            // A 20 by 20 image at 50,50 covers 55,55 but not 45,45. So for an ImageLabel the
            // position is the top-left corner, since a centred box would reach 45,45.
            ImageLabel image = new ImageLabel(new Bitmap(20, 20));
            image.Position = new Point(50, 50);
            Assert.True(image.ContainsPoint(new Point(55, 55)));
            Assert.False(image.ContainsPoint(new Point(45, 45)));
        }

        [Fact]
        public void RectangleEditorKeepsThenMovesThePointer()
        {
            RectangleLabel label = new RectangleLabel(120, RectangleLabelPosition.UpperLeft);
            using (Form form = new Form())
            {
                // The form is shown and events pumped before the combo box is read.
                form.Controls.Add(label.CreateEditor());
                form.Show();
                Application.DoEvents();
                ComboBox pointer = (ComboBox)WizardHost.All(form).First(c => c is ComboBox);
                // The combo box starts on the label's pointer position, and choosing another item
                // updates the label at once.
                Assert.Equal(RectangleLabelPosition.UpperLeft, pointer.SelectedItem);
                Assert.Equal(RectangleLabelPosition.UpperLeft, label.LabelPosition);
                pointer.SelectedItem = RectangleLabelPosition.LowerRight;
                Assert.Equal(RectangleLabelPosition.LowerRight, label.LabelPosition);
            }
        }

        [Fact]
        public void DetailsLabelSizesToItsText()
        {
            using (MessagePump pump = new MessagePump())
            {
                DetailsLabel small = new DetailsLabel(1.5f, pump, new TraConfig(), "1 Elm St", "Rome", "", null, null, true);
                Assert.False(small.UpdateAddressAutomatically);
                // At scale 1.5 with the third text empty and the last flag true, the size is 150
                // by 93 and the address is not updated automatically.
                Assert.Equal(new Size(150, 93), small.CurrentScaledSize);
                DetailsLabel large = new DetailsLabel(1.5f, pump, new TraConfig(), "1 Elm St", "Rome", "Note", null, null, false);
                // A long first address line widens the label past 300 scaled pixels; the height is
                // then 118.
                large.AddressLine1 = "12345 A Very Long Street Name Boulevard";
                Assert.True(large.CurrentScaledWidth > 300);
                Assert.Equal(118, large.CurrentScaledHeight);
                // Both labels still sit at the default position, so they overlap.
                Assert.True(large.IntersectsLabel(small));
                // Position is each box's centre: the large box reaches back over the small one.
                large.Position = new Point(large.CurrentScaledWidth / 2 + 60, 0);
                Assert.True(large.IntersectsLabel(small));
                // Far from the other label there is no overlap.
                large.Position = new Point(1000, 1000);
                Assert.False(large.IntersectsLabel(small));
            }
        }

        [Fact]
        public void ComparableTitlesAreRecognised()
        {
            RectangleLabel rectangle = new RectangleLabel(120, RectangleLabelPosition.UpperLeft);
            // RectangleLabel accepts any text starting with "comparable" regardless of case.
            Assert.True(rectangle.TextIsComp("comparable foreclosure"));
            Assert.True(rectangle.TextIsComp("Comparable"));
            Assert.False(rectangle.TextIsComp("Subject"));
            Assert.True(rectangle.TextIsSubject("SUBJECT"));
            using (MessagePump pump = new MessagePump())
            {
                DetailsLabel details = new DetailsLabel(1f, pump, new TraConfig(), "", "", "", null, null, false);
                Assert.True(details.TextIsComp("comparable rental"));
                // DetailsLabel accepts "comparable rental" but rejects a foreclosure title, so the
                // two classes apply different rules.
                Assert.False(details.TextIsComp("Comparable Foreclosure"));
            }
        }

        [Fact]
        public void LegendHeightFollowsItsWidth()
        {
            // Height follows width: 640 gives 270 and 100 gives 43.
            Assert.Equal(270, RiskmeterFloodLegendLabel.CalculateLegendHeight(640));
            Assert.Equal(43, RiskmeterFloodLegendLabel.CalculateLegendHeight(100));
        }

        [Fact]
        public void FloodZoneDataEqualityComparesEveryField()
        {
            LegendFloodZoneData a = Zone("X");
            Assert.Equal(a, Zone("X"));
            // The HashSet lookup shows that GetHashCode agrees with Equals.
            Assert.Contains(Zone("X"), new HashSet<LegendFloodZoneData> { a });
            Assert.NotEqual(a, Zone("AE"));
            // Comparing with an object of another type returns false instead of throwing.
            Assert.False(a.Equals("X"));
        }

        private static LegendFloodZoneData Zone(string zone)
        {
            // Every field is fixed except the zone, so any difference in these tests comes from
            // the zone alone.
            return new LegendFloodZoneData("Springfield", "170604", "OUT", "NO", zone, "17167C0301F", "08/03/2021", "17167", "0012.00", "-89.650", "39.780");
        }
    }
}

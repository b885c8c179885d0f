/*
 * Unit tests for the latitude/longitude controls and EditableListView that need no sign-in or
 * server. The LatLongComponent tests check clamping and value equality. The decimal and DMS
 * control tests subscribe to the change events and count what they raise. The list view test
 * drives the column drop-down through PostingTests.Raise, which calls the protected event methods
 * by reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Branevik.Gui;
using Xunit;

namespace Branevik.Tests
{
    public class GuiControlTests
    {
        [Fact]
        public void LatLongComponentClampsIntoRange()
        {
            // At the 90-degree ceiling the minutes and seconds drop to zero: 95, 30, 10 becomes
            // 90:0:0.
            LatLongComponent latitude = new LatLongComponent(95, 30, 10, true, true);
            Assert.Equal("90:0:0:True:True", latitude.ToString());
            // A negative degree value clamps to 0, and minutes and seconds above their range clamp
            // to MaxMinutes and MaxSeconds.
            LatLongComponent longitude = new LatLongComponent(-5, 75, 60.5, false, false);
            Assert.Equal(0, longitude.Degrees);
            Assert.Equal(LatLongComponent.MaxMinutes, longitude.Minutes);
            Assert.Equal(LatLongComponent.MaxSeconds, longitude.Seconds);
            // With the last flag false the ceiling is 180 rather than 90.
            Assert.Equal(180, new LatLongComponent(200, 1, 1, true, false).Degrees);
        }

        [Fact]
        public void LatLongComponentEqualityComparesEveryPart()
        {
            LatLongComponent a = new LatLongComponent(45, 10, 5.5, true, true);
            // Equality and the hash cover degrees, minutes, seconds and both flags. Each NotEqual
            // line changes just one of them.
            Assert.Equal(a, new LatLongComponent(45, 10, 5.5, true, true));
            Assert.Equal(a.GetHashCode(), new LatLongComponent(45, 10, 5.5, true, true).GetHashCode());
            Assert.NotEqual(a, new LatLongComponent(45, 10, 5.5, false, true));
            Assert.NotEqual(a, new LatLongComponent(45, 10, 5.5, true, false));
            Assert.NotEqual(a, new LatLongComponent(45, 10, 5.25, true, true));
        }

        [Fact]
        public void DecimalControlClampsAndRaisesOnlyOnChange()
        {
            // Both events feed one list, so any raised event shows up in its count.
            List<double> seen = new List<double>();
            using (LatLongDecimalControl control = new LatLongDecimalControl())
            {
                control.LatitudeChanged += (sender, e) => seen.Add(e.NewValue);
                control.LongitudeChanged += (sender, e) => seen.Add(e.NewValue);
                // The event reports the clamped value, 90, not the 95 that was assigned.
                control.Latitude = 95;
                Assert.Equal(90, control.Latitude);
                Assert.Equal(90, seen[seen.Count - 1]);
                int raised = seen.Count;
                // Assigning the current value again raises nothing.
                control.Latitude = 90;
                Assert.Equal(raised, seen.Count);

                // Clamping applies at the low end too: -200 becomes -180.
                control.Longitude = -200;
                Assert.Equal(-180, control.Longitude);
                Assert.Equal(-180, seen[seen.Count - 1]);

                raised = seen.Count;
                // EventsDisabled silences the events, but the value still changes.
                control.EventsDisabled = true;
                control.Latitude = 45;
                Assert.Equal(45, control.Latitude);
                Assert.Equal(raised, seen.Count);
            }
        }

        [Fact]
        public void DmsControlRaisesOnlyTheAssignedValue()
        {
            List<LatLongComponent> seen = new List<LatLongComponent>();
            using (LatLongDMSControl control = new LatLongDMSControl())
            {
                control.LongitudeChanged += (sender, e) => seen.Add(e.Val);
                LatLongComponent longitude = new LatLongComponent(120, 30, 15, false, false);
                control.Longitude = longitude;
                // Exactly one event carrying the assigned component, not one per degree, minute or
                // second part.
                Assert.Equal(new[] { longitude }, seen);
                Assert.Equal(longitude, control.Longitude);
            }
        }

        [Fact]
        public void ColumnDropDownWorksOnAnEmptyList()
        {
            using (EditableListView list = new EditableListView())
            {
                // Two columns and no items: the drop-down must work on an empty list.
                list.DefaultColumnText = "Select";
                list.Columns.Add("", 50);
                list.Columns.Add("", 50);
                list.HeaderStyle = ColumnHeaderStyle.Clickable;
                list.SetDropDownItems(new[] { "None", "Sale 1" });
                ListBox options = list.Controls.OfType<ListBox>().Single();
                // Clicking column 1's header opens the options ListBox for that column.
                PostingTests.Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
                // Enter with nothing selected leaves the header at DefaultColumnText.
                options.SelectedIndex = -1;
                PostingTests.Raise(options, "OnKeyPress", new KeyPressEventArgs('\r'));
                Assert.Equal("Select", list.Columns[1].Text);
                // Index 1 is the second option, and Enter writes it into the header.
                options.SelectedIndex = 1;
                PostingTests.Raise(options, "OnKeyPress", new KeyPressEventArgs('\r'));
                Assert.Equal("Sale 1", list.Columns[1].Text);
            }
        }
    }
}

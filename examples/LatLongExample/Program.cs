// Example of Branevik.Gui's latitude/longitude controls and Branevik.Util's EventDelayer: both controls on
// one form, their change events passed through an EventDelayer to a label showing the last value entered.
using System;
using System.Windows.Forms;
using Branevik.Gui;
using Branevik.Util;

namespace Branevik.Examples
{
    public static class LatLongExample
    {
        [STAThread]
        public static void Main()
        {
            Form form = new Form();
            form.Text = "Latitude and longitude";
            form.SetBounds(0, 0, 420, 320);
            LatLongDMSControl dms = new LatLongDMSControl();
            dms.SetBounds(8, 8, 390, 100);
            LatLongDecimalControl decimalControl = new LatLongDecimalControl();
            decimalControl.SetBounds(8, 120, 390, 80);
            Label last = new Label();
            last.SetBounds(8, 220, 390, 24);
            form.Controls.AddRange(new Control[] { dms, decimalControl, last });

            // All four events share one delayer, so each change replaces the pending action and
            // the label shows only the last value entered. Each handler captures its own event
            // args in the action it sets.
            EventDelayer delayer = new EventDelayer();
            dms.LatitudeChanged += delegate(object sender, LatLongChangedEventArgs e) { delayer.DelayedAction = delegate { last.Text = "Latitude " + e.Val; }; };
            dms.LongitudeChanged += delegate(object sender, LatLongChangedEventArgs e) { delayer.DelayedAction = delegate { last.Text = "Longitude " + e.Val; }; };
            decimalControl.LatitudeChanged += delegate(object sender, ValueChangedEventArgs e) { delayer.DelayedAction = delegate { last.Text = "Latitude " + e.NewValue; }; };
            decimalControl.LongitudeChanged += delegate(object sender, ValueChangedEventArgs e) { delayer.DelayedAction = delegate { last.Text = "Longitude " + e.NewValue; }; };

            // Application.Run blocks until the form closes, so the delayer is disposed only after
            // that.
            Application.Run(form);
            delayer.Dispose();
        }
    }
}

/*
 * Lets the user enter latitude and longitude as signed decimal degrees with six places, and holds
 * them as doubles. Each setter clamps the value to its up-down's range, stores it, writes it into
 * the up-down and raises a change event. Writing the up-down fires its handler, which assigns the
 * property again; because the stored value already matches, the equality check ends that round
 * trip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Branevik.Net;

namespace Branevik.Gui{
/// <summary>
/// Summary description for LatLongDecimal.
/// </summary>
public class LatLongDecimalControl : UserControl{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private Container components = null;

	public event ValueChangedEventHandler LatitudeChanged;
	public event ValueChangedEventHandler LongitudeChanged;

	private NumericUpDown latitudeUpDown;
	private NumericUpDown longitudeUpDown;

	/// <summary>
	/// While true, events are not raised, and user edits in the up-downs are not copied into the
	/// fields at all.
	/// </summary>
	public bool EventsDisabled = false;

	//Initialized in code
	private double latitudeValue;
	/// <summary>
	/// Both start at 0 and change only through the setters, directly or from an up-down handler.
	/// </summary>
	private double longitudeValue;


	#region Public Properties
	public double Latitude{
		get{return latitudeValue;}
		set{
			// Assigning the value already held does nothing and raises no event; this check is
			// also what stops the round trip through the up-down handler.
			if(Latitude != value){
				Decimal val = (Decimal)value;
				Decimal latVal;
				// Out-of-range input is clamped rather than rejected: 95 against a maximum of 90
				// stores and reports 90. NaN or a double beyond decimal range makes the cast above
				// throw before any clamping.
				if(val > latitudeUpDown.Maximum)
					latVal = latitudeUpDown.Maximum;
				else if( val < latitudeUpDown.Minimum)
					latVal = latitudeUpDown.Minimum;
				else
					latVal = val;

				// Stored before the up-down is set, so its handler finds the value unchanged.
				latitudeValue = (double)latVal;

				latitudeUpDown.Value = latVal;
				// The event carries the clamped value read back from the field, not the value
				// passed in.
				OnLatitudeChanged( new ValueChangedEventArgs(Latitude) );
			}
		}
	}

	public double Longitude{
		get{return longitudeValue;}
		set{
			if(Longitude != value){
				Decimal val = (Decimal)value;
				Decimal lonVal;
				if(val > longitudeUpDown.Maximum)
					lonVal = longitudeUpDown.Maximum;
				else if( val < longitudeUpDown.Minimum)
					lonVal = longitudeUpDown.Minimum;
				else
					lonVal = val;

				longitudeValue = (double)lonVal;

				// This fires longitudeUpDown_ValueChanged, which assigns Longitude again; since
				// the field already holds lonVal, the comparison above stops it there.
				longitudeUpDown.Value = lonVal;
				OnLongitudeChanged( new ValueChangedEventArgs(Longitude) );
			}
		}
	}

	#endregion // Public Properties

	#region Public Delegate Handlers
	/// <summary>
	/// Override the following functions to add functionality when the
	/// latitude or longitude changes.  They are both overridable.
		/// 
	/// You can also add multicasted eventhandlers to the ValueChanged
	/// events as you would with any other.  Just use...
	/// myLatLongDecimal.LatitudeChanged += new ValueChangedEventHandler( myFunction );
	/// </summary>
	protected virtual void OnLatitudeChanged(ValueChangedEventArgs e){
		if( !EventsDisabled && LatitudeChanged != null )
			LatitudeChanged( this, e );
	}

	protected virtual void OnLongitudeChanged(ValueChangedEventArgs e){
		if( !EventsDisabled && LongitudeChanged != null )
			LongitudeChanged( this, e );
	}

	#endregion // Public Delegate Handlers

	#region Nested handlers
	private void latitudeUpDown_ValueChanged(object sender, System.EventArgs e){
		// User edits go through the setter, so they are clamped and announced the same way as
		// assignments from code.
		if (!EventsDisabled)
			Latitude = (double)latitudeUpDown.Value;
	}

	private void longitudeUpDown_ValueChanged(object sender, System.EventArgs e){
		if (!EventsDisabled)
			Longitude = (double)longitudeUpDown.Value;
	}

	#endregion // Nested handlers

	public LatLongDecimalControl()
	{

		//
		// Required for Windows.Forms Class Composition Designer support
		//
		InitializeComponent();

		//
		// Add any constructor code after InitializeComponent call
		//
		latitudeUpDown.Maximum = LatLongControlConfig.MaxLatitude;
		// Limits from the shared config replace the designer's ranges; both setters clamp against
		// whatever these leave in place.
		latitudeUpDown.Minimum = LatLongControlConfig.MinLatitude;
		longitudeUpDown.Maximum = LatLongControlConfig.MaxLongitude;
		longitudeUpDown.Minimum = LatLongControlConfig.MinLongitude;
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
            Label latitudeLabel = new System.Windows.Forms.Label();
            Label longitudeLabel = new System.Windows.Forms.Label();
            this.latitudeUpDown = new System.Windows.Forms.NumericUpDown();
            this.longitudeUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.latitudeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.longitudeUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // latitudeLabel
            // 
            latitudeLabel.Location = new System.Drawing.Point(6, 0);
            latitudeLabel.Name = "labelLatitude";
            latitudeLabel.Size = new System.Drawing.Size(51, 16);
            latitudeLabel.TabIndex = 52;
            latitudeLabel.Text = "Latitude";
            latitudeLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // longitudeLabel
            // 
            longitudeLabel.Location = new System.Drawing.Point(6, 27);
            longitudeLabel.Name = "labelLongitude";
            longitudeLabel.Size = new System.Drawing.Size(54, 16);
            longitudeLabel.TabIndex = 51;
            longitudeLabel.Text = "Longitude";
            longitudeLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // latitudeUpDown
            // 
            this.latitudeUpDown.DecimalPlaces = 6;
            this.latitudeUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            393216});
            this.latitudeUpDown.Location = new System.Drawing.Point(63, 0);
            this.latitudeUpDown.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.latitudeUpDown.Name = "latitudeUpDown";
            this.latitudeUpDown.Size = new System.Drawing.Size(92, 20);
            this.latitudeUpDown.TabIndex = 0;
            this.latitudeUpDown.ValueChanged += new System.EventHandler(this.latitudeUpDown_ValueChanged);
            // 
            // longitudeUpDown
            // 
            this.longitudeUpDown.DecimalPlaces = 6;
            this.longitudeUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            393216});
            this.longitudeUpDown.Location = new System.Drawing.Point(63, 27);
            this.longitudeUpDown.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.longitudeUpDown.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
            this.longitudeUpDown.Name = "longitudeUpDown";
            this.longitudeUpDown.Size = new System.Drawing.Size(92, 20);
            this.longitudeUpDown.TabIndex = 1;
            this.longitudeUpDown.ValueChanged += new System.EventHandler(this.longitudeUpDown_ValueChanged);
            // 
            // LatLongDecimalControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.longitudeUpDown);
            this.Controls.Add(this.latitudeUpDown);
            this.Controls.Add(latitudeLabel);
            this.Controls.Add(longitudeLabel);
            this.Name = "LatLongDecimalControl";
            this.Size = new System.Drawing.Size(163, 51);
            ((System.ComponentModel.ISupportInitialize)(this.latitudeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.longitudeUpDown)).EndInit();
            this.ResumeLayout(false);

	}
	#endregion // Component Designer generated code
}
}

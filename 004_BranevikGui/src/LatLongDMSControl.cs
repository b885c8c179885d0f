/*
 * Lets the user enter a latitude and a longitude as separate degree, minute and second up-downs
 * plus a direction box for each, and holds both as LatLongComponent values. When one up-down
 * changes, its handler builds a new component from the current value with that one part replaced
 * and assigns it through the property. The property setter writes every part back into the
 * controls with EventsDisabled set, so their handlers return early instead of looping. It then
 * stores the value and raises LatitudeChanged or LongitudeChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Branevik.Net;

namespace Branevik.Gui{
/// <summary>
/// LatLongDMSControl  allows the user to enter latitude and longitude values with degrees minutes and seconds.
/// The value is returned as a LatLongComponent.
/// </summary>
public class LatLongDMSControl : UserControl{
	#region Private Constants
	/// <summary>
	/// The combo handlers compare against NORTH and EAST only, so any other text counts as south or
	/// west.
	/// </summary>
	private const string NORTH = "N";
	private const string SOUTH = "S";
	private const string EAST = "E";
	private const string WEST = "W";
	#endregion // Private Constants

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public event LatLongChangedEventHandler LatitudeChanged;
	public event LatLongChangedEventHandler LongitudeChanged;

	private NumericUpDown latDegreesUpDown;
	private NumericUpDown latMinutesUpDown;
	private NumericUpDown latSecondsUpDown;
	private NumericUpDown lonSecondsUpDown;
	private NumericUpDown lonMinutesUpDown;
	private NumericUpDown lonDegreesUpDown;
	private ComboBox latDirComboBox;
	private ComboBox lonDirComboBox;

	/// <summary>
	/// While true, every change handler returns early and neither event is raised; the property
	/// setters also set it briefly while they refill the controls.
	/// </summary>
	public bool EventsDisabled = false;

	//initialized in constructor
	private LatLongComponent longitudeValue;
	/// <summary>
	/// Both values are assigned before InitializeComponent, so a handler that reads the other parts
	/// of the current value always has one to read.
	/// </summary>
	private LatLongComponent latitudeValue;

	#region public properties
	/// <summary>
	/// Sets or gets the Longitude value of this control.
	/// </summary>
	public LatLongComponent Longitude{
		get{return longitudeValue;}
		set{
			//pushes the new value into the up-down controls, with their handlers silenced so
			//they don't assign it again field by field
			bool eventsDisabled = EventsDisabled;
			EventsDisabled = true;
			try{
				lonMinutesUpDown.Value = value.Minutes;
				lonSecondsUpDown.Value = (decimal)value.Seconds;
				lonDegreesUpDown.Value = value.Degrees;
				if(value.IsNorthOrEast)
					lonDirComboBox.Text = EAST;
				else
					lonDirComboBox.Text = WEST;
			}
			finally{
				// Restoring the saved flag instead of false keeps a caller's own EventsDisabled
				// setting in force after the setter returns.
				EventsDisabled = eventsDisabled;
			}

			// The value is stored and announced only after the controls are filled, so listeners
			// see controls and value in agreement; the event is still dropped if the caller has
			// disabled events.
			longitudeValue = value;
			LatLongChangedEventArgs e = new LatLongChangedEventArgs( value );
			OnLongitudeChanged( e );
		}
	}

	/// <summary>
	/// Sets or gets the Latitude value of this control.
	/// </summary>
	public LatLongComponent Latitude{
		get{return latitudeValue;}
		set{
			// Same steps as the Longitude setter, with N or S as the direction text.
			bool eventsDisabled = EventsDisabled;
			EventsDisabled = true;
			try{
				latMinutesUpDown.Value = value.Minutes;
				latSecondsUpDown.Value = (decimal)value.Seconds;
				latDegreesUpDown.Value = value.Degrees;
				if(value.IsNorthOrEast)
					latDirComboBox.Text = NORTH;
				else
					latDirComboBox.Text = SOUTH;
			}
			finally{
				EventsDisabled = eventsDisabled;
			}

			latitudeValue = value;
			LatLongChangedEventArgs e = new LatLongChangedEventArgs( value );
			OnLatitudeChanged( e );
		}
	}
	#endregion // public properties

	#region public Delegate Event Handlers
	protected virtual void OnLatitudeChanged( LatLongChangedEventArgs e ){
		if (!EventsDisabled && LatitudeChanged != null )
			LatitudeChanged( this, e );
	}

	protected virtual void OnLongitudeChanged( LatLongChangedEventArgs e ){
		if (!EventsDisabled && LongitudeChanged != null )
			LongitudeChanged( this, e );
	}
	#endregion // public Delegate Event Handlers

	#region Nested Event Handlers
	private void latDegreesUpDown_ValueChanged(object sender, System.EventArgs e){
		if (EventsDisabled)
			return;
		// Degrees are cut to a whole number and joined with the current minutes, seconds and
		// direction; true as the last argument marks a latitude. For example, 45 with a current
		// 12' 30.5" N gives 45˚ 12' 30.5" N.
		int newLatDegrees = (int) Math.Truncate(latDegreesUpDown.Value);

		Latitude = new LatLongComponent(newLatDegrees, Latitude.Minutes, Latitude.Seconds, Latitude.IsNorthOrEast, true);
	}

	private void latMinutesUpDown_ValueChanged(object sender, System.EventArgs e){
		if (EventsDisabled)
			return;
		int newLatMinutes = (int) Math.Truncate(latMinutesUpDown.Value);
		Latitude = new LatLongComponent(Latitude.Degrees, newLatMinutes, Latitude.Seconds, Latitude.IsNorthOrEast, true);
	}


	private void latSecondsUpDown_ValueChanged(object sender, System.EventArgs e){
		if (EventsDisabled)
			return;
		// Seconds keep their fraction through the cast to double, unlike degrees and minutes.
		double lat = (double)latSecondsUpDown.Value;
		Latitude = new LatLongComponent(Latitude.Degrees, Latitude.Minutes, lat,Latitude.IsNorthOrEast, true);
	}


	private void latDirComboBox_TextChanged(object sender, System.EventArgs e){
		if (EventsDisabled)
			return;
		// Any text other than N, including an empty selection, gives a southern latitude.
		bool isNorth = latDirComboBox.Text.Equals( NORTH );
		Latitude = new LatLongComponent(Latitude.Degrees, Latitude.Minutes, Latitude.Seconds, isNorth, true);
	}

	private void lonDegreesUpDown_ValueChanged(object sender, System.EventArgs e){
		if (EventsDisabled)
			return;
		int newLonDegrees = (int) Math.Truncate(lonDegreesUpDown.Value);
		// false as the last argument marks a longitude; otherwise this matches the latitude
		// handlers.
		Longitude = new LatLongComponent(newLonDegrees, Longitude.Minutes, Longitude.Seconds, Longitude.IsNorthOrEast, false);
	}

	private void lonMinutesUpDown_ValueChanged(object sender, System.EventArgs e){
		if (EventsDisabled)
			return;
		int newLonMinutes = (int) Math.Truncate(lonMinutesUpDown.Value);
		Longitude = new LatLongComponent(Longitude.Degrees, newLonMinutes, Longitude.Seconds, Longitude.IsNorthOrEast, false);
	}


	private void lonSecondsUpDown_ValueChanged(object sender, System.EventArgs e){
		if (EventsDisabled)
			return;
		double lon = (double)lonSecondsUpDown.Value;
		Longitude = new LatLongComponent(Longitude.Degrees, Longitude.Minutes, lon,Longitude.IsNorthOrEast, false);
	}


	private void lonDirComboBox_TextChanged(object sender, System.EventArgs e){
		if (EventsDisabled)
			return;
		bool isEast = lonDirComboBox.Text.Equals( EAST );
		Longitude = new LatLongComponent(Longitude.Degrees, Longitude.Minutes, Longitude.Seconds, isEast, false);
	}

	#endregion // Nested Event Handlers

	public LatLongDMSControl()
	{
		//
		// Required for Windows.Forms Class Composition Designer support
		//
		longitudeValue = new LatLongComponent( 0, 0, 0.0, true, false);
		latitudeValue = new LatLongComponent( 0, 0, 0.0, true, true );
		InitializeComponent();

		// Latitude degree limits come from the shared config. Longitude degrees stay 0 to 180,
		// with the hemisphere held in the direction flag rather than the sign.
		latDegreesUpDown.Maximum = LatLongControlConfig.MaxLatitude;
		latDegreesUpDown.Minimum = LatLongControlConfig.MinLatitude;
		lonDegreesUpDown.Maximum = 180;
		lonDegreesUpDown.Minimum = 0;

		// The direction boxes get a starting text and are then disabled. The designer code also
		// hides them, so the N and W in the seconds labels are what the user sees.
		latDirComboBox.Text = NORTH;
		lonDirComboBox.Text = WEST;
		latDirComboBox.Enabled = false;
		lonDirComboBox.Enabled = false;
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
		// Only the designer container is released here; the child controls are disposed by the
		// base UserControl.
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
            this.latDegreesUpDown = new NumericUpDown();
            this.latMinutesUpDown = new NumericUpDown();
            this.latSecondsUpDown = new NumericUpDown();
            this.lonSecondsUpDown = new NumericUpDown();
            this.lonMinutesUpDown = new NumericUpDown();
            this.lonDegreesUpDown = new NumericUpDown();
            this.latDirComboBox = new ComboBox();
            this.lonDirComboBox = new ComboBox();
            Label latitudeLabel = new Label();
            Label longitudeLabel = new Label();
            Label latDegreesLabel = new Label();
            Label latMinutesLabel = new Label();
            Label latSecondsLabel = new Label();
            Label lonSecondsLabel = new Label();
            Label lonMinutesLabel = new Label();
            Label lonDegreesLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.latDegreesUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.latMinutesUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.latSecondsUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lonSecondsUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lonMinutesUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lonDegreesUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // latitudeLabel
            // 
            latitudeLabel.Location = new Point(6, 7);
            latitudeLabel.Name = "labelLatitude";
            latitudeLabel.Size = new Size(51, 16);
            latitudeLabel.TabIndex = 54;
            latitudeLabel.Text = "Latitude";
            latitudeLabel.TextAlign = ContentAlignment.BottomLeft;
            // 
            // longitudeLabel
            // 
            longitudeLabel.Location = new Point(6, 35);
            longitudeLabel.Name = "labelLongitude";
            longitudeLabel.Size = new Size(54, 16);
            longitudeLabel.TabIndex = 53;
            longitudeLabel.Text = "Longitude";
            longitudeLabel.TextAlign = ContentAlignment.BottomLeft;
            // 
            // latDegreesLabel
            // 
            latDegreesLabel.AutoSize = true;
            latDegreesLabel.Location = new Point(107, 6);
            latDegreesLabel.Name = "latDegreesLabel";
            latDegreesLabel.Size = new Size(11, 13);
            latDegreesLabel.TabIndex = 58;
            latDegreesLabel.Text = "˚";
            // 
            // latMinutesLabel
            // 
            latMinutesLabel.AutoSize = true;
            latMinutesLabel.Location = new Point(165, 6);
            latMinutesLabel.Name = "latMinutesLabel";
            latMinutesLabel.Size = new Size(9, 13);
            latMinutesLabel.TabIndex = 59;
            latMinutesLabel.Text = "'";
            // 
            // latSecondsLabel
            // 
            latSecondsLabel.AutoSize = true;
            latSecondsLabel.Location = new Point(229, 6);
            latSecondsLabel.Name = "latSecondsLabel";
            latSecondsLabel.Size = new Size(26, 13);
            latSecondsLabel.TabIndex = 60;
            latSecondsLabel.Text = "\"  N";
            // 
            // lonSecondsLabel
            // 
            lonSecondsLabel.AutoSize = true;
            lonSecondsLabel.Location = new Point(229, 34);
            lonSecondsLabel.Name = "lonSecondsLabel";
            lonSecondsLabel.Size = new Size(29, 13);
            lonSecondsLabel.TabIndex = 66;
            lonSecondsLabel.Text = "\"  W";
            // 
            // lonMinutesLabel
            // 
            lonMinutesLabel.AutoSize = true;
            lonMinutesLabel.Location = new Point(165, 34);
            lonMinutesLabel.Name = "lonMinutesLabel";
            lonMinutesLabel.Size = new Size(9, 13);
            lonMinutesLabel.TabIndex = 65;
            lonMinutesLabel.Text = "'";
            // 
            // lonDegreesLabel
            // 
            lonDegreesLabel.AutoSize = true;
            lonDegreesLabel.Location = new Point(107, 34);
            lonDegreesLabel.Name = "lonDegreesLabel";
            lonDegreesLabel.Size = new Size(11, 13);
            lonDegreesLabel.TabIndex = 64;
            lonDegreesLabel.Text = "˚";
            // 
            // latDegreesUpDown
            // 
            this.latDegreesUpDown.Location = new Point(64, 6);
            this.latDegreesUpDown.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.latDegreesUpDown.Name = "latDegreesUpDown";
            this.latDegreesUpDown.Size = new Size(43, 20);
            this.latDegreesUpDown.TabIndex = 0;
            this.latDegreesUpDown.ValueChanged += new EventHandler(this.latDegreesUpDown_ValueChanged);
            // 
            // latMinutesUpDown
            // 
            this.latMinutesUpDown.Location = new Point(120, 6);
            this.latMinutesUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.latMinutesUpDown.Name = "latMinutesUpDown";
            this.latMinutesUpDown.Size = new Size(43, 20);
            this.latMinutesUpDown.TabIndex = 1;
            this.latMinutesUpDown.ValueChanged += new EventHandler(this.latMinutesUpDown_ValueChanged);
            // 
            // latSecondsUpDown
            // 
            this.latSecondsUpDown.DecimalPlaces = 2;
            this.latSecondsUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.latSecondsUpDown.Location = new Point(177, 6);
            this.latSecondsUpDown.Maximum = new decimal(new int[] {
            5999,
            0,
            0,
            131072});
            this.latSecondsUpDown.Name = "latSecondsUpDown";
            this.latSecondsUpDown.Size = new Size(51, 20);
            this.latSecondsUpDown.TabIndex = 2;
            this.latSecondsUpDown.ValueChanged += new EventHandler(this.latSecondsUpDown_ValueChanged);
            // 
            // lonSecondsUpDown
            // 
            this.lonSecondsUpDown.DecimalPlaces = 2;
            this.lonSecondsUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.lonSecondsUpDown.Location = new Point(177, 34);
            this.lonSecondsUpDown.Maximum = new decimal(new int[] {
            5999,
            0,
            0,
            131072});
            this.lonSecondsUpDown.Name = "lonSecondsUpDown";
            this.lonSecondsUpDown.Size = new Size(51, 20);
            this.lonSecondsUpDown.TabIndex = 6;
            this.lonSecondsUpDown.ValueChanged += new EventHandler(this.lonSecondsUpDown_ValueChanged);
            // 
            // lonMinutesUpDown
            // 
            this.lonMinutesUpDown.Location = new Point(120, 34);
            this.lonMinutesUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.lonMinutesUpDown.Name = "lonMinutesUpDown";
            this.lonMinutesUpDown.Size = new Size(43, 20);
            this.lonMinutesUpDown.TabIndex = 5;
            this.lonMinutesUpDown.ValueChanged += new EventHandler(this.lonMinutesUpDown_ValueChanged);
            // 
            // lonDegreesUpDown
            // 
            this.lonDegreesUpDown.Location = new Point(64, 34);
            this.lonDegreesUpDown.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.lonDegreesUpDown.Name = "lonDegreesUpDown";
            this.lonDegreesUpDown.Size = new Size(43, 20);
            this.lonDegreesUpDown.TabIndex = 4;
            this.lonDegreesUpDown.ValueChanged += new EventHandler(this.lonDegreesUpDown_ValueChanged);
            // 
            // latDirComboBox
            // 
            this.latDirComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.latDirComboBox.FormattingEnabled = true;
            this.latDirComboBox.Items.AddRange(new object[] {
            "N",
            "S"});
            this.latDirComboBox.Location = new Point(211, 6);
            this.latDirComboBox.Margin = new Padding(0);
            this.latDirComboBox.MaxDropDownItems = 2;
            this.latDirComboBox.MaxLength = 1;
            this.latDirComboBox.Name = "latDirComboBox";
            this.latDirComboBox.Size = new Size(47, 21);
            this.latDirComboBox.TabIndex = 3;
            this.latDirComboBox.Visible = false;
            this.latDirComboBox.TextChanged += new EventHandler(this.latDirComboBox_TextChanged);
            // 
            // lonDirComboBox
            // 
            this.lonDirComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lonDirComboBox.FormattingEnabled = true;
            this.lonDirComboBox.Items.AddRange(new object[] {
            "E",
            "W"});
            this.lonDirComboBox.Location = new Point(211, 34);
            this.lonDirComboBox.Margin = new Padding(0);
            this.lonDirComboBox.MaxDropDownItems = 2;
            this.lonDirComboBox.MaxLength = 1;
            this.lonDirComboBox.Name = "lonDirComboBox";
            this.lonDirComboBox.Size = new Size(47, 21);
            this.lonDirComboBox.TabIndex = 7;
            this.lonDirComboBox.Visible = false;
            this.lonDirComboBox.TextChanged += new EventHandler(this.lonDirComboBox_TextChanged);
            // 
            // LatLongDMSControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.lonDirComboBox);
            this.Controls.Add(this.latDirComboBox);
            this.Controls.Add(lonSecondsLabel);
            this.Controls.Add(lonMinutesLabel);
            this.Controls.Add(lonDegreesLabel);
            this.Controls.Add(this.lonSecondsUpDown);
            this.Controls.Add(this.lonMinutesUpDown);
            this.Controls.Add(this.lonDegreesUpDown);
            this.Controls.Add(latSecondsLabel);
            this.Controls.Add(latMinutesLabel);
            this.Controls.Add(latDegreesLabel);
            this.Controls.Add(this.latSecondsUpDown);
            this.Controls.Add(this.latMinutesUpDown);
            this.Controls.Add(this.latDegreesUpDown);
            this.Controls.Add(latitudeLabel);
            this.Controls.Add(longitudeLabel);
            this.Name = "LatLongDMSControl";
            this.Size = new Size(275, 61);
            ((System.ComponentModel.ISupportInitialize)(this.latDegreesUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.latMinutesUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.latSecondsUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lonSecondsUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lonMinutesUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lonDegreesUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

	}
	#endregion // Component Designer generated code
}
}

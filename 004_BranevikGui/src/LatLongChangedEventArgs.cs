namespace Branevik.Gui {
    /// <summary>
    /// Delegate for a location changed event.
    /// </summary>
    public delegate void LatLongChangedEventHandler(object sender, LatLongChangedEventArgs e);
}

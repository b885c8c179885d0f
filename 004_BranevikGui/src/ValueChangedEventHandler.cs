namespace Branevik.Gui {

    #region DELEGATES

    /// <summary>
    /// Delegate for a value changed event.
    /// </summary>
    public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);
    #endregion
}

namespace Branevik.Gui {

    #region DELEGATES
    /// <summary> Delegate for a show dialog method that does not pass any
    /// arguments to the function other than the parent so that a maximizeScreen
    /// screen can be centered, for example, over the parent.</summary>
    public delegate System.Windows.Forms.DialogResult 
        ShowDialogMethod(System.Windows.Forms.IWin32Window owner);
    #endregion
}

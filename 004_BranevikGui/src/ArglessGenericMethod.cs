namespace Branevik.Gui {
    /// <summary>
    /// Generic delegate for a method with no arguments.
    /// </summary>
    /// <typeparam name="T"> Return type. </typeparam>
    /// <returns>    The result of the generic function. </returns>
    public delegate T ArglessGenericMethod<T>();
}

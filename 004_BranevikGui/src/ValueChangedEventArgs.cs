/*
 * Carries the new double value to handlers of a value-change event.
 */
namespace Branevik.Gui
{
    public class ValueChangedEventArgs
    {
        public readonly double NewValue;

        public ValueChangedEventArgs(double newValue)
        {
            NewValue = newValue;
        }
    }
}

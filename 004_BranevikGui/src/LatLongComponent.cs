/*
 * Holds one latitude or longitude reading as degrees, minutes and seconds plus a hemisphere flag,
 * and an event-args type that wraps such a reading. The constructor clamps each part into range,
 * so a built instance always has in-range fields. Equals compares all five fields, and the hash is
 * taken from ToString, which joins the same five fields.
 */
namespace Branevik.Gui
{
    public class LatLongChangedEventArgs
    {
        public readonly LatLongComponent Val;

        public LatLongChangedEventArgs( LatLongComponent val)
        {
            Val = val;
        }
    }

    public class LatLongComponent
    {
        public const int MaxMinutes = 59;
        public const double MaxSeconds = 59.99;

        public readonly int Degrees;
        public readonly int Minutes;
        public readonly double Seconds;
        public readonly bool IsNorthOrEast;
        public readonly bool IsLatitude;

        public override bool Equals(object obj)
        {
            if (obj is LatLongComponent)
            {
                LatLongComponent other = (LatLongComponent) obj;

                // Seconds is compared as an exact double, so 30.0 and 29.9999 are not equal.
                return (IsLatitude == other.IsLatitude &&
                        Degrees == other.Degrees &&
                        Minutes == other.Minutes &&
                        Seconds == other.Seconds &&
                        IsNorthOrEast == other.IsNorthOrEast);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Equal components give the same string and so the same hash, which keeps hashing
            // consistent with Equals.
            string s = ToString();
            return s.GetHashCode();
        }

        public override string ToString()
        {
            object[] args =
            {
                Degrees,
                Minutes,
                Seconds,
                IsNorthOrEast,
                IsLatitude
            };
            return string.Format("{0}:{1}:{2}:{3}:{4}", args);
        }


        public LatLongComponent(int degrees, int minutes, double seconds, bool isNorthOrEast, bool isLatitude)
        {
            int maxDegrees;

            if (isLatitude)
            {
                maxDegrees = LatLongControlConfig.MaxLatitude;
            }
            else
            {
                maxDegrees = 180;
            }

            // Degrees is clamped into 0..maxDegrees. For example, a longitude of 200 becomes 180
            // and -5 becomes 0.
            if (degrees > maxDegrees)
            {
                Degrees = maxDegrees;
            }
            else if (degrees < 0)
            {
                Degrees = 0;
            }
            else
            {
                Degrees = degrees;
            }

            // At the maximum degree, minutes and seconds are forced to zero so the reading cannot
            // pass the limit. For example, longitude 180°30' becomes 180:0:0.
            if (Degrees == maxDegrees)
            {
                Minutes = 0;
                Seconds = 0;
            }
            else
            {
                if (minutes > MaxMinutes)
                {
                    Minutes = MaxMinutes;
                }
                else if (minutes < 0)
                {
                    Minutes = 0;
                }
                else
                {
                    Minutes = minutes;
                }

                // Seconds is capped at 59.99 rather than 60. For example, 75.2 becomes 59.99 and
                // -1 becomes 0.
                if (seconds > MaxSeconds)
                {
                    Seconds = MaxSeconds;
                }
                else if (seconds < 0)
                {
                    Seconds = 0;
                }
                else
                {
                    Seconds = seconds;
                }
            }

            IsNorthOrEast = isNorthOrEast;
            IsLatitude = isLatitude;
        }
    }
}

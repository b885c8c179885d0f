using System;
using System.Drawing;

namespace Branevik.Util
{
    public static class MathUtility
    {
        /// <summary>
        /// The angle in degrees (0 to 180) at vertex between the rays to a and to b; 0 when either
        /// point is the vertex.
        /// </summary>
        public static double GetAngle(Point vertex, Point a, Point b)
        {
            double ax = a.X - vertex.X, ay = a.Y - vertex.Y, bx = b.X - vertex.X, by = b.Y - vertex.Y;
            double lengths = Math.Sqrt(ax * ax + ay * ay) * Math.Sqrt(bx * bx + by * by);
            if (lengths == 0)
                return 0;
            double cosine = Math.Max(-1.0, Math.Min(1.0, (ax * bx + ay * by) / lengths));
            return Math.Acos(cosine) * 180.0 / Math.PI;
        }
    }
}

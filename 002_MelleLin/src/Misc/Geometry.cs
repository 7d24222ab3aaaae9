/*
 * Hit-tests integer points against line segments, polylines, rectangle outlines and circle
 * outlines. Each segment test comes in two forms. The first demands exact collinearity. The second
 * allows a perpendicular distance of up to a tolerance, computed by the three-point Distance
 * overload. The rectangle and circle tests are built on these, and the overloads without a gap
 * argument use the shared SafeGap tolerance, which starts at 2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MelleLin.Misc
{
    public static class Geometry
    {
        private static int _safeGap = 2;
        public static int SafeGap
        {
            get { return _safeGap; }
            set { _safeGap = value; }
        }
        /// <summary>
        /// Exact test on the segment. The point's position along each axis is taken as a fraction
        /// of the segment's extent, and it must lie in [0,1]. For a vertical segment (0,0)-(0,10),
        /// the point (0,4) gives 0.4 and is inside, while (0,12) gives 1.2 and is outside. Swapping
        /// the endpoints does not change the outcome.
        /// </summary>
        public static bool IsPointOnLine(Point linePoint1, Point linePoint2, Point pointToCheck)
        {
            double proportion;
            if (linePoint1.X == linePoint2.X) // Parallel to Y-axis
            {
                if (pointToCheck.X == linePoint1.X)
                {
                    proportion = (double)(pointToCheck.Y - linePoint1.Y) / (linePoint2.Y - linePoint1.Y);
                    if (proportion >= 0 && proportion <= 1)
                        return true;
                }
            }
            else if (linePoint1.Y == linePoint2.Y)// Parallel to X-axis
            {
                if (pointToCheck.Y == linePoint1.Y)
                {
                    proportion = (double)(pointToCheck.X - linePoint1.X) / (linePoint2.X - linePoint1.X);
                    if (proportion >= 0 && proportion <= 1)
                        return true;
                }
            }
            else
            {
                double proportionY = (double)(pointToCheck.Y - linePoint1.Y) / (linePoint2.Y - linePoint1.Y);
                double proportionX = (double)(pointToCheck.X - linePoint1.X) / (linePoint2.X - linePoint1.X);
                // For a sloped segment, both fractions must be exactly equal as doubles. For
                // (0,0)-(4,2), the point (2,1) gives 0.5 and 0.5, which is a hit. The point (1,1)
                // gives 0.5 and 0.25, which is a miss.
                if (proportionY == proportionX)
                {
                    if (proportionY >= 0 && proportionY <= 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// First rejects points whose distance to the infinite line through both endpoints exceeds
        /// distanceRange. It then requires the point to fall within the segment's extent. For
        /// (0,0)-(10,0) with range 2, the point (5,1) has distance 1 and fraction 0.5, so it is a
        /// hit. The point (12,1) has fraction 1.2, so it misses.
        /// </summary>
        public static bool IsPointOnLine(Point linePoint1, Point linePoint2, Point pointToCheck, int distanceRange)
        {
            if (Distance(linePoint1, linePoint2, pointToCheck) > distanceRange)
                return false;
            double proportion;
            if (linePoint1.X == linePoint2.X) // Parallel to Y-axis
            {
                proportion = (double)(pointToCheck.Y - linePoint1.Y) / (linePoint2.Y - linePoint1.Y);
                if (proportion < 0 || proportion > 1)
                {
                    return false;
                }
            }
            else if (linePoint1.Y == linePoint2.Y) // Parallel to X-axis
            {
                proportion = (double)(pointToCheck.X - linePoint1.X) / (linePoint2.X - linePoint1.X);
                if (proportion < 0 || proportion > 1)
                {
                    return false;
                }
            }
            else
            {
                // Both fractions must lie in [0,1], which confines hits to the segment's bounding
                // box. A point just past an endpoint is therefore rejected even when it is within
                // distanceRange.
                double proportionY = (double)(pointToCheck.Y - linePoint1.Y) / (linePoint2.Y - linePoint1.Y);
                double proportionX = (double)(pointToCheck.X - linePoint1.X) / (linePoint2.X - linePoint1.X);
                if (proportionY < 0 || proportionY > 1 || proportionX < 0 || proportionX > 1)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Consecutive list entries form the segments, so n points give n−1 segments. A list with
        /// fewer than two points returns false.
        /// </summary>
        public static bool IsPointOnLines(List<Point> lines, Point pointToCheck)
        {
            for (int i = 0; i < lines.Count - 1; i++)
            {
                if (Geometry.IsPointOnLine(lines[i], lines[i + 1], pointToCheck)) return true;
            }
            return false;
        }
        public static bool IsPointOnLines(List<Point> lines, Point pointToCheck, int distanceRange) 
        {
            for (int i = 0; i < lines.Count - 1; i++)
            {
                if (Geometry.IsPointOnLine(lines[i], lines[i + 1], pointToCheck, distanceRange)) return true;
            }
            return false;
        }
        public static double Distance(Point point1, Point point2)
        {
            double xD = point2.X - point1.X;
            double yD = point2.Y - point1.Y;
            return Math.Sqrt(xD * xD + yD * yD);
        }
        /// <summary>
        /// Builds the line ax+by+c=0 through both points and returns |ax+by+c|/√(a²+b²). For
        /// (0,0)-(10,0), a=0, b=−10 and c=0, so the point (5,3) gives |−30|/10 = 3.
        /// </summary>
        public static double Distance(Point point1, Point point2, Point pointToCheck)
        {
            int a = point2.Y - point1.Y;
            int b = point1.X - point2.X;
            int c = point1.Y * (point2.X - point1.X) - point1.X * (point2.Y - point1.Y);
            if (a == 0 && b == 0) // Both points the same: no line, the distance to the point
                return Distance(point1, pointToCheck);
            return Math.Abs(a * pointToCheck.X + b * pointToCheck.Y + c) / CalcVectorLength(new Point(a, b));
        }
        public static double CalcVectorLength(Point vector)
        {
            // The squares are summed in int arithmetic before the square root is taken.
            return Math.Sqrt(vector.X * vector.X + vector.Y * vector.Y);
        }
        /// <summary>
        /// Tests only the four edges, each with SafeGap tolerance. A point deep inside the
        /// rectangle is not on it.
        /// </summary>
        public static bool IsPointOnRect(Rectangle rect, Point pointToCheck)
        {
            return IsPointOnLine(new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top), pointToCheck, SafeGap)
                || IsPointOnLine(new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom), pointToCheck, SafeGap)
                || IsPointOnLine(new Point(rect.Right, rect.Bottom), new Point(rect.Left, rect.Bottom), pointToCheck, SafeGap)
                || IsPointOnLine(new Point(rect.Left, rect.Bottom), new Point(rect.Left, rect.Top), pointToCheck, SafeGap);
        }
        public static bool IsPointOnRect(Rectangle rect, Point pointToCheck, int gapPermitted)
        {
            return IsPointOnLine(new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top), pointToCheck, gapPermitted)
                || IsPointOnLine(new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom), pointToCheck, gapPermitted)
                || IsPointOnLine(new Point(rect.Right, rect.Bottom), new Point(rect.Left, rect.Bottom), pointToCheck, gapPermitted)
                || IsPointOnLine(new Point(rect.Left, rect.Bottom), new Point(rect.Left, rect.Top), pointToCheck, gapPermitted);
        }
        /// <summary>
        /// The radius comes from Width alone, and the centre uses integer midpoints. For bounds
        /// (0,0,10,10), r=5 and o=(5,5): the point (10,5) is at distance 5 and is a hit, while the
        /// centre itself is off by 5 and is a miss.
        /// </summary>
        public static bool IsPointOnCircle(Rectangle bounds, Point pointToCheck)
        {
            int r = bounds.Width / 2;//radius
            Point o = new Point((bounds.Left + bounds.Right) / 2, (bounds.Top + bounds.Bottom) / 2);
            double dis = Distance(pointToCheck, o);
            return Math.Abs(dis - r) <= SafeGap;
        }
        public static bool IsPointOnCircle(Rectangle bounds, Point pointToCheck, int gapPermitted)
        {
            int r = bounds.Width / 2;//radius
            Point o = new Point((bounds.Left + bounds.Right) / 2, (bounds.Top + bounds.Bottom) / 2);
            double dis = Distance(pointToCheck, o);
            return Math.Abs(dis - r) <= gapPermitted;
        }
    }
}

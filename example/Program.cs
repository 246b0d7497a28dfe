/*
 * A short walk through the library: builds three shapes from values, prints their bounding
 * rectangles and the distances between circle and line, copies a rectangle through its binary
 * record, lays out a line caliper and shows the error code of a refused value.
 */
using System;
using VisionDesigner;

namespace VisionDesigner.Example
{
    internal static class Program
    {
        private static void Main()
        {
            CMvdRectangleF rect = new CMvdRectangleF(50, 40, 40, 20);
            rect.Angle = 30;
            CMvdCircleF circle = new CMvdCircleF(new MVD_POINT_F(0, 0), 5);
            CMvdLineSegmentF line = new CMvdLineSegmentF(new MVD_POINT_F(0, 3), new MVD_POINT_F(10, 3));

            Print("rectangle", rect.GetBoundingRect());
            Print("circle", circle.GetBoundingRect());
            Print("line segment", line.GetBoundingRect());

            Console.WriteLine("circle to line: {0}", circle.Measure(line));
            Console.WriteLine("line to circle: {0}", line.Measure(circle));

            CMvdRectangleF copy = new CMvdRectangleF(0, 0, 0, 0);
            copy.SetData(rect.GetData());
            bool bSame = copy.CenterX == rect.CenterX && copy.CenterY == rect.CenterY && copy.Width == rect.Width
                && copy.Height == rect.Height && copy.Angle == rect.Angle;
            Console.WriteLine("rectangle copied through GetData/SetData: center ({0}, {1}), {2} x {3}, angle {4}, same: {5}",
                copy.CenterX, copy.CenterY, copy.Width, copy.Height, copy.Angle, bSame);

            CMvdLineCaliperF caliper = new CMvdLineCaliperF(new MVD_POINT_F(0, 0), new MVD_POINT_F(10, 0), 2, 4, 4);
            foreach (MVD_POINT_F stCenter in caliper.CaliperCenterList)
            {
                Console.WriteLine("caliper center ({0}, {1})", stCenter.fX, stCenter.fY);
            }

            try
            {
                circle.Radius = -1;
            }
            catch (MvdException ex)
            {
                Console.WriteLine("radius -1 refused: {0} in {1}", ex.ErrorCode, ex.ModuleType);
            }
        }

        private static void Print(string strName, MVD_RECT_F rect)
        {
            Console.WriteLine("{0} bounding rect: x {1}, y {2}, width {3}, height {4}",
                strName, rect.fX, rect.fY, rect.fWidth, rect.fHeight);
        }
    }
}

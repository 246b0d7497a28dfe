/*
 * Static helpers for plane geometry on float points: the direction angle between two points,
 * point-to-point, point-to-line and line-to-line distances, and rotation of a point about a
 * center. The shape classes call these for their Angle, Measure and bounding-width members. All
 * angles are in degrees.
 */
using System;
using VisionDesigner;

namespace MVD.Internal.Comm
{
    [Serializable]
    internal class CMvdMathTool
    {
        /// <summary>
        /// Tolerance below which a float counts as zero: a line's x or y extent in CalcDistP2L, and
        /// a rotation angle or a remainder in the shapes' bounding rectangles.
        /// </summary>
        public const float MVD_FLOAT_EPS = 0.0001f;
        /// <summary>
        /// Same value as Math.PI at double precision.
        /// </summary>
        public const double MVD_PI = 3.1415926535897931;
        /// <summary>
        /// 计算两点的角度-水平方向为0度，范围0～360
        /// </summary>
        /// <param name="stStartPt">起点</param>
        /// <param name="stEndPt">end点</param>
        /// <returns></returns>
        public static float CalAngleP2P(MVD_POINT_F stStartPt, MVD_POINT_F stEndPt)
        {
            double dX = stEndPt.fX - stStartPt.fX;
            double dY = stEndPt.fY - stStartPt.fY;
            // The differences come from float subtraction, and any nonzero float is at least
            // float.Epsilon in size, so these tests mean exactly zero.
            if (Math.Abs(dX) < float.Epsilon && Math.Abs(dY) < float.Epsilon)
                return 0;

            if (Math.Abs(dX) < float.Epsilon)
            {
                if (dY > 0)
                    return 90;
                if (dY < 0)
                    return 270;
            }

            if (Math.Abs(dY) < float.Epsilon)
            {
                if (dX > 0)
                    return 0;
                if (dX < 0)
                    return 180;
            }
            // Atan2 gives -180 to 180 degrees here, and negative results are raised by 360, so the
            // result is 0 up to below 360. Example: dX 1 and dY -1 give -45, returned as 315; dX
            // -1 and dY 1 give 135.
            if (dX > 0)
            {
                double dRadian = Math.Atan2(dY, dX);
                float fDegree = (float)(dRadian / MVD_PI * 180.0);
                if (dY > 0)
                    return fDegree;
                if (dY < 0)
                    return fDegree + 360f;
            }
            else if (dX < 0)
            {
                double dRadian = Math.Atan2(dY, dX);
                float fDegree = (float)(dRadian / MVD_PI * 180.0);
                if (dY > 0)
                    return fDegree;
                if (dY < 0)
                    return fDegree + 360f;
            }
            return 0;
        }

        /// <summary>
        /// 计算两点间距离
        /// </summary>
        /// <param name="stStartPt">起点</param>
        /// <param name="stEndPt">终点</param>
        /// <returns></returns>
        public static float CalcDistP2P(MVD_POINT_F stStartPt, MVD_POINT_F stEndPt)
        {
            double dX = stEndPt.fX - stStartPt.fX;
            double dY = stEndPt.fY - stStartPt.fY;
            return Convert.ToSingle(Math.Sqrt(dX * dX + dY * dY));
        }

        /// <summary>
        /// 计算点到线段的距离距离
        /// </summary>
        /// <param name="stMeasurePt">测量点</param>
        /// <param name="stLineStartPt">线段起点</param>
        /// <param name="stLineEndPt">线段终点</param>
        /// <returns></returns>
        public static float CalcDistP2L(MVD_POINT_F stMeasurePt, MVD_POINT_F stLineStartPt, MVD_POINT_F stLineEndPt)
        {
            float ux = stLineEndPt.fX - stLineStartPt.fX;
            float uy = stLineEndPt.fY - stLineStartPt.fY;
            // A start and end within the tolerance on both axes count as a single point, so the
            // plain point distance is returned.
            if (Math.Abs(ux) < MVD_FLOAT_EPS && Math.Abs(uy) < MVD_FLOAT_EPS)
                return CalcDistP2P(stMeasurePt, stLineStartPt);
            // Nearly vertical or nearly horizontal lines are treated as exactly so, and the
            // distance is measured from the start point's x or y.
            if (Math.Abs(ux) < MVD_FLOAT_EPS)
                return Math.Abs(stMeasurePt.fX - stLineStartPt.fX);
            if (Math.Abs(uy) < MVD_FLOAT_EPS)
                return Math.Abs(stMeasurePt.fY - stLineStartPt.fY);
            double ax = stMeasurePt.fX - stLineStartPt.fX;
            double ay = stMeasurePt.fY - stLineStartPt.fY;
            double dotMultiply = ux * ax + uy * ay;
            double lenSquare = ux * ux + uy * uy;
            // val scales u to the point's projection onto the line, and subtracting val times u
            // leaves the perpendicular part. Example: line (0,0) to (4,4) with point (4,0) gives
            // val 0.5, remainder (2,-2) and distance about 2.83.
            double val = dotMultiply / lenSquare;
            double px = ax - val * ux;
            double py = ay - val * uy;
            return Convert.ToSingle(Math.Sqrt(px * px + py * py));
        }

        /// <summary>
        /// 计算线段与线段的距离距离
        /// </summary>
        /// <param name="stLine0StartPt">线段0的起点</param>
        /// <param name="stLine0EndPt">线段0的终点</param>
        /// <param name="stLine1StartPt">线段1的起点</param>
        /// <param name="stLine1EndPt">线段1的终点</param>
        /// <returns>返回线段间距离</returns>
        public static float CalcDistL2L(MVD_POINT_F stLine0StartPt, MVD_POINT_F stLine0EndPt, MVD_POINT_F stLine1StartPt, MVD_POINT_F stLine1EndPt)
        {
            float startDist0 = CalcDistP2L(stLine0StartPt, stLine1StartPt, stLine1EndPt);
            float endDist0 = CalcDistP2L(stLine0EndPt, stLine1StartPt, stLine1EndPt);
            float startDist1 = CalcDistP2L(stLine1StartPt, stLine0StartPt, stLine0EndPt);
            float endDist1 = CalcDistP2L(stLine1EndPt, stLine0StartPt, stLine0EndPt);
            // The average of the four end-point distances; for parallel lines it equals the gap
            // between them.
            return (startDist0 + endDist0 + startDist1 + endDist1) / 4;
        }

        //把xy平面的坐标做旋转变化，得到旋转后的坐标
        /// <summary>
        /// 将源点按照中心点进行旋转
        /// </summary>
        /// <param name="stSrcPoint">原图片点</param>
        /// <param name="stCenterPoint">中心旋转点</param>
        /// <param name="fAngle">旋转角度</param>
        /// <returns>旋转后的点</returns>
        public static MVD_POINT_F GetRotatePoint(MVD_POINT_F stSrcPoint, MVD_POINT_F stCenterPoint, float fAngle)
        {
            MVD_POINT_F stRetPt = new MVD_POINT_F();
            double theta = fAngle / 180.0 * MVD_PI;
            // Standard plane rotation, in which a positive angle turns the +x direction toward +y.
            // Example: (1,0) rotated about (0,0) by 90 gives about (0,1).
            stRetPt.fX = (stSrcPoint.fX - stCenterPoint.fX) * Convert.ToSingle(Math.Cos(theta)) - (stSrcPoint.fY - stCenterPoint.fY) * Convert.ToSingle(Math.Sin(theta)) + stCenterPoint.fX;
            stRetPt.fY = (stSrcPoint.fX - stCenterPoint.fX) * Convert.ToSingle(Math.Sin(theta)) + (stSrcPoint.fY - stCenterPoint.fY) * Convert.ToSingle(Math.Cos(theta)) + stCenterPoint.fY;
            return stRetPt;
        }
    }
}

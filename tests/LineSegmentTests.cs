/*
 * Checks the line segment: its angle from start point to end point, its bounding rectangle, its
 * distances to points, segments and circles, and its byte round trip. It also covers the refusals,
 * which use the MVD_ERROR_ codes.
 */
using VisionDesigner;
using Xunit;

namespace VisionDesigner.Tests
{
    public class LineSegmentTests
    {
        private static CMvdLineSegmentF Line(float fX0, float fY0, float fX1, float fY1)
        {
            return new CMvdLineSegmentF(new MVD_POINT_F(fX0, fY0), new MVD_POINT_F(fX1, fY1));
        }

        /// <summary>
        /// The angle runs in degrees from the start toward the end. (-1, 0) gives 180 rather than
        /// -180, and coincident points give 0.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 45)]
        [InlineData(1, -1, -45)]
        [InlineData(-1, 0, 180)]
        [InlineData(0, -1, -90)]
        [InlineData(0, 0, 0)]
        public void AngleFollowsThePointsWithinMinus180To180(float fX, float fY, float fAngle)
        {
            Assert.Equal(fAngle, Line(0, 0, fX, fY).Angle, 3);
        }

        [Fact]
        public void BoundingRectSpansBothPoints()
        {
            // The points are given with the larger corner first, yet the rect starts at the
            // smaller corner (1, 2) and spans 3 by 7.
            Check.Rect(Line(4, 9, 1, 2).GetBoundingRect(), 1, 2, 3, 7);
        }

        [Fact]
        public void MeasuresToTheLineThroughItsPoints()
        {
            var line = Line(0, 0, 0, 10);
            var diagonal = Line(0, 0, 4, 4);

            // Distances are to the infinite line through the points. (0, 50) lies past the end at
            // (0, 10) yet measures 0, and (4, 0) measured from the diagonal y = x gives 4/√2 =
            // 2.828.
            Assert.Equal(0f, line.Measure(new MVD_POINT_F(0, 50)), 3);
            Assert.Equal(3f, line.Measure(new MVD_POINT_F(3, 5)), 3);
            Assert.Equal(2.828f, diagonal.Measure(new MVD_POINT_F(4, 0)), 3);
            Assert.Equal(3f, Line(0, 0, 10, 0).Measure(Line(0, 3, 10, 3)), 3);
            // Against a circle the line measures to the center, 3, ignoring the radius 5, the same
            // value the circle reports back.
            Assert.Equal(3f, Line(0, 3, 10, 3).Measure(new CMvdCircleF(new MVD_POINT_F(0, 0), 5)), 3);
        }

        [Fact]
        public void GetDataThenSetDataGivesTheSamePoints()
        {
            var copy = Line(0, 0, 0, 0);

            copy.SetData(Line(1, 2, -3, 4).GetData());

            Check.Point(copy.StartPoint, 1, 2);
            Check.Point(copy.EndPoint, -3, 4);
        }

        [Fact]
        public void RejectsBadTargetsTypesAndData()
        {
            var line = Line(0, 0, 1, 1);
            byte[] data = line.GetData();

            // Null and a rectangle as the target fail with different codes. Arrow type 2 and
            // through type -1 fall outside their enums.
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR, () => line.Measure((CMvdShape)null));
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_NOT_SUPPORT, () => line.Measure(new CMvdRectangleF(0, 0, 1, 1)));
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR, () => line.ArrowType = (MVD_LINE_ARROW_TYPE)2);
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR, () => line.ThroughType = (MVD_LINE_THROUGH_TYPE)(-1));
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_TYPE_NOT_SUPPORT, () => new CMvdLineSegmentF((CMvdShape)new CMvdCircleF(new MVD_POINT_F(0, 0), 1)));
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR, () => line.SetData(new byte[data.Length - 1]));
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR, () => line.SetData(Check.Retagged(data)));
        }
    }
}

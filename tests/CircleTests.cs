/*
 * Checks the circle: its bounding square, the distances it measures from its center to points,
 * lines and circles, and its byte round trip. It also covers the refusals for a negative radius,
 * unsupported shapes and bad records.
 */
using VisionDesigner;
using Xunit;

namespace VisionDesigner.Tests
{
    public class CircleTests
    {
        [Fact]
        public void BoundingRectIsTheSquareAroundTheCircle()
        {
            // The square starts at center minus radius, (10 - 5, 20 - 5) = (5, 15), and its side
            // is 2·5 = 10.
            var rect = new CMvdCircleF(new MVD_POINT_F(10, 20), 5).GetBoundingRect();

            Assert.Equal(5f, rect.fX);
            Assert.Equal(15f, rect.fY);
            Assert.Equal(10f, rect.fWidth);
            Assert.Equal(10f, rect.fHeight);
        }

        [Fact]
        public void MeasuresFromTheCenterToPointsLinesAndCircles()
        {
            var circle = new CMvdCircleF(new MVD_POINT_F(0, 0), 5);

            // The radius plays no part here. The point (0, 3) lies inside the circle of radius 5
            // yet measures 3, the horizontal line y = 3 measures 3, and the circle at (3, 4)
            // measures 5, the distance between the centers.
            Assert.Equal(3f, circle.Measure(new MVD_POINT_F(0, 3)), 3);
            Assert.Equal(3f, circle.Measure(new CMvdLineSegmentF(new MVD_POINT_F(0, 3), new MVD_POINT_F(10, 3))), 3);
            Assert.Equal(5f, circle.Measure(new CMvdCircleF(new MVD_POINT_F(3, 4), 1)), 3);
        }

        [Fact]
        public void GetDataThenSetDataGivesTheSameCircle()
        {
            var copy = new CMvdCircleF(new MVD_POINT_F(0, 0), 1);

            copy.SetData(new CMvdCircleF(new MVD_POINT_F(7, -2), 4.5f).GetData());

            Check.Point(copy.Center, 7, -2);
            Assert.Equal(4.5f, copy.Radius);
        }

        [Fact]
        public void RejectsBadRadiusMeasureTargetsAndData()
        {
            var circle = new CMvdCircleF(new MVD_POINT_F(1, 1), 2);

            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => new CMvdCircleF(new MVD_POINT_F(0, 0), -1));
            // A refused radius leaves the old value 2 in place.
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => circle.Radius = -0.5f);
            Assert.Equal(2f, circle.Radius);
            // Null and a rectangle as the target are refused, each with its own code.
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_NULL_POINTER, () => circle.Measure((CMvdShape)null));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_NOT_SUPPORT, () => circle.Measure(new CMvdRectangleF(0, 0, 1, 1)));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_WRONG_SHAPETYPE, () => new CMvdCircleF((CMvdShape)new CMvdRectangleF(0, 0, 1, 1)));
        }

        [Fact]
        public void SetDataRefusesShortOrWronglyTaggedRecords()
        {
            var circle = new CMvdCircleF(new MVD_POINT_F(1, 1), 2);
            byte[] data = circle.GetData();

            // A null record, a record one byte short and a retagged record are all refused with
            // the same code.
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_NULL_POINTER, () => circle.SetData(null));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_NULL_POINTER, () => circle.SetData(new byte[data.Length - 1]));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_NULL_POINTER, () => new CMvdCircleF(new MVD_POINT_F(9, 9), 9).SetData(Check.Retagged(data)));
        }
    }
}

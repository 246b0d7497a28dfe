/*
 * Checks a rotated float rectangle against worked numbers. A 4 by 2 box centred at (10,10) is
 * turned by its angle. The tests then compare its bounding box, minimums and left-top corner, a
 * GetData/SetData round trip, and which bad values, arrow directions, source shapes and byte
 * buffers raise which error codes.
 */
using System;
using VisionDesigner;
using Xunit;

namespace VisionDesigner.Tests
{
    public class RectangleTests
    {
        [Theory]
        [InlineData(0, 8, 9, 4, 2)]
        [InlineData(90, 9, 8, 2, 4)]
        public void BoundingRectAndMinimumsCoverTheRotatedCorners(float fAngle, double fX, double fY, double fWidth, double fHeight)
        {
            // At 90 degrees the 4 by 2 box stands as 2 by 4, so its bounding box starts at (10-1,
            // 10-2) = (9, 8), and MinimumX/MinimumY match that corner.
            var rect = new CMvdRectangleF(10, 10, 4, 2) { Angle = fAngle };

            Check.Rect(rect.GetBoundingRect(), fX, fY, fWidth, fHeight);
            Assert.Equal(fX, rect.MinimumX, 0.001);
            Assert.Equal(fY, rect.MinimumY, 0.001);
        }

        [Theory]
        [InlineData(0, 8, 9)]
        [InlineData(90, 11, 8)]
        [InlineData(-90, 9, 12)]
        public void LeftTopIsTheRotatedCornerAtMinusHalfSize(float fAngle, double fX, double fY)
        {
            // Left-top is the offset (-2,-1) turned as (x cos a - y sin a, x sin a + y cos a): at
            // 90 it becomes (1,-2), giving (11,8); at -90 it becomes (-1,2), giving (9,12).
            var rect = new CMvdRectangleF(10, 10, 4, 2) { Angle = fAngle };

            Assert.Equal(fX, rect.LeftTopX, 0.001);
            Assert.Equal(fY, rect.LeftTopY, 0.001);
        }

        [Fact]
        public void GetDataThenSetDataGivesTheSameRectangle()
        {
            var copy = new CMvdRectangleF(0, 0, 0, 0);

            copy.SetData(new CMvdRectangleF(5, -6, 7, 8) { Angle = -45 }.GetData());

            Assert.Equal(new[] { 5f, -6f, 7f, 8f, -45f }, new[] { copy.CenterX, copy.CenterY, copy.Width, copy.Height, copy.Angle });
        }

        [Fact]
        public void RejectsOutOfRangeValues()
        {
            var rect = new CMvdRectangleF(0, 0, 1, 1);

            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH, () => new CMvdRectangleF(0, 0, -1, 1));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH, () => rect.Height = -1);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH, () => rect.Angle = 180.5f);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_INVALID_PARAM, () => rect.ArrowDirection = MVD_ARROW_DIRECTION.MVD_ARROW_DIRECTION_NONE);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_NOT_SUPPORT, () => new CMvdRectangleF((CMvdShape)new CMvdCircleF(new MVD_POINT_F(0, 0), 1)));
            // -180 is accepted while 180.5 is refused, so -180 lies inside the allowed angle
            // range.
            rect.Angle = -180;
            rect.ArrowDirection = MVD_ARROW_DIRECTION.MVD_ARROW_DIRECTION_BOTH;
        }

        [Fact]
        public void SetDataRefusesNullWrongTagAndBadSizes()
        {
            var rect = new CMvdRectangleF(1, 2, 3, 4);
            byte[] data = rect.GetData();
            byte[] negativeHeight = rect.GetData();
            // Writing -1f over the four bytes at offset 24 gives a buffer that SetData must refuse
            // with the same code as a negative size.
            BitConverter.GetBytes(-1f).CopyTo(negativeHeight, 24);

            Check.Throws(MVD_ERROR_CODE.MVD_ERR_INVALID_PARAM, () => rect.SetData(null));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_INVALID_PARAM, () => rect.SetData(Check.Retagged(data)));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH, () => new CMvdRectangleF(0, 0, 9, 9).SetData(negativeHeight));
            // Height is still 4 after the refused null and altered buffers, so a failed SetData
            // leaves the rectangle as it was.
            Assert.Equal(4f, rect.Height);
        }
    }
}

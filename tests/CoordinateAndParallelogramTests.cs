/*
 * Checks the coordinate shape and the parallelogram: their bounding rectangles as angle and skew
 * change, and the values and source shapes each one refuses. The coordinate uses
 * MVD_ERR_OUTLIER_PARAM and MVD_ERR_WRONG_SHAPETYPE, and the parallelogram uses the graphics error
 * codes.
 */
using VisionDesigner;
using Xunit;

namespace VisionDesigner.Tests
{
    public class CoordinateAndParallelogramTests
    {
        /// <summary>
        /// At 0° the axes from the origin (100, 50) run 40 toward +x and 30 toward smaller y,
        /// giving x from 100 to 140 and y from 20 to 50. At 90° they turn to x from 100 to 130 and
        /// y from 50 to 90. The arrow length of 99 changes neither rect.
        /// </summary>
        [Theory]
        [InlineData(0, 100, 20, 40, 30)]
        [InlineData(90, 100, 50, 30, 40)]
        public void CoordinateBoundsItsAxesRotatedAboutTheOrigin(float fAngle, double fX, double fY, double fWidth, double fHeight)
        {
            var coordinate = new CMvdCoordinateF(100, 50, 40, 30) { Angle = fAngle, ArrowLength = 99 };

            Check.Rect(coordinate.GetBoundingRect(), fX, fY, fWidth, fHeight);
        }

        [Fact]
        public void CoordinateRejectsOutOfRangeValuesAndOtherShapes()
        {
            var coordinate = new CMvdCoordinateF(0, 0, 1, 1);

            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => new CMvdCoordinateF(0, 0, -1, 1));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => new CMvdCoordinateF(0, 0, 1, -1));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => coordinate.Angle = 190);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => coordinate.ArrowLength = -1);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_WRONG_SHAPETYPE, () => new CMvdCoordinateF((CMvdShape)new CMvdCircleF(new MVD_POINT_F(0, 0), 1)));
            // A coordinate whose arrow length was never set carries 10 through the shape
            // constructor.
            Assert.Equal(10f, new CMvdCoordinateF((CMvdShape)coordinate).ArrowLength);
        }

        /// <summary>
        /// With sides 10 and 4 and a skew of 30°, the side of 4 leans, so the height is 4·cos 30° =
        /// 3.464 and the width grows by 4·sin 30° = 2 to 12. A skew of -30° leans the other way
        /// with the same bounds, and turning the unskewed shape by 90° swaps width and height.
        /// </summary>
        [Theory]
        [InlineData(30, 0, -6, -1.732, 12, 3.464)]
        [InlineData(-30, 0, -6, -1.732, 12, 3.464)]
        [InlineData(0, 90, -2, -5, 4, 10)]
        public void ParallelogramBoundsItsSkewedAndTurnedCorners(float fSkew, float fAngle, double fX, double fY, double fWidth, double fHeight)
        {
            var paral = new CMvdParallelogramF(new MVD_POINT_F(0, 0), 10, 4, fSkew) { Angle = fAngle };

            Check.Rect(paral.GetBoundingRect(), fX, fY, fWidth, fHeight);
        }

        [Fact]
        public void ParallelogramRejectsOutOfRangeValuesAndOtherShapes()
        {
            var paral = new CMvdParallelogramF(new MVD_POINT_F(0, 0), 1, 1, 0);

            Check.Throws(MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SIZE_ILLEGAL, () => new CMvdParallelogramF(new MVD_POINT_F(0, 0), -1, 1, 0));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SIZE_ILLEGAL, () => new CMvdParallelogramF(new MVD_POINT_F(0, 0), 1, 1, 95));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SIZE_ILLEGAL, () => paral.HSide = -1);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SIZE_ILLEGAL, () => paral.SkewAngle = -91);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SIZE_ILLEGAL, () => paral.Angle = 181);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SHAPETYPE_ERROR, () => new CMvdParallelogramF((CMvdShape)new CMvdCircleF(new MVD_POINT_F(0, 0), 1)));
        }
    }
}

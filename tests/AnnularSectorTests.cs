/*
 * Checks the annular sector built from a center, inner radius, outer radius, start angle and angle
 * range. It covers the bounding rectangle, the byte round trip through GetData and SetData, and
 * the values that constructors, setters, SetRadius and SetData refuse with MVD_ERR_OUTLIER_PARAM,
 * MVD_ERR_WRONG_SHAPETYPE or MVD_ERR_NULL_POINTER.
 */
using System;
using VisionDesigner;
using Xunit;

namespace VisionDesigner.Tests
{
    public class AnnularSectorTests
    {
        /// <summary>
        /// In the first row the span from 45° to 135° crosses 90°, so the top reaches the outer
        /// radius at y 10. Across the span x runs ±7.071 (10·cos 45°), and the lowest y is the
        /// inner radius at 45°, 3.536, giving height 6.464. In the last row a start of -500 lands
        /// at -140°, and that span crosses -90° to reach y -10.
        /// </summary>
        [Theory]
        [InlineData(45, 90, -7.071, 3.536, 14.142, 6.464)]
        [InlineData(-30, 60, 4.330, -5, 5.670, 10)]
        [InlineData(10, 50, 2.5, 0.868, 7.348, 7.792)]
        [InlineData(-500, 100, -7.660, -10, 15.321, 6.786)]
        public void BoundingRectAddsTheOuterExtremesTheSpanCrosses(float fStart, float fRange, double fX, double fY, double fWidth, double fHeight)
        {
            var sector = new CMvdAnnularSectorF(new MVD_POINT_F(0, 0), 5, 10, fStart, fRange);

            Check.Rect(sector.GetBoundingRect(), fX, fY, fWidth, fHeight);
        }

        [Fact]
        public void GetDataThenSetDataGivesTheSameSector()
        {
            var copy = new CMvdAnnularSectorF(new MVD_POINT_F(0, 0), 0, 1, 0, 1);

            copy.SetData(new CMvdAnnularSectorF(new MVD_POINT_F(2, 3), 4, 8, -20, 300).GetData());

            Check.Point(copy.Center, 2, 3);
            Assert.Equal(new[] { 4f, 8f, -20f, 300f }, new[] { copy.InnerRadius, copy.OuterRadius, copy.StartAngle, copy.AngleRange });
        }

        [Fact]
        public void RadiiMustStayOrderedAndTheRangePositive()
        {
            var center = new MVD_POINT_F(0, 0);
            var sector = new CMvdAnnularSectorF(center, 5, 10, 0, 90);

            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => new CMvdAnnularSectorF(center, 10, 5, 0, 90));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => new CMvdAnnularSectorF(center, -1, 5, 0, 90));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => new CMvdAnnularSectorF(center, 1, 5, 0, 0));
            // A single radius is checked against the other one: 20 exceeds the outer 10, and 4
            // falls below the inner 5. SetRadius(20, 30) below succeeds because it changes both at
            // once.
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => sector.InnerRadius = 20);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => sector.OuterRadius = 4);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => sector.AngleRange = 0);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => sector.SetRadius(31, 30));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_WRONG_SHAPETYPE, () => new CMvdAnnularSectorF((CMvdShape)new CMvdCircleF(center, 1)));

            sector.SetRadius(20, 30);

            Assert.Equal(new[] { 20f, 30f }, new[] { sector.InnerRadius, sector.OuterRadius });
        }

        [Fact]
        public void SetDataRefusesShortWronglyTaggedAndUnorderedRecords()
        {
            var sector = new CMvdAnnularSectorF(new MVD_POINT_F(0, 0), 5, 10, 0, 90);
            byte[] data = sector.GetData();
            byte[] unordered = sector.GetData();
            // Overwrites the float at byte 20 with 30, giving a record that SetData must refuse as
            // out of order. The last assertion shows that none of the three refused records
            // changed the radii 5 and 10.
            BitConverter.GetBytes(30f).CopyTo(unordered, 20);

            Check.Throws(MVD_ERROR_CODE.MVD_ERR_NULL_POINTER, () => sector.SetData(new byte[data.Length - 1]));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_NULL_POINTER, () => sector.SetData(Check.Retagged(data)));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => sector.SetData(unordered));
            Assert.Equal(new[] { 5f, 10f }, new[] { sector.InnerRadius, sector.OuterRadius });
        }
    }
}

/*
 * Checks the two caliper shapes. The sector caliper places its boxes along an arc of a given
 * radius, and the line caliper places them along the segment between two points. Both recompute
 * their center lists, and the sector also its angle list, when a value changes. Refused values
 * leave those lists as they were, and copies get lists of their own.
 */
using System;
using VisionDesigner;
using Xunit;

namespace VisionDesigner.Tests
{
    public class CaliperTests
    {
        /// <summary>
        /// Builds a sector caliper around the origin with radius 10 and the fixed sizes 4 and 2, so
        /// each case varies only the start angle, the range and the count.
        /// </summary>
        private static CMvdSectorCaliperF Sector(float fStart, float fRange, int nCount)
        {
            return new CMvdSectorCaliperF(new MVD_POINT_F(0, 0), 10, fStart, fRange, 4, 2, nCount);
        }

        [Fact]
        public void SectorCaliperSpreadsCentersAndAnglesAlongTheArc()
        {
            // Each box sits at the middle of its share of the span. 90° over 3 boxes gives 30°
            // shares centred at 15°, 45° and 75°, and the first center is 10·(cos 15°, sin 15°) =
            // (9.659, 2.588).
            var sector = Sector(0, 90, 3);

            Assert.Equal(new[] { 15f, 45f, 75f }, sector.CaliperAngleList.ConvertAll(f => (float)Math.Round(f, 3)));
            Check.Point(sector.CaliperCenterList[0], 9.659, 2.588);
            Check.Point(sector.CaliperCenterList[2], 2.588, 9.659);

            // Changing the count alone recomputes both lists: two shares of 45° give 22.5° and
            // 67.5°.
            sector.CaliperCount = 2;

            Assert.Equal(2, sector.CaliperCenterList.Count);
            Assert.Equal(new[] { 22.5f, 67.5f }, sector.CaliperAngleList);
            Check.Point(sector.CaliperCenterList[1], 3.827, 9.239);
        }

        [Fact]
        public void SectorCaliperFoldsAnglesPast180AndBoundsTheWholeCircle()
        {
            // The second box sits at 170° + 30° = 200°, reported as -160°, and moving the center
            // to (5, 5) moves the centers with it. The bounding rect is the square 5 ± 12, which
            // covers the full circle although the span is only 40°.
            var sector = Sector(170, 40, 2);
            sector.Center = new MVD_POINT_F(5, 5);

            Assert.Equal(new[] { 180f, -160f }, sector.CaliperAngleList);
            Check.Point(sector.CaliperCenterList[1], 5 - 9.397, 5 - 3.420);
            Check.Rect(sector.GetBoundingRect(), -7, -7, 24, 24);
        }

        [Fact]
        public void SectorCaliperRejectsOutOfRangeValues()
        {
            var center = new MVD_POINT_F(0, 0);
            var sector = Sector(0, 90, 3);
            // Start angles 181 and -181, ranges 0, -1 and 361, counts 0 and 1001, negative sizes,
            // width 21 and radius 1 all fail with the same code.
            Action[] actions =
            {
                () => new CMvdSectorCaliperF(center, 1, 0, 90, 4, 2, 3),
                () => Sector(181, 90, 3), () => Sector(0, 0, 3), () => Sector(0, 361, 3),
                () => Sector(0, 90, 0), () => Sector(0, 90, 1001),
                () => new CMvdSectorCaliperF(center, 10, 0, 90, 4, -1, 3),
                () => sector.Radius = 1, () => sector.CaliperWidth = 21, () => sector.StartAngle = -181,
                () => sector.AngleRange = -1, () => sector.CaliperCount = 1001, () => sector.CaliperHeight = -1,
            };

            foreach (Action action in actions)
            {
                Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH, action);
            }
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_INVALID_PARAM, () => sector.ArrowDirection = (MVD_SECTORCALIPER_ARROW_DIRECTION)2);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_NULL_REFERENCE, () => new CMvdSectorCaliperF((CMvdShape)null));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_NOT_SUPPORT, () => new CMvdSectorCaliperF((CMvdShape)new CMvdCircleF(center, 1)));
            // After all these refusals the list still holds the three centers of the last accepted
            // count.
            Assert.Equal(3, sector.CaliperCenterList.Count);
        }

        [Fact]
        public void SectorCaliperCopyHasItsOwnLists()
        {
            var sector = Sector(0, 90, 3);
            var copy = new CMvdSectorCaliperF((CMvdShape)sector);

            // The copy made above keeps its three angles and its center at 45°, so source and copy
            // do not share lists.
            sector.CaliperCount = 1;

            Assert.Equal(3, copy.CaliperAngleList.Count);
            Check.Point(copy.CaliperCenterList[1], 7.071, 7.071);
        }

        [Fact]
        public void LineCaliperSpreadsCentersEvenlyAndFollowsTheEndPoint()
        {
            // Four boxes on a segment of length 10 split it into five equal steps, placing centers
            // at 2, 4, 6 and 8. This differs from the half-share offset of the sector caliper.
            // BoundingBoxWidth here equals the segment length, 10.
            var caliper = new CMvdLineCaliperF(new MVD_POINT_F(0, 0), new MVD_POINT_F(10, 0), 2, 3, 4);

            Assert.Equal(new[] { 2f, 4f, 6f, 8f }, caliper.CaliperCenterList.ConvertAll(p => p.fX));
            Assert.Equal(10f, caliper.BoundingBoxWidth, 3);

            // Moving the end point recomputes the centers along the new direction.
            caliper.EndPoint = new MVD_POINT_F(0, 10);

            Assert.Equal(new[] { 2f, 4f, 6f, 8f }, caliper.CaliperCenterList.ConvertAll(p => p.fY));
            Assert.All(caliper.CaliperCenterList, p => Assert.Equal(0f, p.fX));
        }

        [Fact]
        public void LineCaliperBoundingWidthCoversAWideSingleBoxAlongTheLine()
        {
            // A single box sits at the midpoint (0, 5). The first size argument, 12, is longer
            // than the segment of length 10, and the bounding width follows the 12 rather than the
            // segment.
            var caliper = new CMvdLineCaliperF(new MVD_POINT_F(0, 0), new MVD_POINT_F(0, 10), 12, 3, 1);

            Check.Point(caliper.CaliperCenterList[0], 0, 5);
            Assert.Equal(12f, caliper.BoundingBoxWidth, 3);
        }

        [Fact]
        public void LineCaliperRejectsBadValuesAndKeepsItsCenters()
        {
            var start = new MVD_POINT_F(0, 0);
            var caliper = new CMvdLineCaliperF(start, new MVD_POINT_F(10, 0), 2, 3, 4);
            // The clone changes its count before the checks, yet the original still reports 4
            // below, so Clone gives a separate caliper.
            var clone = (CMvdLineCaliperF)caliper.Clone();
            clone.CaliperCount = 1;

            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID, () => new CMvdLineCaliperF(start, start, 2, 3, 0));
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID, () => new CMvdLineCaliperF(start, start, -2, 3, 1));
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID, () => caliper.CaliperCount = 1001);
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID, () => caliper.CaliperHeight = -1);
            // A default-constructed caliper refuses to report a bounding width.
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID, () => _ = new CMvdLineCaliperF().BoundingBoxWidth);
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR, () => caliper.ArrowDirection = (MVD_ARROW_DIRECTION)3);
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_TYPE_NOT_SUPPORT, () => new CMvdLineCaliperF((CMvdShape)new CMvdCircleF(start, 1)));
            Assert.Equal(4, caliper.CaliperCount);
            Assert.Equal(4, caliper.CaliperCenterList.Count);
            // The refused values leave count and centers at 4, and a copy through the shape
            // constructor carries those 4 centers.
            Assert.Equal(4, new CMvdLineCaliperF((CMvdShape)caliper).CaliperCenterList.Count);
        }
    }
}

/*
 * Checks the cross, the border and fill style shown on a circle, and the base-shape operations
 * that a shape does not override. Copies made by Clone and by the shape constructor carry the
 * values that were set and stay separate from their source. Refused values leave the earlier ones
 * unchanged.
 */
using System;
using VisionDesigner;
using Xunit;

namespace VisionDesigner.Tests
{
    public class CrossAndStyleTests
    {
        [Fact]
        public void CrossKeepsCheckedValuesAndClonesIntoASeparateCopy()
        {
            var cross = new CMvdCrossF(new MVD_POINT_F(1, 2), 10, 45);
            // Size 0 and angle -180 are accepted as the ends of their ranges.
            cross.CrossSize = 0;
            cross.Angle = -180;

            var clone = (CMvdCrossF)cross.Clone();
            // Moving the center of the clone leaves the source at (1, 2), so Clone gives a
            // separate cross.
            clone.Center = new MVD_POINT_F(5, 5);
            var copy = new CMvdCrossF((CMvdShape)cross);

            Assert.Equal(0f, clone.CrossSize);
            Assert.Equal(-180f, clone.Angle);
            Check.Point(cross.Center, 1, 2);
            Check.Point(copy.Center, 1, 2);
            Assert.Equal(-180f, copy.Angle);
        }

        [Fact]
        public void CrossRejectsOutOfRangeValuesAndOtherShapes()
        {
            var cross = new CMvdCrossF(new MVD_POINT_F(0, 0));

            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => new CMvdCrossF(new MVD_POINT_F(0, 0), -1));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => new CMvdCrossF(new MVD_POINT_F(0, 0), 1, 181));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => cross.CrossSize = -1);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => cross.Angle = 200);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_WRONG_SHAPETYPE, () => new CMvdCrossF((CMvdShape)new CMvdCircleF(new MVD_POINT_F(0, 0), 1)));
            // After the refused sets the cross keeps the defaults of the single-argument
            // constructor, size 25 and angle 0.
            Assert.Equal(25f, cross.CrossSize);
            Assert.Equal(0f, cross.Angle);
        }

        [Fact]
        public void StyleChecksBorderWidthAndDashStyleAndCopiesColors()
        {
            var circle = new CMvdCircleF(new MVD_POINT_F(0, 0), 1);

            // The defaults are an opaque black border with alpha 255, a fill with alpha 0 that is
            // fully transparent, and a border width of 2.
            Assert.Equal(new MVD_COLOR(0, 0, 0, 255), circle.BorderColor);
            Assert.Equal(new MVD_COLOR(0, 0, 0, 0), circle.FillColor);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => circle.BorderWidth = 0);
            // Border styles outside the two members of the enum, -1 and 2, are refused, and so is
            // a border width of 0.
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => circle.BorderStyle = (MVD_DASH_STYLE)(-1));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM, () => circle.BorderStyle = (MVD_DASH_STYLE)2);
            Assert.Equal(2u, circle.BorderWidth);

            circle.BorderWidth = 3;
            circle.BorderStyle = MVD_DASH_STYLE.MVD_SHAPE_BORDERSTYLE_DASHDOTDOT;
            circle.BorderColor = new MVD_COLOR(255, 0, 0, 255);
            circle.FillColor = new MVD_COLOR(0, 255, 0, 128);
            // The shape constructor carries the width, the dash style and both colors into the
            // copy.
            var copy = new CMvdCircleF((CMvdShape)circle);

            Assert.Equal(3u, copy.BorderWidth);
            Assert.Equal(MVD_DASH_STYLE.MVD_SHAPE_BORDERSTYLE_DASHDOTDOT, copy.BorderStyle);
            Assert.Equal(new MVD_COLOR(255, 0, 0, 255), copy.BorderColor);
            Assert.Equal(new MVD_COLOR(0, 255, 0, 128), copy.FillColor);
        }

        [Fact]
        public void OperationsAShapeDoesNotOverrideAreNotSupported()
        {
            // The cross is typed as the base shape, and each listed operation fails with
            // MODULE_DISPLAY and MVD_ERR_NOT_SUPPORT.
            CMvdShape cross = new CMvdCrossF(new MVD_POINT_F(0, 0));
            Action[] actions =
            {
                () => cross.Measure(new MVD_POINT_F(1, 1)),
                () => cross.Measure(cross),
                () => cross.GetBoundingRect(),
                () => cross.SetData(new byte[64]),
                () => cross.GetData(),
            };

            foreach (Action action in actions)
            {
                var ex = Assert.Throws<MvdException>(action);
                Assert.Equal(MVD_MODULE_TYPE.MODULE_DISPLAY, ex.ModuleType);
                Assert.Equal(MVD_ERROR_CODE.MVD_ERR_NOT_SUPPORT, ex.ErrorCode);
            }
        }
    }
}

/*
 * Checks the byte round trip and the refusals of the ellipse, and the copies, center anchor and
 * limits of the text shape. The limits cover text length, font name, angle and alignment. The
 * ellipse reports bad values with the MVD_ERROR_ codes. The text uses MVD_ERR_SHAPE_PARAM_WOEH for
 * out-of-range values and MVD_ERR_INVALID_PARAM for enum values outside their members.
 */
using VisionDesigner;
using Xunit;

namespace VisionDesigner.Tests
{
    public class EllipseAndTextTests
    {
        [Fact]
        public void EllipseGetDataThenSetDataGivesTheSameEllipse()
        {
            var ellipse = new CMvdEllipseF(new MVD_POINT_F(3, 4), 10, 6) { Angle = 30 };
            var copy = new CMvdEllipseF(new MVD_POINT_F(0, 0), 1, 1);

            copy.SetData(ellipse.GetData());

            Check.Point(copy.Center, 3, 4);
            Assert.Equal(new[] { 10f, 6f, 30f }, new[] { copy.MajorAxis, copy.MinorAxis, copy.Angle });
            // The ellipse round-trips through its record but gives no bounding rect.
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_NOT_SUPPORT, () => ellipse.GetBoundingRect());
        }

        [Fact]
        public void EllipseRejectsBadValuesTypesAndData()
        {
            var ellipse = new CMvdEllipseF(new MVD_POINT_F(0, 0), 2, 1);
            byte[] data = ellipse.GetData();

            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID, () => new CMvdEllipseF(new MVD_POINT_F(0, 0), 1, -1));
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID, () => ellipse.MajorAxis = -1);
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID, () => ellipse.Angle = -181);
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_TYPE_NOT_SUPPORT, () => new CMvdEllipseF((CMvdShape)new CMvdCircleF(new MVD_POINT_F(0, 0), 1)));
            // A null record and a retagged record share MVD_ERROR_SHAPE_PARAM_ERROR.
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR, () => ellipse.SetData(null));
            Check.Throws(MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR, () => ellipse.SetData(Check.Retagged(data)));
        }

        [Fact]
        public void TextCopiesKeepContentFontAndAlignment()
        {
            var text = new CMvdTextF(10, 20, "label");
            text.FontFaceName = "Courier";
            text.FontWidth = 20;
            text.Angle = -90;
            text.Alignment = MVD_TEXT_ALIGNMENT.MVD_TEXT_ALIGNMENT_LEFT;

            // Both the text constructor and the shape constructor are checked. Moving CenterX on
            // each copy leaves the source at 10, and CenterY 20 comes across unchanged.
            foreach (var copy in new[] { new CMvdTextF(text), new CMvdTextF((CMvdShape)text) })
            {
                copy.CenterX = 1;
                Assert.Equal("label", copy.Content);
                Assert.Equal("Courier", copy.FontFaceName);
                Assert.Equal(20u, copy.FontWidth);
                Assert.Equal(-90f, copy.Angle);
                Assert.Equal(MVD_TEXT_ALIGNMENT.MVD_TEXT_ALIGNMENT_LEFT, copy.Alignment);
                Assert.Equal(20f, copy.CenterY);
            }
            Assert.Equal(10f, text.CenterX);
        }

        [Fact]
        public void TextCenterNeedsTheCenterAnchor()
        {
            // The constructor accepts anchor value 2, which names no member of the enum. The
            // center getter and setter then refuse with MVD_ERR_SHAPE_PARAM_MISMATCH, and
            // switching the anchor to MVDRS_Center makes CenterY readable as 4.
            var text = new CMvdTextF(3, 4, (MVDTextPositionType)2, "label");

            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_MISMATCH, () => _ = text.CenterX);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_MISMATCH, () => text.CenterY = 1);
            text.Position.Type = MVDTextPositionType.MVDRS_Center;
            Assert.Equal(4f, text.CenterY);
        }

        [Fact]
        public void TextRejectsOutOfRangeValues()
        {
            var text = new CMvdTextF(0, 0, "x");

            // The content needs 1 to 4095 characters and the font name at most 31, and both upper
            // bounds are accepted at the end. A font width of 0 and an angle of 181 are refused.
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH, () => new CMvdTextF(0, 0, ""));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH, () => text.Content = new string('a', 4096));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH, () => text.FontFaceName = new string('a', 32));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH, () => text.FontWidth = 0);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_WOEH, () => text.Angle = 181);
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_INVALID_PARAM, () => text.Alignment = (MVD_TEXT_ALIGNMENT)3);
            // The undefined anchor is refused at construction, unlike the value 2 above.
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_INVALID_PARAM, () => new CMvdTextF(0, 0, MVDTextPositionType.MVDTPT_Undefined, "x"));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_SHAPE_PARAM_NOT_SUPPORT, () => new CMvdTextF((CMvdShape)new CMvdCircleF(new MVD_POINT_F(0, 0), 1)));
            text.Content = new string('a', 4095);
            text.FontFaceName = new string('a', 31);
        }
    }
}

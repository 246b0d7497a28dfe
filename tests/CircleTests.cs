using VisionDesigner;
using Xunit;

namespace VisionDesigner.Tests
{
    public class CircleTests
    {
        [Fact]
        public void BoundingRectIsTheSquareAroundTheCircle()
        {
            var rect = new CMvdCircleF(new MVD_POINT_F(10, 20), 5).GetBoundingRect();

            Assert.Equal(5f, rect.fX);
            Assert.Equal(15f, rect.fY);
            Assert.Equal(10f, rect.fWidth);
            Assert.Equal(10f, rect.fHeight);
        }
    }
}

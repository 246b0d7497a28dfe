using System;
using MVD.VMSDK.Comm;
using Xunit;

namespace VisionDesigner.Tests
{
    /// <summary>
    /// Assertions shared by the shape tests.
    /// </summary>
    internal static class Check
    {
        public static void Throws(MVD_ERROR_CODE enCode, Action action)
        {
            Assert.Equal(enCode, Assert.Throws<MvdException>(action).ErrorCode);
        }

        public static void Rect(MVD_RECT_F rect, double fX, double fY, double fWidth, double fHeight)
        {
            Assert.Equal(fX, rect.fX, 0.001);
            Assert.Equal(fY, rect.fY, 0.001);
            Assert.Equal(fWidth, rect.fWidth, 0.001);
            Assert.Equal(fHeight, rect.fHeight, 0.001);
        }

        public static void Point(MVD_POINT_F pt, double fX, double fY)
        {
            Assert.Equal(fX, pt.fX, 0.001);
            Assert.Equal(fY, pt.fY, 0.001);
        }

        /// <summary>
        /// Returns the record with its header type (the third int) changed to another shape's.
        /// </summary>
        public static byte[] Retagged(byte[] data)
        {
            BitConverter.GetBytes((int)COMM_BASE_DATA_TYPE.COMM_GRAP_TYPE_POINT_F).CopyTo(data, 8);
            return data;
        }
    }
}

/*
 * Integer rectangle with sequential layout, so its bytes run: top-left point, then width, then
 * height.
 */
using System.Runtime.InteropServices;

namespace MVD.VMSDK.Comm
{
    [StructLayout(LayoutKind.Sequential)]
    public struct RectICommon
    {
        //左上角点
        public PointICommon RectPoint;
        public int RectWidth;
        public int RectHeight;
    }
}

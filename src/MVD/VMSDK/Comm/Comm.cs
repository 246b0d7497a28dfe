/*
 * Defines the enums and plain structs that make up the binary exchange records; CMvdRectangleF
 * writes and checks the header values defined here. None of these structs has a StructLayout
 * attribute, so C# lays them out sequentially and Marshal reads and writes the fields in
 * declaration order; reordering or inserting a field changes the byte format.
 */
using System;
using System.Runtime.InteropServices;

namespace MVD.VMSDK.Comm
{
    /// <summary>
	/// 数据来源信息,用于跨语言，跨版本，跨平台的数据解析 
	/// </summary>
    public enum COMM_DATA_SOURCE_INFO
    {
        // 来自GENICAM底层数据的转发
        COMM_DATA_SOURCE_MVDSDK = 0,
        // 来自SDK的注入
        COMM_DATA_SOURCE_VMSDK = 1
    }

    /// <summary>
    /// 数据传输结构版本 
    /// </summary>
    public enum COMM_DATA_VERSION_INFO
    {
        // V4.40及以前统一数据传输结构,
        COMM_DATA_VERSION_440 = 0,
    }

    /// <summary>
    /// Every member after the first takes the next implicit value, so COMM_GRAP_TYPE_RECT_BOX is 6;
    /// inserting a member before it would change the number written to and expected from existing
    /// data.
    /// </summary>
    public enum COMM_BASE_DATA_TYPE
    {
        COMM_BASE_TYPE_UNDEFINED = 0,
        COMM_BASE_TYPE_IMAGE_DATA,
        COMM_GRAP_TYPE_POINT_I,
        COMM_GRAP_TYPE_POINT_F,
        COMM_GRAP_TYPE_RECT_I,
        COMM_GRAP_TYPE_RECT_F,
        COMM_GRAP_TYPE_RECT_BOX,
        COMM_GRAP_TYPE_CIRCLE,
        COMM_GRAP_TYPE_ANNULUS,
        COMM_GRAP_TYPE_POLYGON,
        COMM_GRAP_TYPE_ELLIPSE,
        COMM_GRAP_TYPE_LINE
    }

    /// <summary>
    /// 数据传输结构头部 
    /// </summary>
    public struct HeadCommon
    {
        /// <summary>
        /// Each of these enums has int as its underlying type and marshals as four bytes, so the
        /// header takes twelve bytes.
        /// </summary>
        public COMM_DATA_VERSION_INFO Version;
        public COMM_DATA_SOURCE_INFO Source;
        public COMM_BASE_DATA_TYPE Type;
    }

    /// <summary>
    /// 数据传输结构体： 产品定位
    /// </summary>
    public struct FixtureCommon
    {
        public PointFCommon InitPoint;
        public float InitAngle;
        public float InitScaleX;
        public float InitScaleY;
        public PointFCommon RunPoint;
        public float RunAngle;
        public float RunScaleX;
        public float RunScaleY;
    }

    /// <summary>
    /// 数据传输结构体： 瑕疵规格
    /// </summary>
    public struct DefectFixtureCommon
    {
        public float MinWidth;
        public float MaxWidth;
        public float AverageWidth;
        public float ApproximateArea;
    }

    /// <summary>
    /// 数据传输结构体: 点
    /// </summary>
    public struct PointICommon
    {
        public int X;
        public int Y;
    }

    /// <summary>
    /// 数据传输结构体: 浮点点
    /// </summary>
    public struct PointFCommon
    {
        public float X;
        public float Y;
    }

    /// <summary>
    /// 数据传输结构体: 矩形
    /// </summary>
    public struct RectFCommon
    {
        public PointFCommon RectPoint;
        public float RectWidth;
        public float RectHeight;
    }

    /// <summary>
    /// 数据传输结构体: 旋转矩形
    /// </summary>
    public struct RectBoxCommon
    {
        /// <summary>
        /// The center is embedded inline as two floats, so the record reads center x, center y,
        /// width, height and angle, in that order.
        /// </summary>
        public PointFCommon CenterPoint;
        public float BoxWidth;
        public float BoxHeight;
        public float Angle;
    };

    /// <summary>
    /// 数据传输结构体: 圆
    /// </summary>
    public struct CircleCommon
    {
        public PointFCommon CenterPoint;
        public float Radius;
    }

    /// <summary>
    // 数据传输结构体: 圆环
    /// </summary>
    public struct AnnularCommon
    {
        public PointFCommon CenterPoint;
        public float InnerRadius;
        public float OuterRadius;
        public float StartAngle;
        public float AngleExtend;
    }

    /// <summary>
    /// 数据传输结构体: 多边形
    /// </summary>
    public struct PolygonCommon
    {
        public int PointNum;
        /// <summary>
        /// ByValArray with SizeConst 64 embeds room for 64 points directly in the struct, so the
        /// marshaled size does not depend on PointNum.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 64)]
        public PointFCommon[] VertexPoints;
    }

    /// <summary>
    /// 数据传输结构体: 椭圆
    /// </summary>
    public struct EllipseCommon
    {
        public PointFCommon CenterPoint;
        public float MajorRadius;
        public float MinorRadius;
        public float Angle;
    }
    /// <summary>
    /// 数据传输结构体: 直线
    /// </summary>
    public struct LineCommon
    {
        public PointFCommon StartPoint;
        public PointFCommon EndPoint;
        public float Angle;
    }
}

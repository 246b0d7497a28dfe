/*
 * Holds a line segment as two end points plus an arrow type and a through type. Its angle is never
 * taken as input; it is recomputed from the points each time Angle is read. Both Measure overloads
 * use CMvdMathTool distances to the infinite line through the end points, from a point, from
 * another segment's end points or from a circle's center. GetBoundingRect returns the axis-aligned
 * box of the two points. SetData and GetData convert the points to and from a fixed-size binary
 * line record.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using MVD.Internal.Comm;
using MVD.VMSDK.Comm;

namespace VisionDesigner
{
    /// <summary>
    /// 线段类
    /// </summary>
    [Serializable]
    public class CMvdLineSegmentF : CMvdShape
    {
        /* 成员变量 */
        private MVD_POINT_F stStartPoint;			// 线段起点
        private MVD_POINT_F stEndPoint;				// 线段终点
        /// <summary>
        /// Holds only the result of the last Angle read; the copy constructors copy it, but every
        /// read overwrites it.
        /// </summary>
        private float fAngle;						// 线段角度
        private MVD_LINE_ARROW_TYPE enArrowType;	// 线箭头类型
        private MVD_LINE_THROUGH_TYPE enThroughType; // 线段贯穿类型
        /// <summary>
        /// Builds a zero-length segment at the origin with no arrow and no through type.
        /// </summary>
        internal CMvdLineSegmentF()
        {
            /* 初始化线段 */
            stStartPoint.fX = 0;
            stStartPoint.fY = 0;
            stEndPoint.fX = 0;
            stEndPoint.fY = 0;
            fAngle = 0;
            enArrowType = MVD_LINE_ARROW_TYPE.MVD_LINE_ARROW_NONE;
            /* 初始化Shape类 */
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_LINE;
            enThroughType = MVD_LINE_THROUGH_TYPE.MVD_LINE_THROUGH_NONE;
        }

        /// <summary>
        /// 构造线段实例（含参构造）
        /// </summary>
        /// <param name="stStartPoint">起点坐标</param>
        /// <param name="stEndPoint">终点坐标</param>
        public CMvdLineSegmentF(MVD_POINT_F stStartPoint, MVD_POINT_F stEndPoint)
        {
            /* 初始化线段 */
            this.StartPoint = stStartPoint;
            this.EndPoint = stEndPoint;
            fAngle = 0;
            enArrowType = MVD_LINE_ARROW_TYPE.MVD_LINE_ARROW_NONE;
            /* 初始化Shape类 */
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_LINE;
            enThroughType = MVD_LINE_THROUGH_TYPE.MVD_LINE_THROUGH_NONE;
        }

        /// <summary>
        /// 构造线段实例(浅克隆)
        /// </summary>
        /// <param name="refShape">Shape类实例(引用)</param>
        public CMvdLineSegmentF(CMvdShape refShape)
        {
            /* 类型校验 */
            if (MVD_SHAPE_TYPE.MVD_SHAPE_LINE != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERROR_SHAPE_TYPE_NOT_SUPPORT);
            }

            /* 初始化Shape类 */
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_LINE;
            this.ShapeName = refShape.ShapeName;
            this.BorderWidth = refShape.BorderWidth;
            this.BorderStyle = refShape.BorderStyle;
            this.BorderColor = refShape.BorderColor;
            this.Interaction = refShape.Interaction;
            /* 初始化线段 */
            CMvdLineSegmentF refLine = (CMvdLineSegmentF)refShape;
            this.StartPoint = refLine.StartPoint;
            this.EndPoint = refLine.EndPoint;
            // The cached angle is copied, but the next Angle read replaces it with a value
            // computed from the points.
            fAngle = refLine.fAngle;
            enArrowType = refLine.enArrowType;
            this.enThroughType = refLine.enThroughType;

        }

        /// <summary>
        /// 构造线段实例(克隆)
        /// </summary>
        /// <param name="refLine">线段实例(引用)</param>
        public CMvdLineSegmentF(CMvdLineSegmentF refLine)
        {
            /* 初始化Shape类 */
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_LINE;
            this.ShapeName = refLine.ShapeName;
            this.BorderWidth = refLine.BorderWidth;
            this.BorderStyle = refLine.BorderStyle;
            this.BorderColor = refLine.BorderColor;
            this.Interaction = refLine.Interaction;
            /* 初始化线段 */
            this.StartPoint = refLine.StartPoint;
            this.EndPoint = refLine.EndPoint;
            fAngle = refLine.fAngle;
            enArrowType = refLine.enArrowType;
            this.enThroughType = refLine.enThroughType;
        }

        /// <summary>
        /// 线段起点坐标
        /// </summary>
        public MVD_POINT_F StartPoint
        {
            get
            {
                return stStartPoint;
            }
            set
            {
                stStartPoint = value;
            }
        }

        /// <summary>
        /// 线段end点坐标
        /// </summary>
        public MVD_POINT_F EndPoint
        {
            get
            {
                return stEndPoint;
            }
            set
            {
                stEndPoint = value;
            }
        }

        /// <summary>
        /// 几何结构位置角度（相对于x轴）
        /// </summary>
        public float Angle
        {
            // Recomputed from the current points on every read, so it follows StartPoint and
            // EndPoint; a zero-length segment reads as 0.
            get
            {
                //获取这条线相对于水平线的角度
                fAngle = CMvdMathTool.CalAngleP2P(StartPoint, EndPoint);
                //将角度限制在-180～180范围之内
                fAngle = fAngle > 180f ? fAngle - 360f : fAngle;
                // CalAngleP2P gives 0 up to below 360, and the fold above makes the result lie
                // above -180 and at most 180; for example, 315 becomes -45.
                return fAngle;
            }
        }

        /// <summary>
        /// 线段箭头类型
        /// </summary>
        public MVD_LINE_ARROW_TYPE ArrowType
        {
            get
            {
                return enArrowType;
            }
            set
            {
                // The check relies on numeric enum order, so every value from NONE to SEGMENT
                // passes.
                if (value < MVD_LINE_ARROW_TYPE.MVD_LINE_ARROW_NONE
                    || value > MVD_LINE_ARROW_TYPE.MVD_LINE_ARROW_SEGMENT)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR);
                }
                enArrowType = value;
            }
        }

        /// <summary>
        /// 线段贯穿方向
        /// </summary>
        public MVD_LINE_THROUGH_TYPE ThroughType
        {
            get
            {
                return enThroughType;
            }
            set
            {
                // Likewise accepts every numeric value from NONE to ROW inclusive.
                if (value < MVD_LINE_THROUGH_TYPE.MVD_LINE_THROUGH_NONE || value > MVD_LINE_THROUGH_TYPE.MVD_LINE_THROUGH_ROW)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR);
                }
                enThroughType = value;
            }
        }

        /// <summary>
        /// 克隆线段实例
        /// </summary>
        /// <returns>线段实例副本(深克隆)</returns>
        public object Clone()
        {
            // Copies all fields into a new object of the same runtime type: the two points, the
            // cached angle and both enums.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// 计算点到线段的距离
        /// </summary>
        /// <param name="stPoint">输入点</param>
        /// <returns>相对于输入点的距离大小</returns>
        public override float Measure(MVD_POINT_F stPoint)
        {
            // The distance is to the infinite line through the end points and is not limited to
            // the segment. For a segment from (0,0) to (0,10), the point (0,50) measures 0.
            return CMvdMathTool.CalcDistP2L(stPoint, stStartPoint, stEndPoint);
        }

        /// <summary>
        /// 计算Shape与自身的距离
        /// </summary>
        /// <param name="stShape">输入的Shape类地址</param>
        /// <returns>Shape类与自身的距离</returns>
        public override float Measure(CMvdShape stShape)
        {
            if (stShape == null)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE,
                                       MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR,
                                       "Input shape can not be null.");
            }
            CMvdLineSegmentF stLine;
            CMvdCircleF stCircle;
            switch (stShape.ShapeType)
            {
                case MVD_SHAPE_TYPE.MVD_SHAPE_LINE:
                    // If an object tagged as a line is not this class, as yields null, and the
                    // member access on the next line throws NullReferenceException.
                    stLine = stShape as CMvdLineSegmentF;
                    // Averages the four distances from each segment's end points to the other's
                    // line. Two parallel horizontal segments at y 0 and y 3 give 3.
                    return CMvdMathTool.CalcDistL2L(this.stStartPoint, this.stEndPoint, stLine.stStartPoint, stLine.stEndPoint);
                case MVD_SHAPE_TYPE.MVD_SHAPE_CIRCLE:
                    stCircle = stShape as CMvdCircleF;
                    // Only the circle's center is used; its radius does not enter the result.
                    return CMvdMathTool.CalcDistP2L(stCircle.Center, this.stStartPoint, this.stEndPoint);
                // Any other type, including ellipse and caliper, is rejected.
                default:
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE,
                                           MVD_ERROR_CODE.MVD_ERROR_SHAPE_NOT_SUPPORT,
                                           "Current shape type is not supported to measure.");
            }
        }

        /// <summary>
        /// 获取外界矩形
        /// </summary>
        /// <returns>外界矩形</returns>
        public override MVD_RECT_F GetBoundingRect()
        {
            float fTmpMinX = 0.0f;
            float fTmpMaxX = 0.0f;
            float fTmpMinY = 0.0f;
            float fTmpMaxY = 0.0f;

            // Example: start (4,9) and end (1,2) give x 1, y 2, width 3 and height 7; a horizontal
            // or vertical segment gives zero height or width.
            fTmpMinX = Math.Min(this.stStartPoint.fX, this.stEndPoint.fX);
            fTmpMaxX = Math.Max(this.stStartPoint.fX, this.stEndPoint.fX);

            fTmpMinY = Math.Min(this.stStartPoint.fY, this.stEndPoint.fY);
            fTmpMaxY = Math.Max(this.stStartPoint.fY, this.stEndPoint.fY);

            MVD_RECT_F rtTmpBoundingRect = new MVD_RECT_F();
            rtTmpBoundingRect.fX = fTmpMinX;
            rtTmpBoundingRect.fY = fTmpMinY;
            rtTmpBoundingRect.fWidth = fTmpMaxX - fTmpMinX;
            rtTmpBoundingRect.fHeight = fTmpMaxY - fTmpMinY;

            return rtTmpBoundingRect;
        }

        /// <summary>
        /// 根据经通讯协议发送的shape的数据来设定shape参数
        /// </summary>
        /// <param name="data">通讯协议定义的结构体，以byte[]形式传入，长度按所传入结构体长度字节数</param>
        public override unsafe void SetData(byte[] data)
        {
            // The length check keeps PtrToStructure below inside the array; bytes beyond one
            // record are ignored.
            if (data == null || data.Length < Marshal.SizeOf(typeof(LineComm)))
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_COMM, MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR, "Data is not correct.");
            }
            fixed (byte* buf = data)
            {
                LineComm stComm = (LineComm)Marshal.PtrToStructure((IntPtr)buf, typeof(LineComm));

                if (COMM_BASE_DATA_TYPE.COMM_GRAP_TYPE_LINE != stComm.headComm.Type)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_COMM, MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR, "Type is not supported!");
                }

                // The fields are written directly, with no validation. The record's Angle value is
                // not read, because Angle is always derived from the points.
                this.stStartPoint.fX = stComm.dataComm.StartPoint.X;
                this.stStartPoint.fY = stComm.dataComm.StartPoint.Y;
                this.stEndPoint.fX = stComm.dataComm.EndPoint.X;
                this.stEndPoint.fY = stComm.dataComm.EndPoint.Y;
            }
        }

        /// <summary>
        /// 获取根据通讯协议组合出来的Shape的数据，可根据传出的数据再发送至三方设备使用
        /// </summary>
        /// <returns>通讯协议定义的结构体，以byte[]形式传出，长度按传出的byte[]长度</returns>
        public override byte[] GetData()
        {
            IntPtr ptr = IntPtr.Zero;
            try
            {
                int len = Marshal.SizeOf(typeof(LineComm));
                byte[] buf = new byte[len];
                ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(LineComm)));
                LineComm stComm = new LineComm();
                stComm.headComm.Version = COMM_DATA_VERSION_INFO.COMM_DATA_VERSION_440;
                stComm.headComm.Source = COMM_DATA_SOURCE_INFO.COMM_DATA_SOURCE_MVDSDK;
                stComm.headComm.Type = COMM_BASE_DATA_TYPE.COMM_GRAP_TYPE_LINE;
                // The angle written is the folded -180..180 value, derived from the current
                // points.
                stComm.dataComm.Angle = this.Angle;
                stComm.dataComm.StartPoint.X = this.StartPoint.fX;
                stComm.dataComm.StartPoint.Y = this.StartPoint.fY;
                stComm.dataComm.EndPoint.X = this.EndPoint.fX;
                stComm.dataComm.EndPoint.Y = this.EndPoint.fY;
                Marshal.StructureToPtr(stComm, ptr, false);
                Marshal.Copy(ptr, buf, 0, Marshal.SizeOf(typeof(LineComm)));
                return buf;
            }
            finally
            {
                // The buffer is freed on both the return path and any marshaling exception.
                if (IntPtr.Zero != ptr)
                {
                    Marshal.FreeHGlobal(ptr);
                    ptr = IntPtr.Zero;
                }
            }
        }
    }
}

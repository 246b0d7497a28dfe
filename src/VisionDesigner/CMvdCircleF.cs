/*
 * Models a circle by center and non-negative radius. Constructors and the Radius setter reject
 * negative radii, and GetBoundingRect returns the axis-aligned square around the circle. Measure
 * returns distances from the center through CMvdMathTool, to a point, a line segment or another
 * circle's center; other shape types throw MVD_ERR_NOT_SUPPORT. SetData reads a CircleComm
 * structure from a byte buffer and GetData writes one with the circle tag, so GetData output can
 * be passed to SetData.
 */
using System;
using System.Runtime.InteropServices;
using MVD.VMSDK.Comm;
using MVD.Internal.Comm;

namespace VisionDesigner
{
    /// <summary>
    /// 圆类图形
    /// </summary>
    [Serializable]
    public class CMvdCircleF : CMvdShape
    {
        MVD_POINT_F stCenter;
        float fRadius;

        internal CMvdCircleF()
            : base()
        {
            stCenter.fX = 0.0f;
            stCenter.fY = 0.0f;
            fRadius = 0.0f;
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_CIRCLE_F;
        }

        /// <summary>
        /// 圆类构造函数
        /// </summary>
        /// <param name="stCenter">圆心坐标</param>
        /// <param name="fRadius">半径(大于等于0)</param>
        public CMvdCircleF(MVD_POINT_F stCenter, float fRadius)
            : base()
        {
            // Zero is accepted, giving a circle collapsed to its center.
            if (fRadius < 0)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
            }

            this.stCenter = stCenter;
            this.fRadius = fRadius;

            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_CIRCLE_F;
        }

        /// <summary>
        /// 圆类构造函数
        /// </summary>
        /// <param name="refShape">形状类对象</param>
        public CMvdCircleF(CMvdShape refShape)
            : base()
        {
            // The tag is compared before the cast, so another shape type raises
            // MVD_ERR_WRONG_SHAPETYPE. Geometry is then copied from the fields without rechecking.
            if (MVD_SHAPE_TYPE.MVD_SHAPE_CIRCLE_F != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_WRONG_SHAPETYPE);
            }

            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_CIRCLE_F;
            ShapeName = refShape.ShapeName;
            BorderWidth = refShape.BorderWidth;
            BorderStyle = refShape.BorderStyle;
            BorderColor = refShape.BorderColor;
            FillColor = refShape.FillColor;
            Interaction = refShape.Interaction;

            CMvdCircleF refCircle = (CMvdCircleF)refShape;
            stCenter = refCircle.stCenter;
            fRadius = refCircle.fRadius;

        }

        /// <summary>
        /// Copies style and geometry from another circle. The parameter type already guarantees a
        /// circle, so no tag check is made.
        /// </summary>
        public CMvdCircleF(CMvdCircleF refCircle)
        {
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_CIRCLE_F;
            ShapeName = refCircle.ShapeName;
            BorderWidth = refCircle.BorderWidth;
            BorderStyle = refCircle.BorderStyle;
            BorderColor = refCircle.BorderColor;
            FillColor = refCircle.FillColor;

            stCenter = refCircle.stCenter;
            fRadius = refCircle.fRadius;

            BorderColor = refCircle.BorderColor;
            Interaction = refCircle.Interaction;
        }



        /// <summary>
        /// 获取/设置图形中心
        /// </summary>
        public MVD_POINT_F Center
        {
            get
            {
                return stCenter;
            }
            set
            {
                stCenter = value;
            }
        }

        /// <summary>
        /// 获取/设置圆的半径
        /// </summary>
        public float Radius
        {
            get
            {
                return fRadius;
            }
            set
            {
                // Zero passes. A negative value such as -0.5 throws and keeps the old radius.
                if (value < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
                }

                fRadius = value;
            }
        }

        /// <summary>
        /// 克隆接口
        /// </summary>
        /// <returns>返回克隆对象</returns>
        public object Clone()
        {
            // Shallow copy through MemberwiseClone. No constructor or setter runs on the copy.
            return MemberwiseClone();
        }
        /// <summary>
        /// 计算图形到指定点的距离，只支持部分图形计算距离
        /// </summary>
        /// <param name="stPoint">指定点</param>
        /// <returns>计算的距离值</returns>
        public override float Measure(MVD_POINT_F stPoint)
        {
            // Measures to the center, not the circumference. A point 3 units from the center of a
            // radius-5 circle gives 3, not 2.
            return CMvdMathTool.CalcDistP2P(stPoint, Center);
        }

        /// <summary>
        /// 计算点到指定图形的距离，只支持部分图形计算距离
        /// </summary>
        /// <param name="stShape">指定图形</param>
        /// <returns>计算的距离值</returns>
        public override float Measure(CMvdShape stShape)
        {
            // A null argument throws MVD_ERR_NULL_POINTER before its type is read.
            if (stShape == null)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_NULL_POINTER, "Input shape can not be null.");
            }

            switch (stShape.ShapeType)
            {
                // CalcDistP2L gets this circle's center and the segment's two end points; the
                // radius is not subtracted.
                case MVD_SHAPE_TYPE.MVD_SHAPE_LINESEG_F:
                    CMvdLineSegmentF lineSeg = stShape as CMvdLineSegmentF;
                    return CMvdMathTool.CalcDistP2L(Center, lineSeg.StartPoint, lineSeg.EndPoint);
                // Center-to-center distance with both radii ignored. Circles centered at (0,0) and
                // (3,4) give 5 whatever their radii.
                case MVD_SHAPE_TYPE.MVD_SHAPE_CIRCLE_F:
                    CMvdCircleF refCircle = stShape as CMvdCircleF;
                    return CMvdMathTool.CalcDistP2P(refCircle.Center, Center);
                default:
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_NOT_SUPPORT, "Current shape type is not supported to measure.");
            }
        }

        /// <summary>
        /// 获取外接矩形 
        /// </summary>
        /// <returns>返回的外接矩形</returns>
        public override MVD_RECT_F GetBoundingRect()
        {
            // For example, center (10, 20) with radius 5 gives x 5, y 15, width 10, height 10.
            // Radius 0 gives a zero-size rectangle at the center.
            return new MVD_RECT_F() { fX = stCenter.fX - fRadius, fY = stCenter.fY - fRadius, fWidth = 2 * fRadius, fHeight = 2 * fRadius };
        }

        public override unsafe void SetData(byte[] data)
        {
            // Short buffers are rejected with MVD_ERR_NULL_POINTER even when not null. Longer ones
            // are read from the start and the rest ignored.
            if (data == null || data.Length < Marshal.SizeOf(typeof(CircleComm)))
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERR_NULL_POINTER, "Data is not correct.");
            }

            fixed (byte* pBuffer = data)
            {
                CircleComm circle = (CircleComm)Marshal.PtrToStructure((IntPtr)pBuffer, typeof(CircleComm));

                // Only the circle tag is accepted, and nothing is changed before this check.
                if (COMM_BASE_DATA_TYPE.COMM_GRAP_TYPE_CIRCLE != circle.headComm.Type)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERR_NULL_POINTER, "Type is not supported!");
                }

                MVD_POINT_F stCenter = new MVD_POINT_F(){fX= circle.dataComm.CenterPoint.X, fY= circle.dataComm.CenterPoint.Y};
                // The radius passes through the Radius setter, so a negative stored radius throws.
                // Center is set first and keeps the buffer's value in that case.
                this.Center = stCenter;
                this.Radius = circle.dataComm.Radius;
            }

        }

        public override byte[] GetData()
        {

            IntPtr ptr = IntPtr.Zero;
            try
            {
                // The managed array and the unmanaged block share CircleComm's marshalled size, so
                // Marshal.Copy fills the array exactly.
                int nSize = Marshal.SizeOf(typeof(CircleComm));
                byte[] byData = new byte[nSize];

                ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CircleComm)));
                CircleComm refComm = new CircleComm();
                refComm.headComm.Version = COMM_DATA_VERSION_INFO.COMM_DATA_VERSION_440;
                refComm.headComm.Source = COMM_DATA_SOURCE_INFO.COMM_DATA_SOURCE_MVDSDK;
                refComm.headComm.Type = COMM_BASE_DATA_TYPE.COMM_GRAP_TYPE_CIRCLE;
                refComm.dataComm.CenterPoint.X = this.Center.fX;
                refComm.dataComm.CenterPoint.Y = this.Center.fY;
                refComm.dataComm.Radius = this.Radius;

                // fDeleteOld is false since the new block holds no earlier structure to release.
                Marshal.StructureToPtr(refComm, ptr, false);
                Marshal.Copy(ptr, byData, 0, Marshal.SizeOf(typeof(CircleComm)));

                return byData;
            }
            finally
            {
                // The unmanaged block is freed here whether marshalling succeeds or throws.
                if (IntPtr.Zero != ptr)
                {
                    Marshal.FreeHGlobal(ptr);
                    ptr = IntPtr.Zero;
                }
            }
        }
    }
}

/*
 * Holds an ellipse as a center point, two non-negative axis lengths and an angle in -180..180. The
 * parameterized constructor and the property setters enforce those ranges. Both copy constructors
 * copy the base-shape style settings and then the ellipse fields; the overload that takes any
 * shape checks its type tag first. SetData reads a fixed-size binary record, checks its type tag
 * and passes each value through the validating properties. GetData builds the same record from the
 * properties and returns it as a byte array.
 */
using System;
using System.Runtime.InteropServices;
using MVD.VMSDK.Comm;

namespace VisionDesigner
{
    /// <summary>
    /// 椭圆Shape类
    /// </summary>
    [Serializable]
    public class CMvdEllipseF : CMvdShape, ICloneable
    {
        /* 成员变量 */
        private MVD_POINT_F _stCenter;	// 椭圆中心
        private float _fMajorAxis;		// 长轴
        private float _fMinorAxis;		// 短轴
        private float _fAngle;			// 角度

        /// <summary>
        /// Leaves every ellipse value at zero and sets only the type tag on the base shape.
        /// </summary>
        internal CMvdEllipseF()
        {
            /* 初始化椭圆 */
            _stCenter.fX = 0;
            _stCenter.fY = 0;
            _fMajorAxis = 0;
            _fMinorAxis = 0;
            _fAngle = 0;
            /* 初始化基类 */
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_ELLIPSE;
        }

        /// <summary>
        /// 构造椭圆实例(含参构造)
        /// </summary>
        /// <param name="stCenter">中心点坐标</param>
        /// <param name="fMajorAxis">长轴</param>
        /// <param name="fMinorAxis">短轴</param>
        public CMvdEllipseF(MVD_POINT_F stCenter, float fMajorAxis, float fMinorAxis)
        {
            /* 检查数据的合法性 */
            if (fMajorAxis < 0 || fMinorAxis < 0)
            {
                // Only negative lengths are rejected, so a zero axis, which flattens the ellipse
                // to a segment or a point, is accepted.
                throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID);
            }

            /* 初始化椭圆 */
            _stCenter = stCenter;
            _fMajorAxis = fMajorAxis;
            _fMinorAxis = fMinorAxis;
            // No angle is taken here, so every ellipse built this way starts unrotated until Angle
            // is set.
            _fAngle = 0;
            /* 初始化基类 */
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_ELLIPSE;
        }

        /// <summary>
        /// 构造椭圆实例(浅克隆)
        /// </summary>
        /// <param name="refShape">Shape类实例(引用)</param>
        public CMvdEllipseF(CMvdShape refShape)
        {
            /* 类型校验 */
            if (MVD_SHAPE_TYPE.MVD_SHAPE_ELLIPSE != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERROR_SHAPE_TYPE_NOT_SUPPORT);
            }

            /* 初始化基类 */
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_ELLIPSE;
            this.ShapeName = refShape.ShapeName;
            this.BorderWidth = refShape.BorderWidth;
            this.BorderStyle = refShape.BorderStyle;
            this.BorderColor = refShape.BorderColor;
            this.FillColor = refShape.FillColor;
            this.Interaction = refShape.Interaction;
            /* 初始化椭圆 */
            CMvdEllipseF refEllipse = (CMvdEllipseF)refShape;
            // Private fields are assigned directly, so the setter range checks are not run for the
            // copied values.
            _stCenter = refEllipse._stCenter;
            _fMajorAxis = refEllipse._fMajorAxis;
            _fMinorAxis = refEllipse._fMinorAxis;
            _fAngle = refEllipse._fAngle;
        }

        /// <summary>
        /// 构造椭圆实例(克隆)
        /// </summary>
        /// <param name="refEllipse">椭圆实例(引用)</param>
        public CMvdEllipseF(CMvdEllipseF refEllipse)
        {
            /* 初始化基类 */
            this.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_ELLIPSE;
            this.ShapeName = refEllipse.ShapeName;
            this.BorderWidth = refEllipse.BorderWidth;
            this.BorderStyle = refEllipse.BorderStyle;
            this.BorderColor = refEllipse.BorderColor;
            this.FillColor = refEllipse.FillColor;
            this.Interaction = refEllipse.Interaction;
            /* 初始化椭圆 */
            _stCenter = refEllipse._stCenter;
            _fMajorAxis = refEllipse._fMajorAxis;
            _fMinorAxis = refEllipse._fMinorAxis;
            _fAngle = refEllipse._fAngle;
        }

        /// <summary>
        /// 克隆椭圆实例
        /// </summary>
        /// <returns>椭圆实例副本(深克隆)</returns>
        public object Clone()
        {
            // MemberwiseClone makes a new object of the same runtime type with every field copied,
            // including the center point and the three floats.
            return this.MemberwiseClone();
        }

        /* 属性 */
        /// <summary>
        /// 椭圆中心坐标
        /// </summary>
        public MVD_POINT_F Center
        {
            get
            {
                return _stCenter;

            }
            set
            {
                _stCenter = value;
            }
        }

        /// <summary>
        /// 椭圆长轴
        /// </summary>
        public float MajorAxis
        {
            get
            {
                return _fMajorAxis;

            }
            set
            {
                // Zero is allowed; a negative value throws and leaves the old length in place.
                if (value < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID);
                }
                _fMajorAxis = value;
            }
        }

        /// <summary>
        /// 椭圆短轴
        /// </summary>
        public float MinorAxis
        {
            get
            {
                return _fMinorAxis;

            }
            set
            {
                if (value < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID);
                }
                _fMinorAxis = value;
            }
        }

        /// <summary>
        /// 椭圆角度
        /// </summary>
        public float Angle
        {
            get
            {
                return _fAngle;

            }
            set
            {
                // Both limits are inclusive, so -180 and 180 are both accepted even though they
                // describe the same direction.
                if (value < -180 || value > 180)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_SHAPE, MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_INVALID);
                }
                _fAngle = value;
            }
        }

        /// <summary>
        /// 根据经通讯协议发送的shape的数据来设定shape参数
        /// </summary>
        /// <param name="data">通讯协议定义的结构体，以byte[]形式传入，长度按所传入结构体长度字节数</param>
        public override unsafe void SetData(byte[] data)
        {
            // The length check keeps PtrToStructure below from reading past the array; bytes
            // beyond one record are ignored.
            if (data == null || data.Length < Marshal.SizeOf(typeof(EllipseComm)))
            {
                throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_COMM, MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR, "Data is not correct.");
            }
            // Pinning stops the garbage collector from moving the array while its address is
            // handed to the marshaler.
            fixed (byte* buf = data)
            {
                EllipseComm stComm = (EllipseComm)Marshal.PtrToStructure((IntPtr)buf, typeof(EllipseComm));

                // The header tag must mark an ellipse record; a line record of sufficient length
                // is rejected here.
                if (COMM_BASE_DATA_TYPE.COMM_GRAP_TYPE_ELLIPSE != stComm.headComm.Type)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MVD_MODULE_COMM, MVD_ERROR_CODE.MVD_ERROR_SHAPE_PARAM_ERROR, "Type is not supported!");
                }

                MVD_POINT_F stCenter = new MVD_POINT_F();
                stCenter.fX = stComm.dataComm.CenterPoint.X;
                stCenter.fY = stComm.dataComm.CenterPoint.Y;
                // Values go through the properties in this order, so their range checks apply; an
                // out-of-range angle or a negative radius throws after the earlier properties have
                // already been updated.
                this.Center = stCenter;
                this.Angle = stComm.dataComm.Angle;
                // MajorRadius and MinorRadius are copied unchanged into MajorAxis and MinorAxis,
                // with no scaling.
                this.MajorAxis = stComm.dataComm.MajorRadius;
                this.MinorAxis = stComm.dataComm.MinorRadius;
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
                // The marshaled record size fixes the output length, so the returned array holds
                // exactly one record.
                int len = Marshal.SizeOf(typeof(EllipseComm));
                byte[] buf = new byte[len];
                // StructureToPtr can only write the marshaled layout to unmanaged memory, which is
                // then copied into the managed array.
                ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EllipseComm)));
                EllipseComm stComm = new EllipseComm();
                // The header records version, producer and shape kind, so that SetData on the
                // receiving side can check the type tag.
                stComm.headComm.Version = COMM_DATA_VERSION_INFO.COMM_DATA_VERSION_440;
                stComm.headComm.Source = COMM_DATA_SOURCE_INFO.COMM_DATA_SOURCE_MVDSDK;
                stComm.headComm.Type = COMM_BASE_DATA_TYPE.COMM_GRAP_TYPE_ELLIPSE;
                stComm.dataComm.CenterPoint.X = this.Center.fX;
                stComm.dataComm.CenterPoint.Y = this.Center.fY;
                stComm.dataComm.Angle = this.Angle;
                stComm.dataComm.MajorRadius = this.MajorAxis;
                stComm.dataComm.MinorRadius = this.MinorAxis;
                // Passing false skips releasing old contents at ptr, which fits memory that was
                // just allocated and never filled.
                Marshal.StructureToPtr(stComm, ptr, false);
                Marshal.Copy(ptr, buf, 0, Marshal.SizeOf(typeof(EllipseComm)));
                return buf;
            }
            finally
            {
                // The finally block frees the buffer both on return and when marshaling throws.
                if (IntPtr.Zero != ptr)
                {
                    Marshal.FreeHGlobal(ptr);
                    ptr = IntPtr.Zero;
                }
            }
        }
    }
}

/*
 * Models a coordinate-axes marker. It has an origin (CenterX, CenterY), X and Y axes of
 * non-negative length, a rotation angle limited to [-180, 180] degrees, and an arrow length. Apart
 * from CenterX and CenterY, each of its own properties validates its value, and the constructors
 * assign through these setters, so copied values are checked again. GetBoundingRect takes the
 * origin, both axis ends and the corner they span, rotates them about the origin when the angle is
 * not zero, and returns their bounds. Measure, SetData and GetData are not overridden and throw
 * the base not-supported error.
 */
using System;
using System.Collections.Generic;
using MVD.VMSDK.Comm;
using MVD.Internal.Comm;

namespace VisionDesigner
{
    /// <summary>
    /// 坐标系类
    /// </summary>
    [Serializable]
    public class CMvdCoordinateF : CMvdShape, ICloneable
    {
        /// <summary>
        /// Backing fields for the validated properties. GetBoundingRect and the private rotation
        /// helper read them directly.
        /// </summary>
        private float m_LengthXAxis;
        private float m_fLengthYAxis;
        private float m_fAngle;
        private float m_fArrowLength;
        /// <summary>
        /// Defaults go through the setters, except the arrow length, which is written straight to
        /// its field as 10.
        /// </summary>
        internal CMvdCoordinateF() : base()
        {
            this.CenterX = 0f;
            this.CenterY = 0f;
            this.LengthXAxis = 0f;
            this.LengthYAxis = 0f;
            this.Angle = 0f;
            this.m_fArrowLength = 10f;
            base.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_COORDINATE_F;
        }

        /// <summary>
        /// 坐标系构造函数
        /// </summary>
        /// <param name="fCenterX">中心点横坐标</param>
        /// <param name="fCenterY">中心点纵坐标</param>
        /// <param name="fLengthXAxis">X轴长度</param>
        /// <param name="fLengthYAxis">Y轴长度</param>
        public CMvdCoordinateF(float fCenterX, float fCenterY, float fLengthXAxis, float fLengthYAxis) : base()
        {
            // Negative axis lengths throw here, and the setters below apply the same rule. A new
            // coordinate always starts with angle 0 and arrow length 10.
            if (fLengthXAxis < 0)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
            }
            if (fLengthYAxis < 0)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
            }
            this.CenterX = fCenterX;
            this.CenterY = fCenterY;
            this.LengthXAxis = fLengthXAxis;
            this.LengthYAxis = fLengthYAxis;
            this.Angle = 0f;
            this.m_fArrowLength = 10f;
            base.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_COORDINATE_F;
        }

        /// <summary>
        /// 坐标系构造函数
        /// </summary>
        /// <param name="refShape">图形</param>
        public CMvdCoordinateF(CMvdShape refShape) : base()
        {
            // The tag is checked before the cast. Values then go through the setters, so an
            // out-of-range source value throws here.
            if (MVD_SHAPE_TYPE.MVD_SHAPE_COORDINATE_F != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_WRONG_SHAPETYPE);
            }

            base.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_COORDINATE_F;
            base.ShapeName = refShape.ShapeName;
            base.BorderWidth = refShape.BorderWidth;
            base.BorderStyle = refShape.BorderStyle;
            base.BorderColor = refShape.BorderColor;
            base.FillColor = refShape.FillColor;
            base.Interaction = refShape.Interaction;
            CMvdCoordinateF refCoordinate = (CMvdCoordinateF)refShape;
            this.CenterX = refCoordinate.CenterX;
            this.CenterY = refCoordinate.CenterY;
            this.LengthXAxis = refCoordinate.LengthXAxis;
            this.LengthYAxis = refCoordinate.LengthYAxis;
            this.Angle = refCoordinate.Angle;
            this.ArrowLength = refCoordinate.ArrowLength;
        }

        /// <summary>
        /// Same copy without the tag check; every value passes through its setter again.
        /// </summary>
        public CMvdCoordinateF(CMvdCoordinateF refCoordinate)
        {
            base.ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_COORDINATE_F;
            base.ShapeName = refCoordinate.ShapeName;
            base.BorderWidth = refCoordinate.BorderWidth;
            base.BorderStyle = refCoordinate.BorderStyle;
            base.BorderColor = refCoordinate.BorderColor;
            base.FillColor = refCoordinate.FillColor;
            base.Interaction = refCoordinate.Interaction;
            this.CenterX = refCoordinate.CenterX;
            this.CenterY = refCoordinate.CenterY;
            this.LengthXAxis = refCoordinate.LengthXAxis;
            this.LengthYAxis = refCoordinate.LengthYAxis;
            this.Angle = refCoordinate.Angle;
            this.ArrowLength = refCoordinate.ArrowLength;
        }

        /// <summary>
        /// 克隆接口
        /// </summary>
        /// <returns>返回克隆对象</returns>
        public object Clone()
        {
            // Implements ICloneable.Clone with a shallow MemberwiseClone, so no setter runs on the
            // copy.
            return base.MemberwiseClone();
        }

        // 获取外接矩形
        public override MVD_RECT_F GetBoundingRect()
        {
            float fMinX = 0f;
            float fMaxX = 0f;
            float fMinY = 0f;
            float fMaxY = 0f;
            List<MVD_POINT_F> list = new List<MVD_POINT_F>();
            // Origin, X-axis end, Y-axis end and far corner; the Y axis runs toward negative Y.
            // With no rotation, origin (100, 50) and lengths 40 and 30 give points (100,50),
            // (140,50), (100,20) and (140,20), and a 40-by-30 rectangle at (100, 20).
            list.Add(new MVD_POINT_F(this.CenterX, this.CenterY));
            list.Add(new MVD_POINT_F(this.CenterX + this.m_LengthXAxis, this.CenterY));
            list.Add(new MVD_POINT_F(this.CenterX, this.CenterY - this.m_fLengthYAxis));
            list.Add(new MVD_POINT_F(this.CenterX + this.m_LengthXAxis, this.CenterY - this.m_fLengthYAxis));
            // Angles within 0.0001 degrees of zero skip rotation and use the points as they are.
            if (Math.Abs(this.m_fAngle) > CMvdMathTool.MVD_FLOAT_EPS)
            {
                MVD_POINT_F stCenterPoint = new MVD_POINT_F( this.CenterX, this.CenterY);
                // Each point turns about the origin through CMvdMathTool.GetRotatePoint by
                // m_fAngle, so list[0], the origin itself, stays where it is.
                list[0] = CMvdMathTool.GetRotatePoint(list[0], stCenterPoint, this.m_fAngle);
                fMinX = fMaxX = list[0].fX;
                fMinY = fMaxY = list[0].fY;
                for (int i = 1; i < 4; i++)
                {
                    list[i] = CMvdMathTool.GetRotatePoint(list[i], stCenterPoint, this.m_fAngle);
                    fMinX = Math.Min(fMinX, list[i].fX);
                    fMaxX = Math.Max(fMaxX, list[i].fX);
                    fMinY = Math.Min(fMinY, list[i].fY);
                    fMaxY = Math.Max(fMaxY, list[i].fY);
                }
            }
            else
            {
                fMinX = fMaxX = list[0].fX;
                fMinY = fMaxY = list[0].fY;
                for (int i = 1; i < 4; i++)
                {
                    fMinX = Math.Min(fMinX, list[i].fX);
                    fMaxX = Math.Max(fMaxX, list[i].fX);
                    fMinY = Math.Min(fMinY, list[i].fY);
                    fMaxY = Math.Max(fMaxY, list[i].fY);
                }
            }
            // ArrowLength takes no part in these bounds.
            return new MVD_RECT_F() { fX = fMinX, fY = fMinY, fWidth = fMaxX - fMinX, fHeight = fMaxY - fMinY };
        }

        /// <summary>
        /// 中心点横坐标
        /// </summary>
        public float CenterX { get; set; }
        
        /// <summary>
        /// 中心点纵坐标
        /// </summary>
        public float CenterY { get; set; }

        /// <summary>
        /// X轴长度 输入不能小于0
        /// </summary>
        public float LengthXAxis
        {
            get
            {
                return this.m_LengthXAxis;
            }
            set
            {
                // Zero is allowed; a negative value throws and keeps the old length.
                if (value < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
                }
                this.m_LengthXAxis = value;
            }
        }

        /// <summary>
        /// Y轴长度 输入不能小于0
        /// </summary>
        public float LengthYAxis {
             get
             {
                 return this.m_fLengthYAxis;
             }
             set
             {
                 if (value < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
                }
                 this.m_fLengthYAxis = value;
            }
        }

        /// <summary>
        ///  角度-180-180 逆时针为正
        /// </summary>
        public float Angle {
            get
            {
                return this.m_fAngle;
            }
            set
            {
                // Both ends of [-180, 180] are accepted. A value such as 190 throws rather than
                // being wrapped to -170.
                if (value < -180f || value > 180f)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
                }
                this.m_fAngle = value;
            }
        }

        /// <summary>
        /// 箭头长度 输入不能小于0
        /// </summary>
        public float ArrowLength {
            get
            {
                return this.m_fArrowLength;
            }
            set
            {
                // Zero is allowed; a negative value throws and keeps the old arrow length.
                if (value < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
                }
                this.m_fArrowLength = value;
            }
        }

        /// <summary>
        /// Rotates a point about (CenterX, CenterY) by m_fAngle degrees with the standard rotation
        /// matrix, so positive angles turn +X toward +Y. For example, angle 90 maps (CenterX + 1,
        /// CenterY) to (CenterX, CenterY + 1).
        /// </summary>
        private MVD_POINT_F GetRotatePoint(MVD_POINT_F stSrcPoint)
        {
            MVD_POINT_F stDstPoint=new MVD_POINT_F(0f,0f);
            // theta holds the angle in radians.
            float theta = (this.m_fAngle / 180f) * Convert.ToSingle(System.Math.PI);
            stDstPoint.fX = Convert.ToSingle(((stSrcPoint.fX - CenterX) * Math.Cos(theta) - (stSrcPoint.fY - CenterY) * Math.Sin(theta)) + CenterX);
            stDstPoint.fY = Convert.ToSingle(((stSrcPoint.fX - CenterX) * Math.Sin(theta) + (stSrcPoint.fY - CenterY) * Math.Cos(theta)) + CenterY);

            return stDstPoint;
        }
    }
}

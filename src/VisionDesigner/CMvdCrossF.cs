/*
 * Models a cross marker by center, size and tilt angle in degrees. Size must be non-negative and
 * the angle within [-180, 180]; the public constructor and the CrossSize and Angle setters enforce
 * this, while Center is stored unchecked. Besides Clone it overrides none of the base operations,
 * so Measure, GetBoundingRect, SetData and GetData throw the base not-supported error.
 */
using System;
using MVD.VMSDK.Comm;
using MVD.Internal.Comm;

namespace VisionDesigner
{
    /// <summary>
    /// 十字类图形
    /// </summary>
    [Serializable]
    public class CMvdCrossF : CMvdShape
    {
        /// <summary>
        /// The constructors write these fields directly; only the properties validate.
        /// </summary>
        MVD_POINT_F m_stCenter;
        float m_fCrossSize;
        float m_fCrossAngle;

        /// <summary>
        /// The base constructor still runs implicitly, so style defaults are in place first. This
        /// constructor gives center at the origin, size 25 and no tilt, the same values as the
        /// optional parameters below.
        /// </summary>
        internal CMvdCrossF()
        {
            m_stCenter.fX = 0.0f;
            m_stCenter.fY = 0.0f;
            m_fCrossSize = 25.0f;
            m_fCrossAngle = 0.0f;
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_CROSS_F;
        }
        /// <summary>
        /// 十字类构造函数
        /// </summary>
        /// <param name="stCenter">圆心坐标</param>
        /// <param name="fCrossSize">十字大小，默认值为25</param>
        /// <param name="fCrossAngle">十字倾斜角度(-180-180)，默认值为0</param>
        public CMvdCrossF(MVD_POINT_F stCenter, float fCrossSize = 25.0f, float fCrossAngle = 0.0f)
        {
            // Size 0 passes. The optional parameters let callers supply only the center.
            if (fCrossSize < 0)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
            }
            if (fCrossAngle < -180 || fCrossAngle > 180)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
            }


            m_stCenter = stCenter;
            m_fCrossSize = fCrossSize;
            m_fCrossAngle = fCrossAngle;

            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_CROSS_F;
        }

        public CMvdCrossF(CMvdShape refShape)
        {
            // The tag is compared before the cast, so another shape type raises
            // MVD_ERR_WRONG_SHAPETYPE. Geometry fields are then copied directly without
            // rechecking.
            if (MVD_SHAPE_TYPE.MVD_SHAPE_CROSS_F != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_WRONG_SHAPETYPE);
            }

            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_CROSS_F;
            ShapeName = refShape.ShapeName;
            BorderWidth = refShape.BorderWidth;
            BorderStyle = refShape.BorderStyle;
            BorderColor = refShape.BorderColor;
            FillColor = refShape.FillColor;
            Interaction = refShape.Interaction;

            CMvdCrossF refCross = (CMvdCrossF)refShape;
            m_stCenter = refCross.m_stCenter;
            m_fCrossSize = refCross.m_fCrossSize;
            m_fCrossAngle = refCross.m_fCrossAngle;
        }

        /// <summary>
        /// Direct copy from another cross; the parameter type makes a tag check unnecessary.
        /// </summary>
        public CMvdCrossF(CMvdCrossF refCross)
        {
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_CROSS_F;
            ShapeName = refCross.ShapeName;
            BorderWidth = refCross.BorderWidth;
            BorderStyle = refCross.BorderStyle;
            BorderColor = refCross.BorderColor;
            FillColor = refCross.FillColor;
            Interaction = refCross.Interaction;

            m_stCenter = refCross.m_stCenter;
            m_fCrossSize = refCross.m_fCrossSize;
            m_fCrossAngle = refCross.m_fCrossAngle;
        }

        /// <summary>
        /// 设置图形中心
        /// </summary>
        public MVD_POINT_F Center
        {
            get
            {
                return m_stCenter;
            }
            set
            {
                m_stCenter = value;
            }
        }

        /// <summary>
        /// 十字大小 必须大于等于0
        /// </summary>
        public float CrossSize
        {
            get
            {
                return m_fCrossSize;
            }
            set
            {
                // Zero is allowed; a negative size throws and keeps the old one.
                if (value < 0)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
                }

                m_fCrossSize = value;
            }
        }

        /// <summary>
        /// 十字倾斜角度(-180-180)
        /// </summary>
        public float Angle
        {
            get
            {
                return m_fCrossAngle;
            }
            set
            {
                // Both limits are inclusive. An angle such as 200 throws rather than being wrapped
                // to -160.
                if (value < -180 || value > 180)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_DISPLAY, MVD_ERROR_CODE.MVD_ERR_OUTLIER_PARAM);
                }

                m_fCrossAngle = value;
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
    }
}

/*
 * Models a parallelogram by a center, two side lengths, a skew angle and an overall angle, and
 * computes its axis-aligned bounding rectangle. The constructors and property setters enforce the
 * same ranges: side lengths at least 0, skew from -90 to 90 and angle from -180 to 180, and they
 * throw MvdException otherwise. The copy constructors assign through the checking properties, so
 * copied values are checked again, while Clone copies fields directly. GetBoundingRect builds the
 * four vertices from the skew, passes them through CMvdMathTool.GetRotatePoint when Angle is
 * nonzero, and takes their extremes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MVD;
using MVD.VMSDK.Comm;

using MVD.Internal.Comm;
namespace VisionDesigner
{
    /// <summary>
    /// 描述一个平行四边形
    /// </summary>
    [Serializable]
    public class CMvdParallelogramF : CMvdShape
    {
        // 宽度边长
        private float m_fWSide;
        // 高度边长
        private float m_fHSide;
        // 平行四边形倾斜角
        private float m_fSkewAngle;
        // 平行四边形标称角
        private float m_fAngle;
        /*所有构造函数和复制构造函数均会改变ShapeType数据成员的值*/

        /// <summary>
        /// 无参构造函数
        /// </summary>
        internal CMvdParallelogramF() // 偏移距离都为0 矩形转换为平行四边形方便些
        {
            Center = new MVD_POINT_F(0.0f, 0.0f);
            // The chained assignments go through the setters; 0 passes the non-negative and range
            // checks, so this constructor cannot throw.
            WSide = HSide = 0.0f;
            Angle = SkewAngle = 0.0f;
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_PARALLELOGRAM;
        }

        /// <summary>
        /// 参数构造函数
        /// </summary>
        /// <param name="stCenter">中心点</param>
        /// <param name="fWSide">宽度边长</param>
        /// <param name="fHSide">高度边长</param>
        /// <param name="fSkewAngle">倾斜角</param>
        public CMvdParallelogramF(MVD_POINT_F stCenter, float fWSide, float fHSide,
                                    float fSkewAngle)
        {
            // These checks match the WSide, HSide and SkewAngle setters; a negative side or a skew
            // outside -90..90, such as 95, throws before any field is set.
            if (fWSide < 0.0f || fHSide < 0.0f)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SIZE_ILLEGAL);
            }
            if (fSkewAngle < -90.0f || fSkewAngle > 90.0f)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SIZE_ILLEGAL);
            }
            Center = stCenter;
            WSide = fWSide;
            HSide = fHSide;
            // This constructor takes no overall angle, so the shape starts unrotated; set Angle
            // afterwards to turn it.
            Angle = 0.0f;
            SkewAngle = fSkewAngle;
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_PARALLELOGRAM;
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="refShape"></param>
        public CMvdParallelogramF(CMvdShape refShape)
        {
            // Only the ShapeType tag is compared. A null refShape throws NullReferenceException
            // here, and a shape tagged as a parallelogram but of another class fails at the cast
            // below with InvalidCastException.
            if (MVD_SHAPE_TYPE.MVD_SHAPE_2D_PARALLELOGRAM != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SHAPETYPE_ERROR);
            }
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_PARALLELOGRAM;
            ShapeName = refShape.ShapeName;
            BorderWidth = refShape.BorderWidth;
            BorderStyle = refShape.BorderStyle;
            BorderColor = refShape.BorderColor;
            FillColor = refShape.FillColor;
            Interaction = refShape.Interaction;
            // The cast is needed only for the geometry; the style fields above are read through
            // the base-class view.
            CMvdParallelogramF refParal = (CMvdParallelogramF)refShape;

            Center = refParal.Center;
            WSide = refParal.WSide;
            HSide = refParal.HSide;
            SkewAngle = refParal.SkewAngle;
            Angle = refParal.Angle;
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="refParal"></param>
        public CMvdParallelogramF(CMvdParallelogramF refParal)
        {
            // The parameter is already typed, so no tag check is needed; a null argument throws
            // NullReferenceException.
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_PARALLELOGRAM;
            ShapeName = refParal.ShapeName;
            BorderWidth = refParal.BorderWidth;
            BorderStyle = refParal.BorderStyle;
            BorderColor = refParal.BorderColor;
            FillColor = refParal.FillColor;
            Interaction = refParal.Interaction;

            Center = refParal.Center;
            WSide = refParal.WSide;
            HSide = refParal.HSide;
            SkewAngle = refParal.SkewAngle;
            Angle = refParal.Angle;
        }

        /// <summary>
        /// 获取和设置平行四边形的中心点位置
        /// </summary>
        public MVD_POINT_F Center
        {
            get;
            set;
        }
        /// <summary>
        /// 获取和设置平行四边形的宽度边长
        /// </summary>
        public float WSide
        {
            get
            {
                return m_fWSide;
            }
            set
            {
                if (value < 0.0f)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SIZE_ILLEGAL);
                }
                m_fWSide = value;
            }
        }

        /// <summary>
        /// 获取和设置平行四边形的高度边长
        /// </summary>
        public float HSide
        {
            get
            {
                return m_fHSide;
            }
            set
            {
                if (value < 0.0f)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SIZE_ILLEGAL);
                }
                m_fHSide = value;
            }
        }

        /// <summary>
        /// 平行四边形的斜角(-90度到90度，0度为正矩形)
        /// </summary>
        public float SkewAngle
        {
            get
            {
                return m_fSkewAngle;
            }
            set
            {
                if (value < -90.0f || value > 90.0f)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SIZE_ILLEGAL);
                }
                m_fSkewAngle = value;
            }
        }
        /// <summary>
        /// 平行四边形的标称角(-180度到180度)
        /// </summary>
        public float Angle
        {
            get
            {
                return m_fAngle;
            }
            set
            {
                if (value < -180.0f || value > 180.0f)
                {
                    throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SIZE_ILLEGAL);
                }
                m_fAngle = value;
            }
        }

        /// <summary>
        /// 克隆当前实例的一个副本
        /// </summary>
        /// <returns>新对象</returns>
        public object Clone()
        {
            // MemberwiseClone copies every field, base-class fields included, without running the
            // property setters, and it returns object, so callers must cast to CMvdParallelogramF.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// 计算平行四边形的最小外包矩形
        /// </summary>
        /// <returns>外包矩形</returns>
        public override MVD_RECT_F GetBoundingRect()
        {
            // These zeros are overwritten by the first vertex below and never reach the result.
            float minX = 0, maxX = 0, minY = 0, maxY = 0;
            List<MVD_POINT_F> pts = new List<MVD_POINT_F>();


            // 计算平行四边形的四个顶点坐标
            double skewAngle = m_fSkewAngle / 180.0 * Math.PI;
            // fNewWSide is the horizontal span of the skewed shape and fNewHSide its vertical
            // span. With WSide 10, HSide 4 and SkewAngle 30, sin is 0.5 and cos is about 0.866,
            // which gives 12 and about 3.464. Math.Abs keeps the span positive for negative skews.
            float fNewWSide = m_fWSide + m_fHSide * Convert.ToSingle(Math.Abs(Math.Sin(skewAngle)));
            float fNewHSide = m_fHSide * Convert.ToSingle(Math.Cos(skewAngle));
            // The sign of the skew picks the direction the top edge leans. Continuing with 10, 4
            // and 30 and Center (0,0), the vertices are (-4,-1.732), (6,-1.732), (4,1.732) and
            // (-6,1.732), so the box spans x -6..6 and y -1.732..1.732.
            if (m_fSkewAngle > 0.0f)
            {
                pts.Add(new MVD_POINT_F(Center.fX + fNewWSide * 0.5f - m_fWSide, Center.fY - fNewHSide * 0.5f));
                pts.Add(new MVD_POINT_F(Center.fX + fNewWSide * 0.5f, Center.fY - fNewHSide * 0.5f));
                pts.Add(new MVD_POINT_F(Center.fX - fNewWSide * 0.5f + m_fWSide, Center.fY + fNewHSide * 0.5f));
                pts.Add(new MVD_POINT_F(Center.fX - fNewWSide * 0.5f, Center.fY + fNewHSide * 0.5f));
            }
            else
            {
                // For zero or negative skew the top edge starts at the left extreme. With
                // SkewAngle 0, fNewWSide equals WSide and the four points form a plain rectangle
                // centered on Center.
                pts.Add(new MVD_POINT_F(Center.fX - fNewWSide * 0.5f, Center.fY - fNewHSide * 0.5f));
                pts.Add(new MVD_POINT_F(Center.fX - fNewWSide * 0.5f + m_fWSide, Center.fY - fNewHSide * 0.5f));
                pts.Add(new MVD_POINT_F(Center.fX + fNewWSide * 0.5f, Center.fY + fNewHSide * 0.5f));
                pts.Add(new MVD_POINT_F(Center.fX + fNewWSide * 0.5f - m_fWSide, Center.fY + fNewHSide * 0.5f));
            }

            // Angles whose magnitude is 0.0001 or less skip the GetRotatePoint calls and use the
            // vertices as built; the two branches differ only in that step.
            if (Math.Abs(m_fAngle) > CMvdMathTool.MVD_FLOAT_EPS)
            {
                // Each vertex is replaced by GetRotatePoint's result for Center and Angle before
                // the extremes are taken, so the box is taken over the transformed points.
                pts[0] = CMvdMathTool.GetRotatePoint(pts[0], Center, m_fAngle);
                minX = maxX = pts[0].fX;
                minY = maxY = pts[0].fY;
                for (int i = 1; i < 4; i++)
                {
                    pts[i] = CMvdMathTool.GetRotatePoint(pts[i], Center, m_fAngle);
                    minX = Math.Min(minX, pts[i].fX);
                    maxX = Math.Max(maxX, pts[i].fX);
                    minY = Math.Min(minY, pts[i].fY);
                    maxY = Math.Max(maxY, pts[i].fY);
                }
            }
            else
            {
                minX = maxX = pts[0].fX;
                minY = maxY = pts[0].fY;
                for (int i = 1; i < 4; i++)
                {
                    minX = Math.Min(minX, pts[i].fX);
                    maxX = Math.Max(maxX, pts[i].fX);
                    minY = Math.Min(minY, pts[i].fY);
                    maxY = Math.Max(maxY, pts[i].fY);
                }
            }

            // Width and height are max minus min, so they are never negative; a shape with both
            // sides 0 yields a zero-size rectangle at Center.
            return new MVD_RECT_F() { fX = minX, fY = minY, fWidth = maxX - minX, fHeight = maxY - minY };
        }
    }
}

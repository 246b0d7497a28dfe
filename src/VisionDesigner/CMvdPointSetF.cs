/*
 * Holds an ordered, growable list of points and reports its bounding rectangle. Points are added,
 * inserted, read, replaced and removed by index; each index-taking method throws MvdException with
 * MVD_ERR_GRAPHICS_PARA_ILLEGAL when the index is out of range. The copy constructors and Clone
 * build a new list from the source but reject a source with no points, so a freshly constructed
 * empty set cannot be cloned. GetBoundingRect likewise needs at least one point.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MVD;
using MVD.VMSDK.Comm;
namespace VisionDesigner
{
    /// <summary>
    /// 描述一个点集
    /// </summary>
    [Serializable]
    public class CMvdPointSetF : CMvdShape
    {
        /// <summary>
        /// 点集支持的最大点的个数
        /// </summary>
        private const uint SET_MAX_POINT_COUNT = 10000;

        // 点数据列表
        private List<MVD_POINT_F> lPoints;

        public int PointsNum
        {
            get { return lPoints.Count(); }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy, so additions or edits made through it
        /// change this shape directly and skip the index checks of the methods below.
        /// </summary>
        public List<MVD_POINT_F> PointsList
        {
            get { return lPoints; }
        }

        /*所有构造函数和复制构造函数均会改变ShapeType数据成员的值*/

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public CMvdPointSetF()
        {
            // Starts empty; GetBoundingRect and the copy constructors throw until at least one
            // point is added.
            lPoints = new List<MVD_POINT_F>();
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_POINT_SET;
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="refShape">对象引用</param>
        public CMvdPointSetF(CMvdShape refShape)
        {
            // Only the ShapeType tag is compared. A null refShape throws NullReferenceException,
            // and an object tagged as a point set but of another class fails at the cast with
            // InvalidCastException.
            if (MVD_SHAPE_TYPE.MVD_SHAPE_2D_POINT_SET != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SHAPETYPE_ERROR);
            }
            CMvdPointSetF refPtSet = (CMvdPointSetF)refShape;
            if (refPtSet.lPoints.Count < 1)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_INSUFFICIENT_PARAMETER);
            }
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_POINT_SET;
            ShapeName = refShape.ShapeName;
            BorderWidth = refShape.BorderWidth;
            BorderStyle = refShape.BorderStyle;
            BorderColor = refShape.BorderColor;
            Interaction = refPtSet.Interaction;

            // new List copies the point entries into a separate list, so later adds or removals on
            // either set do not affect the other.
            lPoints = new List<MVD_POINT_F>(refPtSet.lPoints);
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="refPtSet">CMvdPointSetF对象引用</param>
        public CMvdPointSetF(CMvdPointSetF refPtSet)
        {
            if (refPtSet.lPoints.Count < 1)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_INSUFFICIENT_PARAMETER);
            }
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_POINT_SET;
            ShapeName = refPtSet.ShapeName;
            BorderWidth = refPtSet.BorderWidth;
            BorderStyle = refPtSet.BorderStyle;
            BorderColor = refPtSet.BorderColor;
            Interaction = refPtSet.Interaction;
            lPoints = new List<MVD_POINT_F>(refPtSet.lPoints);
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_POINT_SET;
        }

        ~CMvdPointSetF()
        {
            lPoints?.Clear();
        }

        /// <summary>
        /// 将点坐标添加到点集的末尾，指定添加点的平面坐标
        /// </summary>
        /// <param name="fX">X坐标值</param>
        /// <param name="fY">Y坐标值</param>
        public void AddPoint(float fX, float fY)
        {
            lPoints.Add(new MVD_POINT_F(fX, fY));
        }

        /// <summary>
        /// 将点坐标添加到点集的指定索引位置,坐标值以平面坐标数据描述
        /// </summary>
        /// <param name="fX">X坐标值</param>
        /// <param name="fY">Y坐标值</param>
        /// <param name="nIndex">指定索引位置</param>
        public void AddPoint(float fX, float fY, int nIndex)
        {
            // Unlike GetPoint and SetPoint, an index equal to Count is accepted here and appends
            // at the end; for a 3-point set, valid insert positions are 0 through 3.
            if (nIndex < 0 || nIndex > lPoints.Count())
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_PARA_ILLEGAL);
            }
            lPoints.Insert(nIndex, new MVD_POINT_F(fX, fY));
        }
        /// <summary>
        /// 获取点集的指定索引位置的点坐标,坐标值以平面坐标数据描述
        /// </summary>
        /// <param name="nIndex">指定索引位置</param>
        /// <returns>点集的指定索引位置的点坐标,坐标值以平面坐标数据描述</returns>
        public MVD_POINT_F GetPoint(int nIndex)
        {
            // Valid indices are 0 to Count-1; on an empty set every index throws.
            if (nIndex < 0 || nIndex >= lPoints.Count())
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_PARA_ILLEGAL);
            }
            return lPoints[nIndex];
        }
        /// <summary>
        /// 将点索引位置的顶点坐标从当前CMvdPointSetF对象中删除
        /// </summary>
        /// <param name="nIndex">点索引位置</param>
        public void RemovePoint(int nIndex)
        {
            if (nIndex < 0 || nIndex >= lPoints.Count())
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_PARA_ILLEGAL);
            }
            lPoints.RemoveAt(nIndex);
        }
        /// <summary>
        /// 设置点索引处的软件点坐标数据
        /// </summary>
        /// <param name="nIndex">指定的索引位置</param>
        /// <param name="dfX">X轴坐标</param>
        /// <param name="dfY">Y轴坐标</param>
        public void SetPoint(int nIndex, float dfX, float dfY)
        {
            if (nIndex < 0 || nIndex >= lPoints.Count())
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_PARA_ILLEGAL);
            }
            lPoints[nIndex] = new MVD_POINT_F(dfX, dfY);
        }

        /// <summary>
        /// 克隆当前实例的副本
        /// </summary>
        /// <returns>新的CMvdPointSetF对象实例</returns>
        public CMvdPointSetF Clone()
        {
            // Goes through the copy constructor, so cloning an empty set throws
            // MVD_ERR_GRAPHICS_INSUFFICIENT_PARAMETER.
            return new CMvdPointSetF(this);
        }

        /// <summary>
        /// 计算点集的最小外包矩形区域
        /// </summary>
        /// <returns>最小外包矩形</returns>
        public override MVD_RECT_F GetBoundingRect()
        {
            if (lPoints.Count == 0)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS,
                    MVD_ERROR_CODE.MVD_ERR_GRAPHICS_INSUFFICIENT_PARAMETER, "Pointset must have at least one point.");
            }

            float minX = 0, maxX = 0, minY = 0, maxY = 0;

            // Seeding from the first point instead of the zero defaults keeps the origin out of
            // the box, and revisiting that point in the loop changes nothing. For points (1,5) and
            // (4,2) the result is x 1, y 2, width 3, height 3; a single point gives a zero-size
            // rectangle at that point.
            minX = maxX = lPoints[0].fX;
            minY = maxY = lPoints[0].fY;
            foreach (MVD_POINT_F pt in lPoints)
            {
                minX = Math.Min(minX, pt.fX);
                maxX = Math.Max(maxX, pt.fX);
                minY = Math.Min(minY, pt.fY);
                maxY = Math.Max(maxY, pt.fY);
            }

            return new MVD_RECT_F() { fX = minX, fY = minY, fWidth = maxX - minX, fHeight = maxY - minY };
        }
    }
}

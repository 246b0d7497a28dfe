/*
 * Holds an open polyline as an ordered list of vertices and reports its bounding rectangle.
 * Vertices are appended, inserted, read, replaced and removed by index, with MvdException on a bad
 * index. The copy constructors, Clone and GetBoundingRect need at least two vertices. Copies get
 * their own list, while VertexList hands out the live one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MVD;
using MVD.VMSDK.Comm;
namespace VisionDesigner
{
    /// <summary>
    /// 描述一个折线段
    /// </summary>
    [Serializable]
    public class CMvdPolylineSegmentF : CMvdShape
    {
        // 顶点坐标列表
        private List<MVD_POINT_F> lVertices;

        public int VertexNum
        {
            get { return lVertices.Count(); }
        }

        /// <summary>
        /// Returns the internal list, not a copy, so changes made through it affect this polyline
        /// and skip the index checks.
        /// </summary>
        public List<MVD_POINT_F> VertexList
        {
            get { return lVertices; }
        }

        /*所有构造函数和复制构造函数均会改变ShapeType数据成员的值*/

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public CMvdPolylineSegmentF()
        {
            // Starts empty; at least two vertices are needed before Clone or GetBoundingRect
            // succeed.
            lVertices = new List<MVD_POINT_F>();
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_POLYLINE;
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="refShape">对象引用</param>
        public CMvdPolylineSegmentF(CMvdShape refShape)
        {
            // Only ShapeType is compared. A null refShape throws NullReferenceException, and a
            // different class tagged as a polyline fails at the cast with InvalidCastException.
            if (MVD_SHAPE_TYPE.MVD_SHAPE_2D_POLYLINE != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SHAPETYPE_ERROR);
            }
            CMvdPolylineSegmentF refPolyline = (CMvdPolylineSegmentF)refShape;
            // Two vertices is the minimum, one fewer than the polygon requires, and it matches the
            // check in GetBoundingRect.
            if (refPolyline.lVertices.Count < 2)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_INSUFFICIENT_PARAMETER);
            }
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_POLYLINE;
            ShapeName = refShape.ShapeName;
            BorderWidth = refShape.BorderWidth;
            BorderStyle = refShape.BorderStyle;
            BorderColor = refShape.BorderColor;
            FillColor = refShape.FillColor;
            Interaction = refShape.Interaction;

            // new List copies the entries, so edits to the copy leave the source unchanged.
            lVertices = new List<MVD_POINT_F>(refPolyline.lVertices);
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="refPolyline">CMvdPolylineSegmentF对象引用</param>
        public CMvdPolylineSegmentF(CMvdPolylineSegmentF refPolyline)
        {
            if (refPolyline.lVertices.Count < 2)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_INSUFFICIENT_PARAMETER);
            }
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_POLYLINE;
            ShapeName = refPolyline.ShapeName;
            BorderWidth = refPolyline.BorderWidth;
            BorderStyle = refPolyline.BorderStyle;
            BorderColor = refPolyline.BorderColor;
            FillColor = refPolyline.FillColor;
            Interaction = refPolyline.Interaction;
            lVertices = new List<MVD_POINT_F>(refPolyline.lVertices);
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~CMvdPolylineSegmentF()
        {
            lVertices?.Clear();
        }

        /// <summary>
        /// 将折线段顶点坐标添加到折线段的末尾，指定添加顶点的平面坐标
        /// </summary>
        /// <param name="fX">X坐标值</param>
        /// <param name="fY">Y坐标值</param>
        public void AddVertex(float fX, float fY)
        {
            lVertices.Add(new MVD_POINT_F(fX, fY));
        }
        /// <summary>
        /// 将折线段顶点坐标添加到指定索引位置,坐标值以平面坐标数据描述
        /// </summary>
        /// <param name="fX">X坐标值</param>
        /// <param name="fY">Y坐标值</param>
        /// <param name="nIndex">指定索引位置</param>
        public void AddVertex(float fX, float fY, int nIndex)
        {
            // An index equal to Count appends at the end; for two vertices, insert positions 0, 1
            // and 2 are valid.
            if (nIndex < 0 || nIndex > lVertices.Count())
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_PARA_ILLEGAL);
            }
            lVertices.Insert(nIndex, new MVD_POINT_F(fX, fY));
        }
        /// <summary>
        /// 获取折线段的指定索引位置的顶点坐标,坐标值以平面坐标数据描述
        /// </summary>
        /// <param name="nIndex">指定索引位置</param>
        /// <returns>折线段的指定索引位置的顶点坐标,坐标值以平面坐标数据描述</returns>
        public MVD_POINT_F GetVertex(int nIndex)
        {
            // Valid indices for reading, replacing and removing are 0 to Count-1.
            if (nIndex < 0 || nIndex >= lVertices.Count())
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_PARA_ILLEGAL);
            }
            return lVertices[nIndex];
        }
        /// <summary>
        /// 将折线段的顶点索引位置的顶点坐标从当前CMvdPolylineSegmentF对象中删除
        /// </summary>
        /// <param name="nIndex">顶点索引位置</param>
        public void RemoveVertex(int nIndex)
        {
            if (nIndex < 0 || nIndex >= lVertices.Count())
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_PARA_ILLEGAL);
            }
            // Removal is allowed down to zero vertices; after that, Clone and GetBoundingRect
            // throw until more vertices are added.
            lVertices.RemoveAt(nIndex);
        }
        /// <summary>
        /// 设置折线段的顶点索引处的软件点坐标数据
        /// </summary>
        /// <param name="nIndex">指定的索引位置</param>
        /// <param name="fX">X轴坐标</param>
        /// <param name="fY">Y轴坐标</param>
        public void SetVertex(int nIndex, float fX, float fY)
        {
            if (nIndex < 0 || nIndex >= lVertices.Count())
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_PARA_ILLEGAL);
            }
            lVertices[nIndex] = new MVD_POINT_F(fX, fY);
        }

        /// <summary>
        /// 克隆当前实例的副本
        /// </summary>
        /// <returns>新的CMvdPolylineSegmentF对象实例</returns>
        public CMvdPolylineSegmentF Clone()
        {
            // Uses the copy constructor, so a polyline with fewer than two vertices cannot be
            // cloned.
            return new CMvdPolylineSegmentF(this);
        }

        /// <summary>
        /// 计算折线段的最小外包矩形区域
        /// </summary>
        /// <returns>最小外包矩形</returns>
        public override MVD_RECT_F GetBoundingRect()
        {
            if (lVertices.Count < 2)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS,
                    MVD_ERROR_CODE.MVD_ERR_GRAPHICS_INSUFFICIENT_PARAMETER, "PolylineSegment must have at least two points.");
            }

            float minX = 0, maxX = 0, minY = 0, maxY = 0;

            // Starting from the first vertex keeps the zero initial values out of the result. For
            // (2,1), (5,7) and (3,4) the box is x 2, y 1, width 3, height 6.
            minX = maxX = lVertices[0].fX;
            minY = maxY = lVertices[0].fY;
            foreach (MVD_POINT_F pt in lVertices)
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

/*
 * Holds a polygon as an ordered list of vertices, gives its bounding rectangle and packs it into a
 * byte array in GetData. Vertices are edited by index with the same range checks as the other
 * list-based shapes. The copy constructors, Clone and GetBoundingRect need at least three vertices
 * and throw MvdException otherwise, while GetData packs whatever vertices exist, including none.
 * Copies get their own vertex list, but VertexList exposes the live one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using MVD;
using MVD.VMSDK.Comm;
namespace VisionDesigner
{
    /// <summary>
    /// 描述一个多边形
    /// </summary>
    [Serializable]
    public class CMvdPolygonF : CMvdShape
    {
        /// <summary>
        /// 多边形支持最大点个数
        /// </summary>
        private const uint MAX_NUM_VERTEX = 32;

        // 顶点坐标列表
        private List<MVD_POINT_F> lVertices;

        public int VertexNum
        {
            get { return lVertices.Count(); }
        }

        /// <summary>
        /// Returns the internal list itself, so edits made through it change this polygon and are
        /// not range checked.
        /// </summary>
        public List<MVD_POINT_F> VertexList
        {
            get { return lVertices; }
        }

        /*所有构造函数和复制构造函数均会改变ShapeType数据成员的值*/

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public CMvdPolygonF()
        {
            // Starts with no vertices; add at least three before cloning or asking for the
            // bounding rectangle.
            lVertices = new List<MVD_POINT_F>();
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_POLYGON;
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="refShape">对象引用</param>
        public CMvdPolygonF(CMvdShape refShape)
        {
            // Only ShapeType is compared. A null refShape throws NullReferenceException, and a
            // different class tagged as a polygon fails at the cast with InvalidCastException.
            if (MVD_SHAPE_TYPE.MVD_SHAPE_2D_POLYGON != refShape.ShapeType)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SHAPETYPE_ERROR);
            }
            CMvdPolygonF refPolygon = (CMvdPolygonF)refShape;
            // Fewer than three vertices is rejected here, the same minimum that GetBoundingRect
            // enforces.
            if (refPolygon.lVertices.Count < 3 )
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_INSUFFICIENT_PARAMETER);
            }
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_POLYGON;
            ShapeName = refShape.ShapeName;
            BorderWidth = refShape.BorderWidth;
            BorderStyle = refShape.BorderStyle;
            BorderColor = refShape.BorderColor;
            FillColor = refShape.FillColor;
            Interaction = refShape.Interaction;

            // Copies the vertex entries into a new list so the copy and the source can be edited
            // independently.
            lVertices = new List<MVD_POINT_F>(refPolygon.lVertices);
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="refPolygon">CMvdPolygonF对象引用</param>
        public CMvdPolygonF(CMvdPolygonF refPolygon)
        {
            if (refPolygon.lVertices.Count < 3)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_INSUFFICIENT_PARAMETER);
            }
            ShapeType = MVD_SHAPE_TYPE.MVD_SHAPE_2D_POLYGON;
            ShapeName = refPolygon.ShapeName;
            BorderWidth = refPolygon.BorderWidth;
            BorderStyle = refPolygon.BorderStyle;
            BorderColor = refPolygon.BorderColor;
            FillColor = refPolygon.FillColor;
            Interaction = refPolygon.Interaction;
            lVertices = new List<MVD_POINT_F>(refPolygon.lVertices);
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~CMvdPolygonF()
        {
            lVertices?.Clear();
        }

        /// <summary>
        /// 将多边形顶点坐标添加到多边形的末尾，指定添加顶点的平面坐标
        /// </summary>
        /// <param name="fX">X坐标值</param>
        /// <param name="fY">Y坐标值</param>
        public void AddVertex(float fX, float fY)
        {
            lVertices.Add(new MVD_POINT_F(fX, fY));
        }
        /// <summary>
        /// 将多边形顶点坐标添加到指定索引位置,坐标值以平面坐标数据描述
        /// </summary>
        /// <param name="fX">X坐标值</param>
        /// <param name="fY">Y坐标值</param>
        /// <param name="nIndex">指定索引位置</param>
        public void AddVertex(float fX, float fY, int nIndex)
        {
            // An index equal to Count appends; for a triangle, positions 0 through 3 are valid
            // inserts.
            if (nIndex < 0 || nIndex > lVertices.Count())
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_PARA_ILLEGAL);
            }
            lVertices.Insert(nIndex, new MVD_POINT_F(fX, fY));
        }
        /// <summary>
        /// 获取多边形的指定索引位置的顶点坐标,坐标值以平面坐标数据描述
        /// </summary>
        /// <param name="nIndex">指定索引位置</param>
        /// <returns>多边形的指定索引位置的顶点坐标,坐标值以平面坐标数据描述</returns>
        public MVD_POINT_F GetVertex(int nIndex)
        {
            if (nIndex < 0 || nIndex >= lVertices.Count())
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_PARA_ILLEGAL);
            }
            return lVertices[nIndex];
        }
        /// <summary>
        /// 将多边形的顶点索引位置的顶点坐标从当前CMvdPolygonF对象中删除
        /// </summary>
        /// <param name="nIndex">顶点索引位置</param>
        public void RemoveVertex(int nIndex)
        {
            if (nIndex < 0 || nIndex >= lVertices.Count())
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS, MVD_ERROR_CODE.MVD_ERR_GRAPHICS_PARA_ILLEGAL);
            }
            // Removal can leave fewer than three vertices; after that, Clone and GetBoundingRect
            // throw until vertices are added again.
            lVertices.RemoveAt(nIndex);
        }
        /// <summary>
        /// 设置多边形的顶点索引处的软件点坐标数据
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
        /// <returns>新的CMvdPolygonF对象实例</returns>
        public CMvdPolygonF Clone()
        {
            // Routes through the copy constructor, so the clone has its own vertex list and needs
            // at least three vertices.
            return new CMvdPolygonF(this);
        }

        /// <summary>
        /// 计算多边形的最小外包矩形区域
        /// </summary>
        /// <returns>最小外包矩形</returns>
        public override MVD_RECT_F GetBoundingRect()
        {
            if (lVertices.Count < 3)
            {
                throw new MvdException(MVD_MODULE_TYPE.MODULE_GRAPHICS,
                    MVD_ERROR_CODE.MVD_ERR_GRAPHICS_INSUFFICIENT_PARAMETER, "Polygon must have at least 3 vertices.");
            }

            float minX = 0, maxX = 0, minY = 0, maxY = 0;

            // Seeding from vertex 0 keeps the zero defaults out of the result. For vertices (0,0),
            // (4,0) and (2,3) the box is x 0, y 0, width 4, height 3.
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

        //序列化
        public override byte[] GetData()
        {
            // The buffer size is the HeadCommon size plus one int plus one PointFCommon per
            // vertex, each taken with Marshal.SizeOf.
            int nPoints = VertexNum;
            //大小为公共头+type+顶点个数+坐标 的数据块
            int theSize = Marshal.SizeOf(typeof(HeadCommon)) + Marshal.SizeOf(typeof(int)) + nPoints * Marshal.SizeOf(typeof(PointFCommon));
            byte[] byteDatas = new byte[theSize];
            // The first 16 bytes hold four ints: version, source, polygon type and vertex count.
            // Buffer.BlockCopy copies their in-memory bytes, so they are in the machine's native
            // byte order.
            int[] commArr = new int[4];
            commArr[0] = (int)COMM_DATA_VERSION_INFO.COMM_DATA_VERSION_440;
            commArr[1] = (int)COMM_DATA_SOURCE_INFO.COMM_DATA_SOURCE_MVDSDK;
            commArr[2] = (int)COMM_BASE_DATA_TYPE.COMM_GRAP_TYPE_POLYGON;
            commArr[3] = nPoints;
            Buffer.BlockCopy(commArr, 0, byteDatas, 0, 4 * Marshal.SizeOf(typeof(int)));

            // Coordinates are flattened as x0, y0, x1, y1 and so on; for 3 vertices that is 6
            // floats, or 24 bytes, copied from byte offset 16, right after the four ints.
            float[] coordsArr = new float[nPoints * 2];
            int count = 0;
            foreach (var pt in VertexList)
            {
                coordsArr[count++] = pt.fX;
                coordsArr[count++] = pt.fY;
            }
            // With no vertices the copy length is 0 and only the four header ints are written.
            Buffer.BlockCopy(coordsArr, 0, byteDatas, 4 * Marshal.SizeOf(typeof(int)), nPoints * 2 * Marshal.SizeOf(typeof(float)));

            return byteDatas;
        }

    }
}

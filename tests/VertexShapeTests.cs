/*
 * Runs a point set, a polyline and a polygon through insert, read, replace and remove by index. It
 * then checks their bounding boxes, clones, the polygon's GetData layout, and the error codes for
 * bad indexes, too few vertices and a wrong source shape. Each expected box comes from tracing the
 * list after its edits.
 */
using System;
using VisionDesigner;
using Xunit;

namespace VisionDesigner.Tests
{
    public class VertexShapeTests
    {
        [Fact]
        public void PointSetEditsByIndexAndBoundsWhatRemains()
        {
            var set = new CMvdPointSetF();
            set.AddPoint(1, 5);
            set.AddPoint(4, 2);
            // A third argument inserts at that index: 0 puts (-3,0) first and 3, equal to the
            // count, appends (9,9). After SetPoint and RemovePoint the list is (-3,0),(2,6),(4,2),
            // whose box spans x -3..4 and y 0..6.
            set.AddPoint(-3, 0, 0);
            set.AddPoint(9, 9, 3);
            set.SetPoint(1, 2, 6);
            set.RemovePoint(3);

            Assert.Equal(3, set.PointsNum);
            Check.Point(set.GetPoint(0), -3, 0);
            Check.Point(set.GetPoint(1), 2, 6);
            Check.Rect(set.GetBoundingRect(), -3, 0, 7, 6);
        }

        [Fact]
        public void PolylineEditsVerticesAndClonesItsOwnList()
        {
            var polyline = new CMvdPolylineSegmentF();
            polyline.AddVertex(2, 1);
            polyline.AddVertex(3, 4);
            polyline.AddVertex(5, 7, 1);
            polyline.SetVertex(2, 3, 5);

            // The vertices are now (2,1),(5,7),(3,5). The clone becomes (2,1),(3,5),(-1,-1) while
            // the original keeps its box 2,1,3,6, so edits to the clone do not reach the source.
            var clone = polyline.Clone();
            clone.RemoveVertex(1);
            clone.AddVertex(-1, -1);

            Check.Rect(polyline.GetBoundingRect(), 2, 1, 3, 6);
            Check.Point(polyline.GetVertex(1), 5, 7);
            Assert.Equal(3, clone.VertexNum);
            Check.Rect(clone.GetBoundingRect(), -1, -1, 4, 6);
        }

        [Fact]
        public void PolygonEditsVerticesAndPacksThemIntoGetData()
        {
            var polygon = new CMvdPolygonF();
            polygon.AddVertex(0, 0);
            polygon.AddVertex(4, 0);
            polygon.AddVertex(7, 7);
            polygon.AddVertex(2, 3, 2);
            polygon.RemoveVertex(3);

            // The list is now (0,0),(4,0),(2,3). GetData gives a 16-byte header whose int at
            // offset 12 is the vertex count, then 8 bytes per vertex as x then y floats, so offset
            // 24 is vertex 1's x and offset 36 is vertex 2's y.
            byte[] data = polygon.GetData();

            Check.Rect(polygon.GetBoundingRect(), 0, 0, 4, 3);
            Assert.Equal(16 + 3 * 8, data.Length);
            Assert.Equal(9, BitConverter.ToInt32(data, 8));
            Assert.Equal(3, BitConverter.ToInt32(data, 12));
            Assert.Equal(4f, BitConverter.ToSingle(data, 24));
            Assert.Equal(3f, BitConverter.ToSingle(data, 36));
            Assert.Equal(16, new CMvdPolygonF().GetData().Length);
        }

        [Fact]
        public void BadIndexesAreRefused()
        {
            var set = new CMvdPointSetF();
            var polyline = new CMvdPolylineSegmentF();
            var polygon = new CMvdPolygonF();
            set.AddPoint(0, 0);
            polyline.AddVertex(0, 0);
            polygon.AddVertex(0, 0);
            // Each shape holds one vertex: reading, replacing or removing at 1 or -1 is refused,
            // and inserting at 2 or -1 is refused.
            Action[] actions =
            {
                () => set.AddPoint(1, 1, 2), () => set.GetPoint(1), () => set.SetPoint(-1, 0, 0), () => set.RemovePoint(1),
                () => polyline.AddVertex(1, 1, -1), () => polyline.GetVertex(1), () => polyline.SetVertex(1, 0, 0), () => polyline.RemoveVertex(-1),
                () => polygon.AddVertex(1, 1, 2), () => polygon.GetVertex(-1), () => polygon.SetVertex(1, 0, 0), () => polygon.RemoveVertex(1),
            };

            foreach (Action action in actions)
            {
                Check.Throws(MVD_ERROR_CODE.MVD_ERR_GRAPHICS_PARA_ILLEGAL, action);
            }
        }

        [Fact]
        public void TooFewVerticesOrAnotherShapeCannotBeCopiedOrBounded()
        {
            var set = new CMvdPointSetF();
            var polyline = new CMvdPolylineSegmentF();
            var polygon = new CMvdPolygonF();
            polyline.AddVertex(0, 0);
            polygon.AddVertex(0, 0);
            polygon.AddVertex(1, 1);
            CMvdShape circle = new CMvdCircleF(new MVD_POINT_F(0, 0), 1);
            // Bounding, cloning and copying are refused with no points in the set, one polyline
            // vertex and two polygon vertices.
            Action[] tooFew =
            {
                () => set.GetBoundingRect(), () => set.Clone(), () => new CMvdPointSetF((CMvdShape)set),
                () => polyline.GetBoundingRect(), () => polyline.Clone(), () => new CMvdPolylineSegmentF((CMvdShape)polyline),
                () => polygon.GetBoundingRect(), () => polygon.Clone(), () => new CMvdPolygonF((CMvdShape)polygon),
            };

            foreach (Action action in tooFew)
            {
                Check.Throws(MVD_ERROR_CODE.MVD_ERR_GRAPHICS_INSUFFICIENT_PARAMETER, action);
            }
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SHAPETYPE_ERROR, () => new CMvdPointSetF(circle));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SHAPETYPE_ERROR, () => new CMvdPolylineSegmentF(circle));
            Check.Throws(MVD_ERROR_CODE.MVD_ERR_GRAPHICS_SHAPETYPE_ERROR, () => new CMvdPolygonF(circle));

            // The refused copies are finalized without a vertex list; that must not end the process.
            GC.Collect();
            // Waiting here runs those finalizers before the test returns, so a failure in them
            // shows up with this test.
            GC.WaitForPendingFinalizers();
        }
    }
}

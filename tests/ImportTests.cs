using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Interop;
using SelvatroToCivil3DIEPlugin;
using Xunit;
using static PellaNex.CSelvatroCivil3DImportWrapper;

namespace PellaNex.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test and calls Dispose after it. Every test therefore
    /// starts its own AutoCAD, drawing and session. Session handles still keep counting up across
    /// tests, because the stub keeps its sessions in a static table.
    /// </summary>
    public class ImportTests : IDisposable
    {
        /// <summary>
        /// Matches the signature of every *_GetObjectIdCollection wrapper, so their method groups
        /// can be passed to Ids and stored in one array.
        /// </summary>
        delegate void Collection(int hSession, out IEnumerator array);

        /// <summary>
        /// The constructor opens the drawing and the session under this same name, because the
        /// session looks the drawing up by name.
        /// </summary>
        const string DocumentName = "site.dwg";
        /// <summary>
        /// Field initializers run before the constructor body, so AutoCAD is already started and
        /// running when the drawing is opened.
        /// </summary>
        readonly AcadApplication acad = AcadApplication.Start();
        readonly AcadDocument drawing;
        /// <summary>
        /// The drawing's entities by handle, in the order they were added: two of each kind,
        /// with values that differ.
        /// </summary>
        readonly Dictionary<long, object> added = new Dictionary<long, object>();
        /// <summary>
        /// Returned by Session_Open and passed to every wrapper call.
        /// </summary>
        readonly int hSession;

        /// <summary>
        /// Both passes add the kinds in the same order, so handles run from 1 to 11 for i = 1 and
        /// from 12 to 22 for i = 2. For example, the points are 1 and 12, the polylines 3 and 14
        /// and the surfaces 10 and 21. Layers share this handle space with the entities.
        /// </summary>
        public ImportTests()
        {
            drawing = acad.Open(DocumentName);
            // Every value is built from i, which keeps the two entities of a kind apart, so a read
            // that returned the wrong one would fail its comparison.
            for (int i = 1; i <= 2; i++)
            {
                Add(new Point { name = "P" + i, layer_name = "L" + i, n = 100 + i, e = 200 + i, h = 300 + i, color = i });
                Add(new AeccPoint { name = "C" + i, layer_name = "L" + i, n = 110 + i, e = 210 + i, h = 310 + i, raw_description = "TREE " + i });
                // Only PL2 is 3D and only PL1 is closed. The first two vertices keep the default
                // bulge of 0, and the third has bulge 0.5 * i, which is 1.0 for PL2.
                Add(new Polyline { name = "PL" + i, layer_name = "L" + i, color = i, style = i + 1, width = i + 2, is3d = i == 2, is_closed = i == 1,
                    vertices = { Corner(10 * i), Corner(10 * i + 1), new Vertex(i, i, i, 0.5 * i) } });
                Add(new Layer { name = "L" + i, color = i, line_style = i + 1, line_width = i + 2, point_symbol = i + 3, area_fill_style = i + 4, area_transparency = i + 5, is_hidden = i == 2 });
                // The second face ends in i - 1, giving {3, 2, 1, 0} for M1 and {3, 2, 1, 1} for
                // M2, so the two meshes' faces differ.
                Add(new PolyFaceMesh { name = "M" + i, layer_name = "L" + i, color = i,
                    vertices = { Corner(20 * i), Corner(20 * i + 1), Corner(20 * i + 2), Corner(20 * i + 3) },
                    faces = { new Int16[] { 0, 1, 2, 3 }, new Int16[] { 3, 2, 1, (Int16)(i - 1) } } });
                // Exactly four corners, to match the fixed loop of four in the Face3D test.
                Add(new Face3D { name = "F" + i, layer_name = "L" + i, color = i,
                    corners = { Corner(30 * i), Corner(30 * i + 1), Corner(30 * i + 2), Corner(30 * i + 3) } });
                Add(new Arc { name = "A" + i, layer_name = "L" + i, center_n = 120 + i, center_e = 220 + i, center_h = 320 + i, start_angle = 0.1 * i, end_angle = 0.2 * i, radius = 5 * i, color = i, style = i + 1, width = i + 2 });
                Add(new Circle { name = "O" + i, layer_name = "L" + i, center_n = 130 + i, center_e = 230 + i, center_h = 330 + i, radius = 6 * i, color = i, style = i + 1, width = i + 2 });
                Add(new Line { name = "LN" + i, layer_name = "L" + i, start_n = 140 + i, start_e = 240 + i, start_h = 340 + i, end_n = 150 + i, end_e = 250 + i, end_h = 350 + i, color = i, style = i + 1, width = i + 2 });
                Add(new Surface { name = "S" + i, layer_name = "L" + i, vertices = { Corner(40 * i), Corner(40 * i + 1), Corner(40 * i + 2) } });
                Add(new Text { text = "Text " + i, layer_name = "L" + i, n = 160 + i, e = 260 + i, h = 360 + i, text_height = 2.5 * i, rotation_angle = 0.3 * i, insertion_style = i + 1, color = i });
            }
            // Reads need both the document lock and a transaction, since the stub's
            // Session.Drawing throws without either one; the lock test below relies on this.
            hSession = CSelvatroCivil3DSessionWrapper.Session_Open(DocumentName);
            CSelvatroCivil3DSessionWrapper.Session_OpenDocumentLock(hSession);
            CSelvatroCivil3DSessionWrapper.Session_OpenTransaction(hSession);
        }
        /// <summary>
        /// Quit only clears the running AutoCAD; the session is never closed and stays in the
        /// stub's static table.
        /// </summary>
        public void Dispose()
        {
            acad.Quit();
        }

        /// <summary>
        /// The key is the handle that drawing.Add returns, so added maps each handle to the exact
        /// object its reads must match.
        /// </summary>
        void Add(object entity)
        {
            added.Add(drawing.Add(entity), entity);
        }
        /// <summary>
        /// Gives distinct n, e and h values from one number; for example, Corner(21) is (21, 21.25,
        /// 21.5).
        /// </summary>
        static Vertex Corner(double k)
        {
            return new Vertex(k, k + 0.25, k + 0.5);
        }
        /// <summary>
        /// Leaves out the bulge, for comparing with reads that return only n, e and h.
        /// </summary>
        static double[] Neh(Vertex vertex)
        {
            return new[] { vertex.n, vertex.e, vertex.h };
        }
        /// <summary>
        /// Asserts that the collection enumerates the handles of kind T alone, in order.
        /// </summary>
        List<long> Ids<T>(Collection collection)
        {
            IEnumerator array;
            collection(hSession, out array);
            List<long> ids = new List<long>();
            while (array.MoveNext())
                ids.Add((long)array.Current);
            // The enumerated handles must equal, in order, the keys of added whose entity is of
            // kind T; for Polyline that means [3, 14].
            Assert.Equal(added.Keys.Where(handle => added[handle] is T), ids);
            return ids;
        }

        [Fact]
        public void Point_Get_reads_each_point()
        {
            foreach (long id in Ids<Point>(Point_GetObjectIdCollection))
            {
                Point point = (Point)added[id];
                Point_Get(hSession, id, out string name, out string layer_name, out double n, out double e, out double h, out int color);
                // Boxing both sides into object arrays lets one Assert.Equal compare strings,
                // doubles and ints together, element by element.
                Assert.Equal(new object[] { point.name, point.layer_name, point.n, point.e, point.h, point.color }, new object[] { name, layer_name, n, e, h, color });
            }
        }

        [Fact]
        public void AeccPoint_Get_reads_each_cogo_point()
        {
            foreach (long id in Ids<AeccPoint>(AeccPoint_GetObjectIdCollection))
            {
                AeccPoint point = (AeccPoint)added[id];
                AeccPoint_Get(hSession, id, out string name, out string layer_name, out double n, out double e, out double h, out string raw_description);
                Assert.Equal(new object[] { point.name, point.layer_name, point.n, point.e, point.h, point.raw_description }, new object[] { name, layer_name, n, e, h, raw_description });
            }
        }

        [Fact]
        public void Polyline_Get_reads_each_polyline_and_its_points()
        {
            foreach (long id in Ids<Polyline>(Polyline_GetObjectIdCollection))
            {
                Polyline polyline = (Polyline)added[id];
                Polyline_Get(hSession, id, out string name, out string layer_name, out int color, out int style, out int width, out bool is3d, out bool is_closed, out int point_count);
                Assert.Equal(new object[] { polyline.name, polyline.layer_name, polyline.color, polyline.style, polyline.width, polyline.is3d, polyline.is_closed, polyline.vertices.Count },
                    new object[] { name, layer_name, color, style, width, is3d, is_closed, point_count });
                for (int point_id = 0; point_id < point_count; point_id++)
                {
                    // The is3d that Polyline_Get just returned is passed back, and the comparison
                    // includes the bulge, so the third vertex's 0.5 * i is checked as well.
                    Polyline_GetPoint(hSession, id, point_id, is3d, out double n, out double e, out double h, out double bulge);
                    Vertex vertex = polyline.vertices[point_id];
                    Assert.Equal(new[] { vertex.n, vertex.e, vertex.h, vertex.bulge }, new[] { n, e, h, bulge });
                }
            }
        }

        [Fact]
        public void Layer_Get_reads_each_layer()
        {
            foreach (long id in Ids<Layer>(Layer_GetObjectIdCollection))
            {
                Layer layer = (Layer)added[id];
                Layer_Get(hSession, id, out string name, out int color, out int line_style, out int line_width, out int point_symbol, out int area_fill_style, out int area_transparency, out bool is_hidden);
                Assert.Equal(new object[] { layer.name, layer.color, layer.line_style, layer.line_width, layer.point_symbol, layer.area_fill_style, layer.area_transparency, layer.is_hidden },
                    new object[] { name, color, line_style, line_width, point_symbol, area_fill_style, area_transparency, is_hidden });
            }
        }

        [Fact]
        public void PolyFaceMesh_Get_reads_each_mesh_with_its_vertices_and_faces()
        {
            foreach (long id in Ids<PolyFaceMesh>(PolyFaceMesh_GetObjectIdCollection))
            {
                PolyFaceMesh mesh = (PolyFaceMesh)added[id];
                PolyFaceMesh_Get(hSession, id, out string name, out string layer_name, out int vertex_count, out int face_count, out int color);
                Assert.Equal(new object[] { mesh.name, mesh.layer_name, mesh.vertices.Count, mesh.faces.Count, mesh.color }, new object[] { name, layer_name, vertex_count, face_count, color });
                for (int vertex_id = 0; vertex_id < vertex_count; vertex_id++)
                {
                    PolyFaceMesh_GetVertex(hSession, id, vertex_id, out double n, out double e, out double h);
                    Assert.Equal(Neh(mesh.vertices[vertex_id]), new[] { n, e, h });
                }
                for (int face_id = 0; face_id < face_count; face_id++)
                {
                    PolyFaceMesh_GetFace(hSession, id, face_id, out Int16 v0, out Int16 v1, out Int16 v2, out Int16 v3);
                    // Compares all four indexes, including the last one, which is the index that
                    // differs between M1 and M2.
                    Assert.Equal(mesh.faces[face_id], new[] { v0, v1, v2, v3 });
                }
            }
        }

        [Fact]
        public void Face3D_Get_reads_each_face_and_its_corners()
        {
            foreach (long id in Ids<Face3D>(Face3D_GetObjectIdCollection))
            {
                Face3D face = (Face3D)added[id];
                Face3D_Get(hSession, id, out string name, out string layer_name, out int color);
                Assert.Equal(new object[] { face.name, face.layer_name, face.color }, new object[] { name, layer_name, color });
                // The loop is fixed at four because Face3D_Get returns no corner count. The loop
                // variable is Int16 to match Face3D_GetVertex's parameter.
                for (Int16 vertex_id = 0; vertex_id < 4; vertex_id++)
                {
                    Face3D_GetVertex(hSession, id, vertex_id, out double n, out double e, out double h);
                    Assert.Equal(Neh(face.corners[vertex_id]), new[] { n, e, h });
                }
            }
        }

        [Fact]
        public void Arc_Get_reads_each_arc()
        {
            foreach (long id in Ids<Arc>(Arc_GetObjectIdCollection))
            {
                Arc arc = (Arc)added[id];
                Arc_Get(hSession, id, out string name, out string layer_name, out double center_n, out double center_e, out double center_h,
                    out double start_angle, out double end_angle, out double radius, out int color, out int style, out int width);
                Assert.Equal(new object[] { arc.name, arc.layer_name, arc.center_n, arc.center_e, arc.center_h, arc.start_angle, arc.end_angle, arc.radius, arc.color, arc.style, arc.width },
                    new object[] { name, layer_name, center_n, center_e, center_h, start_angle, end_angle, radius, color, style, width });
            }
        }

        [Fact]
        public void Circle_Get_reads_each_circle()
        {
            foreach (long id in Ids<Circle>(Circle_GetObjectIdCollection))
            {
                Circle circle = (Circle)added[id];
                Circle_Get(hSession, id, out string name, out string layer_name, out double center_n, out double center_e, out double center_h,
                    out double radius, out int color, out int style, out int width);
                Assert.Equal(new object[] { circle.name, circle.layer_name, circle.center_n, circle.center_e, circle.center_h, circle.radius, circle.color, circle.style, circle.width },
                    new object[] { name, layer_name, center_n, center_e, center_h, radius, color, style, width });
            }
        }

        [Fact]
        public void Line_Get_reads_each_line()
        {
            foreach (long id in Ids<Line>(Line_GetObjectIdCollection))
            {
                Line line = (Line)added[id];
                Line_Get(hSession, id, out string name, out string layer_name, out double start_n, out double start_e, out double start_h,
                    out double end_n, out double end_e, out double end_h, out int color, out int style, out int width);
                Assert.Equal(new object[] { line.name, line.layer_name, line.start_n, line.start_e, line.start_h, line.end_n, line.end_e, line.end_h, line.color, line.style, line.width },
                    new object[] { name, layer_name, start_n, start_e, start_h, end_n, end_e, end_h, color, style, width });
            }
        }

        [Fact]
        public void Surface_Get_reads_each_surface_and_its_vertices()
        {
            foreach (long id in Ids<Surface>(Surface_GetObjectIdCollection))
            {
                Surface surface = (Surface)added[id];
                Surface_Get(hSession, id, out string name, out string layer_name, out int vertex_count);
                Assert.Equal(new object[] { surface.name, surface.layer_name, surface.vertices.Count }, new object[] { name, layer_name, vertex_count });
                // The bulk read must agree with vertex_count in length and with Surface_GetVertex
                // vertex by vertex.
                TinSurfaceVertex[] vertices = Surface_GetVertices(hSession, id);
                Assert.Equal(vertex_count, vertices.Length);
                for (int vertex_id = 0; vertex_id < vertex_count; vertex_id++)
                {
                    Surface_GetVertex(hSession, id, vertex_id, out double n, out double e, out double h);
                    Assert.Equal(Neh(surface.vertices[vertex_id]), new[] { n, e, h });
                    Assert.Equal(new[] { n, e, h }, new[] { vertices[vertex_id].n, vertices[vertex_id].e, vertices[vertex_id].h });
                }
            }
        }

        [Fact]
        public void Text_Get_reads_each_text()
        {
            foreach (long id in Ids<Text>(Text_GetObjectIdCollection))
            {
                Text text = (Text)added[id];
                // The out variable is named inserted because text already names the expected
                // object.
                Text_Get(hSession, id, out string inserted, out string layer_name, out double n, out double e, out double h,
                    out double text_height, out double rotation_angle, out int insertion_style, out int color);
                Assert.Equal(new object[] { text.text, text.layer_name, text.n, text.e, text.h, text.text_height, text.rotation_angle, text.insertion_style, text.color },
                    new object[] { inserted, layer_name, n, e, h, text_height, rotation_angle, insertion_style, color });
            }
        }

        [Fact]
        public void Reads_need_the_document_lock_and_a_transaction()
        {
            // This is handle 1, the first point added, whose name is P1.
            long id = added.Keys.First(handle => added[handle] is Point);
            Func<string> read = () =>
            {
                Point_Get(hSession, id, out string name, out string layer_name, out double n, out double e, out double h, out int color);
                return name;
            };
            Assert.Equal("P1", read());
            // With only the transaction closed, the stub's Session.Drawing throws. The read is
            // expected to give string.Empty as the name instead of raising an exception.
            CSelvatroCivil3DSessionWrapper.Session_CloseTransaction(hSession);
            Assert.Equal(string.Empty, read());
            // Reopening the transaction and closing the lock instead shows that either flag alone
            // is enough to block a read.
            CSelvatroCivil3DSessionWrapper.Session_OpenTransaction(hSession);
            CSelvatroCivil3DSessionWrapper.Session_CloseDocumentLock(hSession);
            Assert.Equal(string.Empty, read());
        }

        [Fact]
        public void Failed_reads_return_the_seeds()
        {
            // This is handle 3, a polyline, so reading it as a point must fail.
            long polyline_id = added.Keys.First(handle => added[handle] is Polyline);
            Point_Get(hSession, polyline_id, out string name, out string layer_name, out double n, out double e, out double h, out int color);
            // The seeds are string.Empty for strings, NaN for doubles and -1 for ints. NaN matches
            // NaN here because the comparison uses double.Equals, which treats NaN as equal to
            // itself, unlike ==.
            Assert.Equal(new object[] { string.Empty, string.Empty, double.NaN, double.NaN, double.NaN, -1 }, new object[] { name, layer_name, n, e, h, color });

            // After Quit, Services.GetAcadInstance returns null, and every read below is expected
            // to fail with its seed. This includes reads that succeeded before, such as Point_Get
            // on handle 1 (P1) and Polyline_GetPoint on vertex 0 of polyline 3.
            acad.Quit();
            Collection[] collections = {
                Point_GetObjectIdCollection,
                AeccPoint_GetObjectIdCollection,
                Polyline_GetObjectIdCollection,
                Layer_GetObjectIdCollection,
                PolyFaceMesh_GetObjectIdCollection,
                Face3D_GetObjectIdCollection,
                Arc_GetObjectIdCollection,
                Circle_GetObjectIdCollection,
                Line_GetObjectIdCollection,
                Surface_GetObjectIdCollection,
                Text_GetObjectIdCollection };
            foreach (Collection collection in collections)
            {
                collection(hSession, out IEnumerator array);
                // A failed collection read is expected to give a null enumerator, not an empty
                // one.
                Assert.Null(array);
            }
            Assert.Null(Surface_GetVertices(hSession, 1));

            Point_Get(hSession, 1, out name, out layer_name, out n, out e, out h, out color);
            Assert.Equal(new object[] { string.Empty, string.Empty, double.NaN, double.NaN, double.NaN, -1 }, new object[] { name, layer_name, n, e, h, color });
            Polyline_GetPoint(hSession, polyline_id, 0, false, out n, out e, out h, out double bulge);
            Assert.Equal(new[] { double.NaN, double.NaN, double.NaN, double.NaN }, new[] { n, e, h, bulge });
            // Every index of a failed face read is expected to be -1.
            PolyFaceMesh_GetFace(hSession, 1, 0, out Int16 v0, out Int16 v1, out Int16 v2, out Int16 v3);
            Assert.Equal(new Int16[] { -1, -1, -1, -1 }, new[] { v0, v1, v2, v3 });
            Arc_Get(hSession, 1, out name, out layer_name, out double center_n, out double center_e, out double center_h,
                out double start_angle, out double end_angle, out double radius, out color, out int style, out int width);
            // Of the arc's outputs, only color is checked against its seed.
            Assert.Equal(-1, color);
        }
    }
}

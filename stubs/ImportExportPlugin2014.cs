// Stand-in for the plugin that runs inside AutoCAD Civil 3D: reading the entities of a session's
// drawing. Every method throws unless the session is open, its document locked and a transaction
// open, and for a handle or an index that the drawing does not hold.
using System;
using System.Collections;
using System.Linq;
using Autodesk.AutoCAD.Interop;
using SelvatroToCivil3DIEPlugin;

namespace SelvatroToCivil3DPlugin2014
{
    public class CSelvatroToCivil3DImportExportPluginImpl2014 : ISelvatroToCivil3DImportExportPlugin
    {
        static T Get<T>(int hSession, long handle) where T : class
        {
            return Session.Drawing(hSession).Get<T>(handle);
        }

        public void Point_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = Session.Drawing(hSession).Handles<Point>();
        }
        public void Point_Get(int hSession, long handle, out string name, out string layer_name, out double n, out double e, out double h, out int color)
        {
            Point point = Get<Point>(hSession, handle);
            name = point.name;
            layer_name = point.layer_name;
            n = point.n;
            e = point.e;
            h = point.h;
            color = point.color;
        }

        public void AeccPoint_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = Session.Drawing(hSession).Handles<AeccPoint>();
        }
        public void AeccPoint_Get(int hSession, long handle, out string name, out string layer_name, out double n, out double e, out double h, out string raw_description)
        {
            AeccPoint point = Get<AeccPoint>(hSession, handle);
            name = point.name;
            layer_name = point.layer_name;
            n = point.n;
            e = point.e;
            h = point.h;
            raw_description = point.raw_description;
        }

        public void Polyline_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = Session.Drawing(hSession).Handles<Polyline>();
        }
        public void Polyline_Get(int hSession, long handle, out string name, out string layer_name, out int color, out int style, out int width, out bool is3d, out bool is_closed, out int point_count)
        {
            Polyline polyline = Get<Polyline>(hSession, handle);
            name = polyline.name;
            layer_name = polyline.layer_name;
            color = polyline.color;
            style = polyline.style;
            width = polyline.width;
            is3d = polyline.is3d;
            is_closed = polyline.is_closed;
            point_count = polyline.vertices.Count;
        }
        /// <summary>
        /// is3d is taken as the caller gives it; the stored vertex comes back either way.
        /// </summary>
        public void Polyline_GetPoint(int hSession, long handle, int point_id, bool is3d, out double n, out double e, out double h, out double bulge)
        {
            Vertex vertex = Get<Polyline>(hSession, handle).vertices[point_id];
            n = vertex.n;
            e = vertex.e;
            h = vertex.h;
            bulge = vertex.bulge;
        }

        public void Layer_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = Session.Drawing(hSession).Handles<Layer>();
        }
        public void Layer_Get(int hSession, long layer_id, out string name, out int color, out int line_style, out int line_width, out int point_symbol, out int area_fill_style, out int area_transparency, out bool is_hidden)
        {
            Layer layer = Get<Layer>(hSession, layer_id);
            name = layer.name;
            color = layer.color;
            line_style = layer.line_style;
            line_width = layer.line_width;
            point_symbol = layer.point_symbol;
            area_fill_style = layer.area_fill_style;
            area_transparency = layer.area_transparency;
            is_hidden = layer.is_hidden;
        }

        public void PolyFaceMesh_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = Session.Drawing(hSession).Handles<PolyFaceMesh>();
        }
        public void PolyFaceMesh_Get(int hSession, long mesh_id, out string name, out string layer_name, out int vertex_count, out int face_count, out int color)
        {
            PolyFaceMesh mesh = Get<PolyFaceMesh>(hSession, mesh_id);
            name = mesh.name;
            layer_name = mesh.layer_name;
            vertex_count = mesh.vertices.Count;
            face_count = mesh.faces.Count;
            color = mesh.color;
        }
        public void PolyFaceMesh_GetVertex(int hSession, long mesh_id, int vertex_id, out double n, out double e, out double h)
        {
            Vertex vertex = Get<PolyFaceMesh>(hSession, mesh_id).vertices[vertex_id];
            n = vertex.n;
            e = vertex.e;
            h = vertex.h;
        }
        public void PolyFaceMesh_GetFace(int hSession, long mesh_id, int face_id, out Int16 v0, out Int16 v1, out Int16 v2, out Int16 v3)
        {
            Int16[] face = Get<PolyFaceMesh>(hSession, mesh_id).faces[face_id];
            v0 = face[0];
            v1 = face[1];
            v2 = face[2];
            v3 = face[3];
        }

        public void Face3D_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = Session.Drawing(hSession).Handles<Face3D>();
        }
        public void Face3D_Get(int hSession, long face_id, out string name, out string layer_name, out int color)
        {
            Face3D face = Get<Face3D>(hSession, face_id);
            name = face.name;
            layer_name = face.layer_name;
            color = face.color;
        }
        public void Face3D_GetVertex(int hSession, long face_id, Int16 vertex_id, out double n, out double e, out double h)
        {
            Vertex vertex = Get<Face3D>(hSession, face_id).corners[vertex_id];
            n = vertex.n;
            e = vertex.e;
            h = vertex.h;
        }

        public void Arc_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = Session.Drawing(hSession).Handles<Arc>();
        }
        public void Arc_Get(int hSession, long id, out string name, out string layer_name,
            out double center_n, out double center_e, out double center_h,
            out double start_angle, out double end_angle, out double radius,
            out int color, out int style, out int width)
        {
            Arc arc = Get<Arc>(hSession, id);
            name = arc.name;
            layer_name = arc.layer_name;
            center_n = arc.center_n;
            center_e = arc.center_e;
            center_h = arc.center_h;
            start_angle = arc.start_angle;
            end_angle = arc.end_angle;
            radius = arc.radius;
            color = arc.color;
            style = arc.style;
            width = arc.width;
        }

        public void Circle_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = Session.Drawing(hSession).Handles<Circle>();
        }
        public void Circle_Get(int hSession, long id, out string name, out string layer_name,
            out double center_n, out double center_e, out double center_h,
            out double radius, out int color, out int style, out int width)
        {
            Circle circle = Get<Circle>(hSession, id);
            name = circle.name;
            layer_name = circle.layer_name;
            center_n = circle.center_n;
            center_e = circle.center_e;
            center_h = circle.center_h;
            radius = circle.radius;
            color = circle.color;
            style = circle.style;
            width = circle.width;
        }

        public void Line_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = Session.Drawing(hSession).Handles<Line>();
        }
        public void Line_Get(int hSession, long id, out string name, out string layer_name,
            out double start_n, out double start_e, out double start_h,
            out double end_n, out double end_e, out double end_h,
            out int color, out int style, out int width)
        {
            Line line = Get<Line>(hSession, id);
            name = line.name;
            layer_name = line.layer_name;
            start_n = line.start_n;
            start_e = line.start_e;
            start_h = line.start_h;
            end_n = line.end_n;
            end_e = line.end_e;
            end_h = line.end_h;
            color = line.color;
            style = line.style;
            width = line.width;
        }

        public void Surface_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = Session.Drawing(hSession).Handles<Surface>();
        }
        public void Surface_Get(int hSession, long id, out string name, out string layer_name, out int vertex_count)
        {
            Surface surface = Get<Surface>(hSession, id);
            name = surface.name;
            layer_name = surface.layer_name;
            vertex_count = surface.vertices.Count;
        }
        public void Surface_GetVertex(int hSession, long id, int vertex_id, out double n, out double e, out double h)
        {
            Vertex vertex = Get<Surface>(hSession, id).vertices[vertex_id];
            n = vertex.n;
            e = vertex.e;
            h = vertex.h;
        }
        public TinSurfaceVertex[] Surface_GetVertices(int hSession, long id)
        {
            return Get<Surface>(hSession, id).vertices
                .Select(vertex => new TinSurfaceVertex { n = vertex.n, e = vertex.e, h = vertex.h })
                .ToArray();
        }

        public void Text_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = Session.Drawing(hSession).Handles<Text>();
        }
        public void Text_Get(int hSession, long id, out string text, out string layer_name,
            out double n, out double e, out double h,
            out double text_height, out double rotation_angle, out int insertion_style, out int color)
        {
            Text entity = Get<Text>(hSession, id);
            text = entity.text;
            layer_name = entity.layer_name;
            n = entity.n;
            e = entity.e;
            h = entity.h;
            text_height = entity.text_height;
            rotation_angle = entity.rotation_angle;
            insertion_style = entity.insertion_style;
            color = entity.color;
        }
    }
}

/*
 * Reads drawing entities through a plugin object inside AutoCAD, with one static method per plugin
 * method, all bound to the single ProgID below. Each method presets its out parameters and packs
 * inputs and presets into an object array in the plugin method's parameter order. It then has
 * Wrapper.WrapperMethodCall invoke the plugin by name and unboxes the array slots the plugin wrote
 * back. The *_GetObjectIdCollection methods hand back an IEnumerator, while the other methods take
 * a long id and, for points, vertices and faces, an index. Since WrapperMethodCall swallows
 * failures, a failed call shows up only as the presets coming back unchanged.
 */
using System;
using System.Collections;
using SelvatroToCivil3DPlugin;
using Autodesk.AutoCAD.Interop;

using SelvatroToCivil3DIEPlugin;

namespace PellaNex
{
    /// <summary>
    /// Stateless: every method makes its own WrapperMethodCall, which asks AutoCAD for the plugin
    /// object again each time, so each read is a separate call into AutoCAD.
    /// </summary>
    public static class CSelvatroCivil3DImportWrapper
    {
        /// <summary>
        /// The import/export plugin class that every method here calls.
        /// </summary>
        const string ProgID = "SelvatroToCivil3DPlugin2014.CSelvatroToCivil3DImportExportPluginImpl2014";

        public static void Point_Get(int hSession, long handle, out string name, out string layer_name, out double n, out double e, out double h, out int color)
        {
            // The presets double as the failure result: if AutoCAD or the plugin object is
            // missing, or the call throws, WrapperMethodCall returns null without writing to args.
            // NaN compares unequal to everything, itself included, so a caller must test it with
            // double.IsNaN, not ==.
            name = string.Empty;
            layer_name = string.Empty;
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;
            color = -1;
            // Reflection binds by position, so slot order must match the plugin's Point_Get
            // signature: hSession and handle at 0–1 are inputs and slots 2–7 receive outputs. The
            // presets are boxed copies, so the locals themselves are not changed by the call.
            object[] args = { hSession, handle, name, layer_name, n, e, h, color };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Point_Get", args);
            // Reflection writes by-ref outputs back into the args array, not into the locals,
            // hence this copy-back. Each unboxing cast needs the slot to hold exactly that type,
            // and an exception from these casts reaches the caller because it is raised outside
            // WrapperMethodCall's try.
            name = (string)args[2];
            layer_name = (string)args[3];
            n = (double)args[4];
            e = (double)args[5];
            h = (double)args[6];
            color = (int)args[7];
        }
        public static void Point_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            // array stays null if the call fails, and casting a null slot to IEnumerator yields
            // null rather than throwing, so callers get null instead of an empty enumerator and
            // must check before MoveNext.
            array = null;
            object[] args = { hSession, array };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Point_GetObjectIdCollection", args);
            // Slot 1 is the only output; whatever the plugin stores there must implement
            // IEnumerator or this cast throws.
            array = (IEnumerator)args[1];
        }

        /// <summary>
        /// Same slot layout as Point_Get, except that slot 7 carries raw_description as a string
        /// instead of an int color, so a failed call leaves it empty rather than -1.
        /// </summary>
        public static void AeccPoint_Get(int hSession, long handle, out string name, out string layer_name, out double n, out double e, out double h, out string raw_description)
        {
            name = string.Empty;
            layer_name = string.Empty;
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;
            raw_description = string.Empty;
            object[] args = { hSession, handle, name, layer_name, n, e, h, raw_description };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "AeccPoint_Get", args);
            name = (string)args[2];
            layer_name = (string)args[3];
            n = (double)args[4];
            e = (double)args[5];
            h = (double)args[6];
            raw_description = (string)args[7];
        }
        public static void AeccPoint_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            // Every collection wrapper in this class shares this body, apart from the plugin
            // method name string.
            array = null;
            object[] args = { hSession, array };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "AeccPoint_GetObjectIdCollection", args);
            array = (IEnumerator)args[1];
        }

        public static void Polyline_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = null;
            object[] args = { hSession, array };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Polyline_GetObjectIdCollection", args);
            array = (IEnumerator)args[1];
        }
        public static void Polyline_Get(int hSession, long handle, out string name, out string layer_name, out int color, out int style, out int width, out bool is3d, out bool is_closed, out int point_count)
        {
            // Only color gets the -1 marker; style, width and point_count preset to 0 and the
            // flags to false, so on failure they look like real values. Example: a failed call
            // returns color -1 with point_count 0, and a loop from 0 to point_count then runs no
            // iterations.
            name = string.Empty;
            layer_name = string.Empty;
            color = -1;
            style = 0;
            width = 0;
            is3d = false;
            is_closed = false;
            point_count = 0;
            object[] args = { hSession, handle, name, layer_name, color, style, width, is3d, is_closed, point_count };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Polyline_Get", args);
            name = (string)args[2];
            layer_name = (string)args[3];
            color = (int)args[4];
            style = (int)args[5];
            width = (int)args[6];
            is3d = (bool)args[7];
            is_closed = (bool)args[8];
            // point_count sits in the last slot, index 9; a change to the plugin's parameter list
            // shifts every later index in both the array and this copy-back.
            point_count = (int)args[9];
        }

        /// <summary>
        /// is3d is an input here, in slot 3, and is never read back, so outputs start at slot 4.
        /// Example: args {hSession, handle, 2, true, NaN, NaN, NaN, NaN} gives n from args[4] and
        /// bulge from args[7] after a successful call.
        /// </summary>
        public static void Polyline_GetPoint(int hSession, long handle, int point_id, bool is3d, out double n, out double e, out double h, out double bulge)
        {
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;
            bulge = double.NaN;
            object[] args = { hSession, handle, point_id, is3d, n, e, h, bulge };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Polyline_GetPoint", args);
            n = (double)args[4];
            e = (double)args[5];
            h = (double)args[6];
            bulge = (double)args[7];
        }

        public static void Layer_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = null;
            object[] args = { hSession, array };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Layer_GetObjectIdCollection", args);
            array = (IEnumerator)args[1];
        }
        /// <summary>
        /// Takes layer_id rather than handle, still a long. With no layer_name slot, color moves up
        /// to slot 3 and is_hidden ends at slot 9; on failure name is empty, color -1 and the
        /// remaining ints 0.
        /// </summary>
        public static void Layer_Get(int hSession, long layer_id, out string name, out int color, out int line_style, out int line_width, out int point_symbol, out int area_fill_style, out int area_transparency, out bool is_hidden)
        {
            name = string.Empty;
            color = -1;
            line_style = 0;
            line_width = 0;
            point_symbol = 0;
            area_fill_style = 0;
            area_transparency = 0;
            is_hidden = false;
            object[] args = { hSession, layer_id, name, color, line_style, line_width, point_symbol, area_fill_style, area_transparency, is_hidden };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Layer_Get", args);
            name = (string)args[2];
            color = (int)args[3];
            line_style = (int)args[4];
            line_width = (int)args[5];
            point_symbol = (int)args[6];
            area_fill_style = (int)args[7];
            area_transparency = (int)args[8];
            is_hidden = (bool)args[9];
        }

        public static void PolyFaceMesh_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = null;
            object[] args = { hSession, array };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "PolyFaceMesh_GetObjectIdCollection", args);
            array = (IEnumerator)args[1];
        }
        /// <summary>
        /// vertex_count and face_count preset to 0, so a failed read looks like an empty mesh to a
        /// caller that iterates by them.
        /// </summary>
        public static void PolyFaceMesh_Get(int hSession, long mesh_id, out string name, out string layer_name, out int vertex_count, out int face_count, out int color)
        {
            name = string.Empty;
            layer_name = string.Empty;
            vertex_count = 0;
            face_count = 0;
            color = -1;
            object[] args = { hSession, mesh_id, name, layer_name, vertex_count, face_count, color };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "PolyFaceMesh_Get", args);
            name = (string)args[2];
            layer_name = (string)args[3];
            vertex_count = (int)args[4];
            face_count = (int)args[5];
            color = (int)args[6];
        }
        /// <summary>
        /// vertex_id in slot 2 is an input; outputs sit at 3–5 because there are no name or layer
        /// slots before them.
        /// </summary>
        public static void PolyFaceMesh_GetVertex(int hSession, long mesh_id, int vertex_id, out double n, out double e, out double h)
        {
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;
            object[] args = { hSession, mesh_id, vertex_id, n, e, h };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "PolyFaceMesh_GetVertex", args);
            n = (double)args[3];
            e = (double)args[4];
            h = (double)args[5];
        }
        /// <summary>
        /// Face indices are Int16, preset to -1 so a failed read cannot be mistaken for index 0.
        /// Unboxing is exact, so the plugin must leave boxed Int16 values in slots 3–6; a boxed int
        /// there makes these casts throw.
        /// </summary>
        public static void PolyFaceMesh_GetFace(int hSession, long mesh_id, int face_id, out Int16 v0, out Int16 v1, out Int16 v2, out Int16 v3)
        {
            v0 = -1;
            v1 = -1;
            v2 = -1;
            v3 = -1;
            object[] args = { hSession, mesh_id, face_id, v0, v1, v2, v3 };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "PolyFaceMesh_GetFace", args);
            v0 = (Int16)args[3];
            v1 = (Int16)args[4];
            v2 = (Int16)args[5];
            v3 = (Int16)args[6];
        }

        public static void Face3D_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = null;
            object[] args = { hSession, array };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Face3D_GetObjectIdCollection", args);
            array = (IEnumerator)args[1];
        }
        public static void Face3D_Get(int hSession, long face_id, out string name, out string layer_name, out int color)
        {
            name = string.Empty;
            layer_name = string.Empty;
            color = -1;
            object[] args = { hSession, face_id, name, layer_name, color };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Face3D_Get", args);
            name = (string)args[2];
            layer_name = (string)args[3];
            color = (int)args[4];
        }
        /// <summary>
        /// Unlike PolyFaceMesh_GetVertex and Surface_GetVertex, vertex_id here is Int16, and it is
        /// boxed as Int16 in slot 2.
        /// </summary>
        public static void Face3D_GetVertex(int hSession, long face_id, Int16 vertex_id, out double n, out double e, out double h)
        {
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;
            object[] args = { hSession, face_id, vertex_id, n, e, h };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Face3D_GetVertex", args);
            n = (double)args[3];
            e = (double)args[4];
            h = (double)args[5];
        }

        public static void Arc_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = null;
            object[] args = { hSession, array };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Arc_GetObjectIdCollection", args);
            array = (IEnumerator)args[1];
        }
        /// <summary>
        /// As in Point_Get, a failed call leaves NaN values and a color of -1.
        /// </summary>
        public static void Arc_Get(int hSession, long id, out string name, out string layer_name,
            out double center_n, out double center_e, out double center_h,
            out double start_angle, out double end_angle, out double radius,
            out int color, out int style, out int width )
        {
            name = string.Empty;
            layer_name = string.Empty;
            center_n = double.NaN;
            center_e = double.NaN;
            center_h = double.NaN;
            start_angle = double.NaN;
            end_angle = double.NaN;
            radius = double.NaN;
            color = -1;
            style = 0;
            width = 0;
            // Thirteen slots: hSession and id at 0–1, name and layer_name at 2–3, center triple at
            // 4–6, start_angle, end_angle and radius at 7–9, then color, style and width at 10–12.
            // The copy-back below reads the same indices.
            object[] args = { hSession, id, name, layer_name, center_n, center_e, center_h, start_angle, end_angle, radius, color, style, width };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Arc_Get", args);
            name = (string)args[2];
            layer_name = (string)args[3];
            center_n = (double)args[4];
            center_e = (double)args[5];
            center_h = (double)args[6];
            start_angle = (double)args[7];
            end_angle = (double)args[8];
            radius = (double)args[9];
            color = (int)args[10];
            style = (int)args[11];
            width = (int)args[12];
        }

        public static void Circle_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = null;
            object[] args = { hSession, array };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Circle_GetObjectIdCollection", args);
            array = (IEnumerator)args[1];
        }
        /// <summary>
        /// Like Arc_Get without the two angles, so radius moves to slot 7 and color, style and
        /// width to 8–10.
        /// </summary>
        public static void Circle_Get(int hSession, long id, out string name, out string layer_name,
            out double center_n, out double center_e, out double center_h,
            out double radius, out int color, out int style, out int width)
        {
            name = string.Empty;
            layer_name = string.Empty;
            center_n = double.NaN;
            center_e = double.NaN;
            center_h = double.NaN;
            radius = double.NaN;
            color = -1;
            style = 0;
            width = 0;
            object[] args = { hSession, id, name, layer_name, center_n, center_e, center_h, radius, color, style, width };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Circle_Get", args);
            name = (string)args[2];
            layer_name = (string)args[3];
            center_n = (double)args[4];
            center_e = (double)args[5];
            center_h = (double)args[6];
            radius = (double)args[7];
            color = (int)args[8];
            style = (int)args[9];
            width = (int)args[10];
        }

        public static void Line_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = null;
            object[] args = { hSession, array };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Line_GetObjectIdCollection", args);
            array = (IEnumerator)args[1];
        }
        /// <summary>
        /// Two coordinate triples, start at slots 4–6 and end at 7–9, then color, style and width
        /// at 10–12 as in Arc_Get.
        /// </summary>
        public static void Line_Get(int hSession, long id, out string name, out string layer_name,
            out double start_n, out double start_e, out double start_h,
            out double end_n, out double end_e, out double end_h,
            out int color, out int style, out int width)
        {
            name = string.Empty;
            layer_name = string.Empty;
            start_n = double.NaN;
            start_e = double.NaN;
            start_h = double.NaN;
            end_n = double.NaN;
            end_e = double.NaN;
            end_h = double.NaN;
            color = -1;
            style = 0;
            width = 0;
            object[] args = { hSession, id, name, layer_name, start_n, start_e, start_h, end_n, end_e, end_h, color, style, width };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Line_Get", args);
            name = (string)args[2];
            layer_name = (string)args[3];
            start_n = (double)args[4];
            start_e = (double)args[5];
            start_h = (double)args[6];
            end_n = (double)args[7];
            end_e = (double)args[8];
            end_h = (double)args[9];
            color = (int)args[10];
            style = (int)args[11];
            width = (int)args[12];
        }

        public static void Surface_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = null;
            object[] args = { hSession, array };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Surface_GetObjectIdCollection", args);
            array = (IEnumerator)args[1];
        }
        /// <summary>
        /// Returns only name, layer and vertex_count, with no color slot; on failure vertex_count
        /// is 0.
        /// </summary>
        public static void Surface_Get(int hSession, long id, out string name, out string layer_name, out int vertex_count)
        {
            name = string.Empty;
            layer_name = string.Empty;
            vertex_count = 0;
            object[] args = { hSession, id, name, layer_name, vertex_count };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Surface_Get", args);
            name = (string)args[2];
            layer_name = (string)args[3];
            vertex_count = (int)args[4];
        }
        /// <summary>
        /// Reads one vertex per call into AutoCAD; Surface_GetVertices below fetches all of them in
        /// one call.
        /// </summary>
        public static void Surface_GetVertex(int hSession, long id, int vertex_id, out double n, out double e, out double h)
        {
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;
            object[] args = { hSession, id, vertex_id, n, e, h };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Surface_GetVertex", args);
            n = (double)args[3];
            e = (double)args[4];
            h = (double)args[5];
        }
        /// <summary>
        /// Uses the plugin method's return value instead of by-ref slots, so args holds only
        /// inputs. On failure WrapperMethodCall returns null and casting null to TinSurfaceVertex[]
        /// gives null, so callers must check for null; any other returned type makes the cast
        /// throw.
        /// </summary>
        public static TinSurfaceVertex[] Surface_GetVertices(int hSession, long id)
        {
            object[] args = { hSession, id };
            return (TinSurfaceVertex[])Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Surface_GetVertices", args);
        }

        public static void Text_GetObjectIdCollection(int hSession, out IEnumerator array)
        {
            array = null;
            object[] args = { hSession, array };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Text_GetObjectIdCollection", args);
            array = (IEnumerator)args[1];
        }
        /// <summary>
        /// The first string slot holds the text itself, not a name. rotation_angle is at slot 8,
        /// insertion_style, preset 0, at 9, and color last at 10.
        /// </summary>
        public static void Text_Get(int hSession, long id, out string text, out string layer_name,
            out double n, out double e, out double h,
            out double text_height, out double rotation_angle, out int insertion_style, out int color)
        {
            text = string.Empty;
            layer_name = string.Empty;
            n = double.NaN;
            e = double.NaN;
            h = double.NaN;
            text_height = double.NaN;
            rotation_angle = double.NaN;
            insertion_style = 0;
            color = -1;
            object[] args = { hSession, id, text, layer_name, n, e, h, text_height, rotation_angle, insertion_style, color };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DImportExportPlugin>(ProgID, "Text_Get", args);
            text = (string)args[2];
            layer_name = (string)args[3];
            n = (double)args[4];
            e = (double)args[5];
            h = (double)args[6];
            text_height = (double)args[7];
            rotation_angle = (double)args[8];
            insertion_style = (int)args[9];
            color = (int)args[10];
        }
    }
}

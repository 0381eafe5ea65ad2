using System;
using System.Collections;
using Autodesk.AutoCAD.Interop;

namespace PellaNex
{
    /// <summary>
    /// The library's example. It does AutoCAD's part itself: it starts the stand-in from stubs/
    /// with one drawing open, then sets its units and reads its points, polylines and surface through
    /// the wrappers.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The drawing is opened under this name and the session is opened under the same name,
            // because the session finds its drawing by name among the running AutoCAD's documents.
            const string documentName = "site.dwg";
            // Start makes this the running AutoCAD that the session lookup finds, and Quit at the
            // end clears it, so the session must be opened in between.
            AcadApplication acad = AcadApplication.Start();
            AcadDocument drawing = acad.Open(documentName);
            // The drawing numbers entities from 1 in the order they are added: the points get
            // handles 1 and 2, the polyline 3 and the surface 4.
            drawing.Add(new Point { name = "P1", layer_name = "Points", n = 5000.0, e = 2000.0, h = 410.25, color = 1 });
            drawing.Add(new Point { name = "P2", layer_name = "Points", n = 5040.0, e = 2030.0, h = 412.5, color = 1 });
            // Only the second vertex has a nonzero bulge (0.5); the other two take the default of
            // 0.
            drawing.Add(new Polyline { name = "Boundary", layer_name = "Lines", color = 3, is_closed = true,
                vertices = { new Vertex(5000.0, 2000.0, 0.0), new Vertex(5040.0, 2030.0, 0.0, 0.5), new Vertex(5000.0, 2060.0, 0.0) } });
            drawing.Add(new Surface { name = "Ground", layer_name = "Surfaces",
                vertices = { new Vertex(5000.0, 2000.0, 410.25), new Vertex(5040.0, 2030.0, 412.5), new Vertex(5000.0, 2060.0, 409.0) } });

            int hSession = CSelvatroCivil3DSessionWrapper.Session_Open(documentName);
            Console.WriteLine("Session " + hSession + " on " + documentName);
            CSelvatroCivil3DSessionWrapper.Session_OpenDocumentLock(hSession);
            CSelvatroCivil3DSessionWrapper.Session_OpenTransaction(hSession);

            // The same codes come back from the getters below, so the print shows distance units 2
            // and angle units 1.
            CSelvatroCivil3DSettingsWrapper.Settings_SetDistanceUnits(hSession, 2);
            CSelvatroCivil3DSettingsWrapper.Settings_SetAngleUnits(hSession, 1);
            CSelvatroCivil3DSettingsWrapper.GlobalSettings_SetTextSize(hSession, 2.5);
            int distance_units;
            int angle_units;
            CSelvatroCivil3DSettingsWrapper.Settings_GetDistanceUnits(hSession, out distance_units);
            CSelvatroCivil3DSettingsWrapper.Settings_GetAngleUnits(hSession, out angle_units);
            Console.WriteLine("Distance units " + distance_units + ", angle units " + angle_units);
            // All three readers need the lock and the transaction opened above to still be open.
            PrintPoints(hSession);
            PrintPolylines(hSession);
            PrintSurfaces(hSession);

            // Closing runs in the reverse order of opening: transaction, then lock, then session.
            CSelvatroCivil3DSessionWrapper.Session_CloseTransaction(hSession);
            CSelvatroCivil3DSessionWrapper.Session_CloseDocumentLock(hSession);
            CSelvatroCivil3DSessionWrapper.Session_Close(hSession);
            acad.Quit();
        }

        /// <summary>
        /// Walks the point handles one by one. Each Current is a boxed long, so it is cast back
        /// before it is passed to Point_Get. For this drawing it prints P1 and P2.
        /// </summary>
        static void PrintPoints(int hSession)
        {
            IEnumerator ids;
            CSelvatroCivil3DImportWrapper.Point_GetObjectIdCollection(hSession, out ids);
            while (ids.MoveNext())
            {
                string name, layer_name;
                double n, e, h;
                int color;
                CSelvatroCivil3DImportWrapper.Point_Get(hSession, (long)ids.Current, out name, out layer_name, out n, out e, out h, out color);
                Console.WriteLine("Point " + name + " on " + layer_name + ": " + n + ", " + e + ", " + h);
            }
        }
        /// <summary>
        /// Reads a polyline's header first, because that gives the vertex count, then reads each
        /// vertex by index from 0 to count - 1. is3d is passed back exactly as it was reported. For
        /// Boundary this prints ", closed" and three vertices whose bulges are 0, 0.5 and 0.
        /// </summary>
        static void PrintPolylines(int hSession)
        {
            IEnumerator ids;
            CSelvatroCivil3DImportWrapper.Polyline_GetObjectIdCollection(hSession, out ids);
            while (ids.MoveNext())
            {
                long handle = (long)ids.Current;
                string name, layer_name;
                int color, style, width, point_count;
                bool is3d, is_closed;
                CSelvatroCivil3DImportWrapper.Polyline_Get(hSession, handle, out name, out layer_name, out color, out style, out width, out is3d, out is_closed, out point_count);
                Console.WriteLine("Polyline " + name + " on " + layer_name + (is_closed ? ", closed" : "") + ":");
                for (int point_id = 0; point_id < point_count; point_id++)
                {
                    double n, e, h, bulge;
                    CSelvatroCivil3DImportWrapper.Polyline_GetPoint(hSession, handle, point_id, is3d, out n, out e, out h, out bulge);
                    Console.WriteLine("  " + n + ", " + e + ", " + h + ", bulge " + bulge);
                }
            }
        }
        /// <summary>
        /// Takes the vertex count from Surface_Get for the heading, then takes all the vertices at
        /// once as a TinSurfaceVertex array. Ground prints "3 vertices".
        /// </summary>
        static void PrintSurfaces(int hSession)
        {
            IEnumerator ids;
            CSelvatroCivil3DImportWrapper.Surface_GetObjectIdCollection(hSession, out ids);
            while (ids.MoveNext())
            {
                long id = (long)ids.Current;
                string name, layer_name;
                int vertex_count;
                CSelvatroCivil3DImportWrapper.Surface_Get(hSession, id, out name, out layer_name, out vertex_count);
                Console.WriteLine("Surface " + name + " on " + layer_name + ", " + vertex_count + " vertices:");
                foreach (SelvatroToCivil3DIEPlugin.TinSurfaceVertex vertex in CSelvatroCivil3DImportWrapper.Surface_GetVertices(hSession, id))
                    Console.WriteLine("  " + vertex.n + ", " + vertex.e + ", " + vertex.h);
            }
        }
    }
}

// Stand-in for the entities of a drawing in AutoCAD Civil 3D, one small class a kind, with the
// fields that the import wrapper reads.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Interop
{
    public class Vertex
    {
        public double n, e, h, bulge;

        public Vertex(double n, double e, double h, double bulge = 0)
        {
            this.n = n;
            this.e = e;
            this.h = h;
            this.bulge = bulge;
        }
    }

    public class Point
    {
        public string name, layer_name;
        public double n, e, h;
        public int color;
    }

    /// <summary>
    /// A Civil 3D COGO point.
    /// </summary>
    public class AeccPoint
    {
        public string name, layer_name;
        public double n, e, h;
        public string raw_description;
    }

    public class Polyline
    {
        public string name, layer_name;
        public int color, style, width;
        public bool is3d, is_closed;
        public readonly List<Vertex> vertices = new List<Vertex>();
    }

    public class Layer
    {
        public string name;
        public int color, line_style, line_width, point_symbol, area_fill_style, area_transparency;
        public bool is_hidden;
    }

    public class PolyFaceMesh
    {
        public string name, layer_name;
        public int color;
        public readonly List<Vertex> vertices = new List<Vertex>();
        /// <summary>
        /// Four vertex indexes a face.
        /// </summary>
        public readonly List<Int16[]> faces = new List<Int16[]>();
    }

    public class Face3D
    {
        public string name, layer_name;
        public int color;
        public readonly List<Vertex> corners = new List<Vertex>();
    }

    public class Arc
    {
        public string name, layer_name;
        public double center_n, center_e, center_h, start_angle, end_angle, radius;
        public int color, style, width;
    }

    public class Circle
    {
        public string name, layer_name;
        public double center_n, center_e, center_h, radius;
        public int color, style, width;
    }

    public class Line
    {
        public string name, layer_name;
        public double start_n, start_e, start_h, end_n, end_e, end_h;
        public int color, style, width;
    }

    /// <summary>
    /// A TIN surface.
    /// </summary>
    public class Surface
    {
        public string name, layer_name;
        public readonly List<Vertex> vertices = new List<Vertex>();
    }

    public class Text
    {
        public string text, layer_name;
        public double n, e, h, text_height, rotation_angle;
        public int insertion_style, color;
    }
}

// Stand-in for the interface and trace assemblies of the plugin that runs inside AutoCAD Civil 3D.
// The wrappers only cast to these interfaces and then call by name, so they declare no members.
namespace SelvatroToCivil3DPlugin
{
    public interface ISelvatroToCivil3DConnectSession
    {
    }
    public interface ISelvatroToCivil3DSettings
    {
    }
}

namespace SelvatroToCivil3DIEPlugin
{
    public interface ISelvatroToCivil3DImportExportPlugin
    {
    }

    /// <summary>
    /// One vertex of a TIN surface, as Surface_GetVertex gives it.
    /// </summary>
    public class TinSurfaceVertex
    {
        public double n;
        public double e;
        public double h;
    }

    public static class Trace
    {
        public static void Message(string text)
        {
            System.Diagnostics.Trace.WriteLine(text);
        }
    }
}

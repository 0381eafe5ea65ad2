// Stand-in for the plugin's utility assembly (SelvatroCivil3DUtils), which finds the running
// AutoCAD Civil 3D.
using Autodesk.AutoCAD.Interop;

namespace SelvatroCivil3DUtils
{
    public static class Services
    {
        /// <summary>
        /// Returns the started AutoCAD, or null while none is started.
        /// </summary>
        public static AcadApplication GetAcadInstance()
        {
            return AcadApplication.running;
        }
    }
}

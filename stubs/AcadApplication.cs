// Stand-in for AutoCAD's COM application object (Autodesk.AutoCAD.Interop), which needs the
// running AutoCAD Civil 3D. It holds the open drawings and loads plugin objects by ProgID.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Autodesk.AutoCAD.Interop
{
    public class AcadApplication
    {
        /// <summary>
        /// The started AutoCAD, or null while none is started.
        /// </summary>
        internal static AcadApplication running;

        /// <summary>
        /// The open drawings by document name.
        /// </summary>
        public readonly Dictionary<string, AcadDocument> Documents = new Dictionary<string, AcadDocument>();

        public static AcadApplication Start()
        {
            running = new AcadApplication();
            return running;
        }
        public void Quit()
        {
            running = null;
        }
        public AcadDocument Open(string documentName)
        {
            AcadDocument document = new AcadDocument();
            Documents[documentName] = document;
            return document;
        }
        /// <summary>
        /// Returns a new instance of the loaded class whose full name is the prog id. As with COM
        /// ProgIDs, case does not matter. An unknown prog id throws.
        /// </summary>
        public object GetInterfaceObject(string progId)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(progId, false, true);
                if (null != type)
                    return Activator.CreateInstance(type);
            }
            throw new ArgumentException("No class is registered for " + progId);
        }
    }

    /// <summary>
    /// A drawing open in AutoCAD.
    /// </summary>
    public class AcadDocument
    {
    }
}

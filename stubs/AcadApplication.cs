// Stand-in for AutoCAD's COM application object (Autodesk.AutoCAD.Interop), which needs the
// running AutoCAD Civil 3D. It holds the open drawings and loads plugin objects by ProgID.
using System;
using System.Collections;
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
    /// A drawing open in AutoCAD. Its entities and layers share one handle space: the handle is
    /// the place in the order they were added, counting from 1.
    /// </summary>
    public class AcadDocument
    {
        readonly List<object> entities = new List<object>();

        public long Add(object entity)
        {
            entities.Add(entity);
            return entities.Count;
        }
        /// <summary>
        /// An enumerator over the handles (boxed long) of one kind, in order.
        /// </summary>
        public IEnumerator Handles<T>()
        {
            for (int i = 0; i < entities.Count; i++)
                if (entities[i] is T)
                    yield return (long)(i + 1);
        }
        /// <summary>
        /// A handle that is not in the drawing, or is of another kind, throws.
        /// </summary>
        public T Get<T>(long handle) where T : class
        {
            T entity = handle >= 1 && handle <= entities.Count ? entities[(int)(handle - 1)] as T : null;
            if (null == entity)
                throw new ArgumentException("No " + typeof(T).Name + " has the handle " + handle);
            return entity;
        }
    }
}

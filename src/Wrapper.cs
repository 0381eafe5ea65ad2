/*
 * Performs every plugin call for the wrapper classes: it asks AutoCAD for the object registered
 * under a ProgID, checks it against the expected interface and invokes the named method by
 * reflection. By-ref outputs are written back into the caller's args array, and any failure
 * becomes a null return.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Autodesk.AutoCAD.Interop;
using SelvatroToCivil3DPlugin;
using SelvatroToCivil3DIEPlugin;

namespace PellaNex
{
    public static class Wrapper
    {
        public static object WrapperMethodCall<PluginInterface>(string prog_id, string method_name, object[] args) where PluginInterface : class
        {
            try
            {
                AcadApplication acad = SelvatroCivil3DUtils.Services.GetAcadInstance();
                if(null != acad)
                {
                    // Looked up again on every call; nothing is cached between calls.
                    object obj = acad.GetInterfaceObject(prog_id);
                    if (null != obj)
                    {
                        // A failed cast throws InvalidCastException, caught below. The method
                        // itself is found by name on the object's runtime type, not on
                        // PluginInterface.
                        PluginInterface pi = (PluginInterface)obj;
                        return pi.GetType().InvokeMember(
                            method_name,
                            BindingFlags.InvokeMethod,
                            null,
                            pi,
                            args);
                    }
                }
            }
            catch (Exception xcp)
            {
                // Only exceptions are traced; a null AutoCAD instance or null object returns null
                // with no message.
                SelvatroToCivil3DIEPlugin.Trace.Message(method_name + " failed: " + xcp.Message);
            }
            return null;
        }
        public static T Cast<T>(object value)
        {
            // Example: Cast<int>(null) and Cast<int>((object)5L) both return 0, since neither
            // passes the "is int" test.
            if (value is T)
                return (T)value;
            return default(T);
        }
    }
}

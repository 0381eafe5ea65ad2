/*
 * Opens and closes a session, a document lock and a transaction through the connect-session plugin
 * object, forwarding each call by name via Wrapper.WrapperMethodCall. Session_Open is the only
 * method here that returns anything, an int of the kind every other wrapper takes as hSession.
 */
using SelvatroToCivil3DPlugin;
namespace PellaNex
{
    public static class CSelvatroCivil3DSessionWrapper
    {
        const string ProgID = "SelvatroToCivil3DPlugin2014.CSelvatroToCivil3dConnectSessionImpl2014";
        public static int Session_Open(string documentName)
        {
            object[] args = { documentName };
            // Wrapper.Cast turns a failed call into 0: null is not an int, so Cast<int>(null)
            // returns default(int).
            return Wrapper.Cast<int>(Wrapper.WrapperMethodCall<ISelvatroToCivil3DConnectSession>(ProgID, "OpenSession", args));
        }
        public static void Session_Close(int hSession)
        {
            object[] args = { hSession };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DConnectSession>(ProgID, "CloseSession", args);
        }
        public static void Session_OpenDocumentLock(int hSession)
        {
            object[] args = { hSession };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DConnectSession>(ProgID, "OpenDocumentLock", args);
        }
        public static void Session_CloseDocumentLock(int hSession)
        {
            object[] args = { hSession };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DConnectSession>(ProgID, "CloseDocumentLock", args);
        }
        public static void Session_OpenTransaction(int hSession)
        {
            object[] args = { hSession };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DConnectSession>(ProgID, "OpenTransaction", args);
        }
        public static void Session_CloseTransaction(int hSession)
        {
            object[] args = { hSession };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DConnectSession>(ProgID, "CloseTransaction", args);
        }
    }
}

// Stand-in for the plugin that runs inside AutoCAD Civil 3D: sessions and settings. The wrapper
// makes a new plugin object for every call, so the sessions live in one static table.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Interop;
using SelvatroToCivil3DPlugin;

namespace SelvatroToCivil3DPlugin2014
{
    /// <summary>
    /// A session on one drawing open in the running AutoCAD.
    /// </summary>
    internal class Session
    {
        static readonly Dictionary<int, Session> open = new Dictionary<int, Session>();
        static int last_handle;

        public AcadDocument document;
        public bool is_locked;
        public bool in_transaction;
        public int distance_units;
        public int angle_units;
        public double text_size;

        public static int Open(AcadDocument document)
        {
            open[++last_handle] = new Session { document = document };
            return last_handle;
        }
        /// <summary>
        /// A handle that is not an open session throws.
        /// </summary>
        public static Session Get(int hSession)
        {
            Session session;
            if (!open.TryGetValue(hSession, out session))
                throw new ArgumentException("No open session " + hSession);
            return session;
        }
        /// <summary>
        /// Reading the drawing needs its document locked and a transaction open.
        /// </summary>
        public static AcadDocument Drawing(int hSession)
        {
            Session session = Get(hSession);
            if (!session.is_locked || !session.in_transaction)
                throw new InvalidOperationException("Session " + hSession + " needs a document lock and a transaction");
            return session.document;
        }
        public static void Close(int hSession)
        {
            Get(hSession);
            open.Remove(hSession);
        }
    }

    public class CSelvatroToCivil3DConnectSessionImpl2014 : ISelvatroToCivil3DConnectSession
    {
        /// <summary>
        /// Throws for a document name that is not open in the running AutoCAD.
        /// </summary>
        public int OpenSession(string documentName)
        {
            AcadDocument document;
            if (!SelvatroCivil3DUtils.Services.GetAcadInstance().Documents.TryGetValue(documentName, out document))
                throw new ArgumentException(documentName + " is not open");
            return Session.Open(document);
        }
        public void CloseSession(int hSession)
        {
            Session.Close(hSession);
        }
        public void OpenDocumentLock(int hSession)
        {
            Session.Get(hSession).is_locked = true;
        }
        public void CloseDocumentLock(int hSession)
        {
            Session.Get(hSession).is_locked = false;
        }
        public void OpenTransaction(int hSession)
        {
            Session.Get(hSession).in_transaction = true;
        }
        public void CloseTransaction(int hSession)
        {
            Session.Get(hSession).in_transaction = false;
        }
    }

    public class CSelvatroToCivil3DSettingsImpl2014 : ISelvatroToCivil3DSettings
    {
        public void Settings_SetDistanceUnits(int hSession, int units)
        {
            Session.Get(hSession).distance_units = units;
        }
        public void Settings_SetAngleUnits(int hSession, int units)
        {
            Session.Get(hSession).angle_units = units;
        }
        public void GlobalSettings_SetTextSize(int hSession, double text_size)
        {
            Session.Get(hSession).text_size = text_size;
        }
        public void Settings_GetDistanceUnits(int hSession, out int units)
        {
            units = Session.Get(hSession).distance_units;
        }
        public void Settings_GetAngleUnits(int hSession, out int units)
        {
            units = Session.Get(hSession).angle_units;
        }
    }
}

using System;
using Autodesk.AutoCAD.Interop;

namespace PellaNex
{
    /// <summary>
    /// The library's example. It does AutoCAD's part itself: it starts the stand-in from stubs/
    /// with one drawing open, then reads it through the wrappers.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            const string documentName = "site.dwg";
            AcadApplication acad = AcadApplication.Start();
            acad.Open(documentName);

            int hSession = CSelvatroCivil3DSessionWrapper.Session_Open(documentName);
            Console.WriteLine("Session " + hSession + " on " + documentName);
            CSelvatroCivil3DSessionWrapper.Session_OpenDocumentLock(hSession);
            CSelvatroCivil3DSessionWrapper.Session_OpenTransaction(hSession);

            CSelvatroCivil3DSettingsWrapper.Settings_SetDistanceUnits(hSession, 2);
            CSelvatroCivil3DSettingsWrapper.Settings_SetAngleUnits(hSession, 1);
            CSelvatroCivil3DSettingsWrapper.GlobalSettings_SetTextSize(hSession, 2.5);
            int distance_units;
            int angle_units;
            CSelvatroCivil3DSettingsWrapper.Settings_GetDistanceUnits(hSession, out distance_units);
            CSelvatroCivil3DSettingsWrapper.Settings_GetAngleUnits(hSession, out angle_units);
            Console.WriteLine("Distance units " + distance_units + ", angle units " + angle_units);

            CSelvatroCivil3DSessionWrapper.Session_CloseTransaction(hSession);
            CSelvatroCivil3DSessionWrapper.Session_CloseDocumentLock(hSession);
            CSelvatroCivil3DSessionWrapper.Session_Close(hSession);
            acad.Quit();
        }
    }
}

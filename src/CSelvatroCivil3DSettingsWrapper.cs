/*
 * Sets and reads distance units, angle units and global text size through the settings plugin
 * object, using Wrapper.WrapperMethodCall like the other wrappers. Setters pass only inputs, while
 * getters preset units to 0 and read it back from args slot 1, where reflection stores the by-ref
 * output.
 */
using Autodesk.AutoCAD.Interop;
using SelvatroToCivil3DPlugin;
namespace PellaNex
{
    public static class CSelvatroCivil3DSettingsWrapper
    {
        const string ProgID = "SelvatroToCivil3DPlugin2014.CSelvatroToCivil3DSettingsImpl2014";

        public static void Settings_SetDistanceUnits(int hSession, int units)
        {
            object[] args = {
                hSession,
                units };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DSettings>(ProgID, "Settings_SetDistanceUnits", args);
        }
        public static void Settings_SetAngleUnits(int hSession, int units)
        {
            object[] args = {
                hSession,
                units };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DSettings>(ProgID, "Settings_SetAngleUnits", args);
        }

        public static void GlobalSettings_SetTextSize(int hSession, double text_size)
        {
            object[] args = {
                hSession,
                text_size };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DSettings>(ProgID, "GlobalSettings_SetTextSize", args);
        }

        public static void Settings_GetDistanceUnits(int hSession, out int units)
        {
            units = 0;
            object[] args = {
                hSession,
                units };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DSettings>(ProgID, "Settings_GetDistanceUnits", args);
            // A failed call leaves the preset 0, which a caller cannot tell apart from a unit code
            // of 0 returned by the plugin.
            units = (int)args[1];
        }
        public static void Settings_GetAngleUnits(int hSession, out int units)
        {
            units = 0;
            object[] args = {
                hSession,
                units };
            Wrapper.WrapperMethodCall<ISelvatroToCivil3DSettings>(ProgID, "Settings_GetAngleUnits", args);
            units = (int)args[1];
        }
    }
}

/*
 * Checks the session and settings wrappers against a running AutoCAD with site.dwg open. Sessions
 * must get distinct nonzero handles, keep their own unit settings, and lose them on close. xUnit
 * builds a new SessionTests for each test, so the constructor starts AutoCAD and opens the drawing
 * before every test, and Dispose quits it afterward. The failure test quits AutoCAD itself and
 * captures Trace output to check the logged message. A last test covers the default results of
 * Wrapper.Cast.
 */
using System;
using System.Diagnostics;
using System.IO;
using Autodesk.AutoCAD.Interop;
using Xunit;

// The stand-in's AutoCAD and sessions are static, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PellaNex.Tests
{
    public class SessionTests : IDisposable
    {
        const string DocumentName = "site.dwg";
        readonly AcadApplication acad = AcadApplication.Start();

        public SessionTests()
        {
            acad.Open(DocumentName);
        }
        public void Dispose()
        {
            acad.Quit();
        }

        [Fact]
        public void Session_Close_ends_that_session()
        {
            // Opening the same drawing twice must yield two different nonzero handles, since 0 is
            // what Session_Open returns on failure.
            int first = CSelvatroCivil3DSessionWrapper.Session_Open(DocumentName);
            int second = CSelvatroCivil3DSessionWrapper.Session_Open(DocumentName);
            Assert.NotEqual(0, first);
            Assert.NotEqual(0, second);
            Assert.NotEqual(first, second);

            CSelvatroCivil3DSettingsWrapper.Settings_SetDistanceUnits(first, 3);
            CSelvatroCivil3DSessionWrapper.Session_Close(first);
            int units;
            // After Session_Close the handle no longer reaches its stored settings, so reading
            // gives 0 rather than the 3 set before.
            CSelvatroCivil3DSettingsWrapper.Settings_GetDistanceUnits(first, out units);
            Assert.Equal(0, units);
        }

        [Fact]
        public void Units_are_kept_for_each_session()
        {
            int first = CSelvatroCivil3DSessionWrapper.Session_Open(DocumentName);
            int second = CSelvatroCivil3DSessionWrapper.Session_Open(DocumentName);
            CSelvatroCivil3DSettingsWrapper.Settings_SetDistanceUnits(first, 2);
            CSelvatroCivil3DSettingsWrapper.Settings_SetAngleUnits(first, 1);
            // Each session gets different values, so a setter on one session that overwrote the
            // other would fail the asserts below.
            CSelvatroCivil3DSettingsWrapper.Settings_SetDistanceUnits(second, 4);
            CSelvatroCivil3DSettingsWrapper.Settings_SetAngleUnits(second, 3);

            int distance_units;
            int angle_units;
            CSelvatroCivil3DSettingsWrapper.Settings_GetDistanceUnits(first, out distance_units);
            CSelvatroCivil3DSettingsWrapper.Settings_GetAngleUnits(first, out angle_units);
            Assert.Equal(new[] { 2, 1 }, new[] { distance_units, angle_units });
            CSelvatroCivil3DSettingsWrapper.Settings_GetDistanceUnits(second, out distance_units);
            CSelvatroCivil3DSettingsWrapper.Settings_GetAngleUnits(second, out angle_units);
            Assert.Equal(new[] { 4, 3 }, new[] { distance_units, angle_units });
        }

        [Fact]
        public void Session_Open_fails_without_AutoCAD_or_drawing()
        {
            acad.Quit();
            Assert.Equal(0, CSelvatroCivil3DSessionWrapper.Session_Open(DocumentName));

            // AutoCAD runs again but no drawing is opened, so the next Session_Open fails for the
            // missing drawing.
            AcadApplication.Start();
            StringWriter log = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(log);
            Trace.Listeners.Add(listener);
            try
            {
                Assert.Equal(0, CSelvatroCivil3DSessionWrapper.Session_Open(DocumentName));
            }
            finally
            {
                // Removing the listener in finally keeps it out of the global Trace.Listeners for
                // later tests, even when the assert throws.
                Trace.Listeners.Remove(listener);
            }
            // Flush pushes buffered output into the StringWriter before its text is checked.
            listener.Flush();
            Assert.Contains("OpenSession failed", log.ToString());
        }

        [Fact]
        public void Cast_gives_default_for_null_and_other_types()
        {
            Assert.Equal(0, Wrapper.Cast<int>(null));
            // The string "7" is not parsed and gives default 0, so Cast requires a matching type.
            Assert.Equal(0, Wrapper.Cast<int>("7"));
            Assert.Null(Wrapper.Cast<string>(7));
        }
    }
}

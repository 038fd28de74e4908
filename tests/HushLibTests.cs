/*
 * Checks the HushLib helpers on their own: settings round-tripped through settings.txt, string
 * splitting, sound and radio state, and scheduling through schedule.txt. It also checks the Hushx
 * code methods against the owner name that SetOwner writes into the registry.
 */
using System;
using System.IO;
using HushLib;
using Xunit;

namespace Hush.Tests
{
    public class HushLibTests : UiTest
    {
        [Fact]
        public void Settings_AreSavedAndLoadedBack()
        {
            SettingsManager settings = SettingsManager.Instance;
            settings.OperationTime = new DateTime(2026, 12, 14, 16, 20, 5);
            settings.FromStatus = "Vibrate";
            settings.ToStatus = "On";
            settings.PeriodHours = 1;
            settings.PeriodMins = 30;
            settings.LastOperation = 1;
            Assert.True(settings.Save());

            // LoadSettings builds a new instance through the non-public constructor, so each value
            // here comes back from the file, not from the singleton.
            SettingsManager loaded = LoadSettings();
            Assert.Equal(settings.OperationTime, loaded.OperationTime);
            Assert.Equal("Vibrate", loaded.FromStatus);
            Assert.Equal("On", loaded.ToStatus);
            Assert.Equal(1, loaded.PeriodHours);
            Assert.Equal(30, loaded.PeriodMins);
            Assert.Equal(1, loaded.LastOperation);
            // The file opens with a message line, where 16:20 appears as 04:20 on a 12-hour clock.
            Assert.StartsWith("Returning to On mode at 04:20", File.ReadAllText("settings.txt"));

            // Clear leaves the period and the mode, and a cleared change is not pending.
            settings.Clear();
            settings.Save();
            loaded = LoadSettings();
            Assert.Equal(DateTime.MinValue, loaded.OperationTime);
            Assert.Equal(30, loaded.PeriodMins);
            // With nothing pending, the message line changes.
            Assert.StartsWith("Tap here to start timed silence", File.ReadAllText("settings.txt"));
        }

        [Fact]
        public void SplitString_UsesTheWholeDivider()
        {
            // The divider counts only as a whole, and a trailing divider adds no empty item. In
            // the last case, two dividers in a row give an empty item, while the lone * in y*z
            // stays.
            Assert.Equal(new[] { "a", "b" }, StaticUtils.SplitString("a**b**", "**"));
            Assert.Equal(new[] { "a", "b" }, StaticUtils.SplitString("a**b", "**"));
            Assert.Equal(new[] { "x", "", "y*z" }, StaticUtils.SplitString("x\r\n**\r\n\r\n**\r\ny*z", "\r\n**\r\n"));
        }

        [Fact]
        public void Sound_IsSetAndReadBack()
        {
            Assert.Equal("On", StaticUtils.GetSoundStatus());
            foreach (string status in new[] { "Silent", "Vibrate", "On" })
            {
                Assert.True(StaticUtils.SetSoundStatus(status));
                Assert.Equal(status, StaticUtils.GetSoundStatus());
            }
            // Names are matched case-sensitively: the failed call throws and leaves On in place.
            Assert.Throws<Exception>(() => StaticUtils.SetSoundStatus("silent"));
            Assert.Equal("On", StaticUtils.GetSoundStatus());
        }

        [Fact]
        public void Radio_SwitchesToFlightAndBack()
        {
            // With no phone.txt, the line is cellular and at full power.
            Assert.Equal("On", StaticUtils.GetPhoneStatus());
            StaticUtils.SetPhoneStatus("Flight");
            Assert.Equal("Flight", StaticUtils.GetPhoneStatus());
            StaticUtils.SetPhoneStatus("On");
            Assert.Equal("On", StaticUtils.GetPhoneStatus());
        }

        [Fact]
        public void Radio_IsUnknownWithoutCellularLine()
        {
            File.WriteAllLines("phone.txt", new[] { "Modem", "5" });
            Assert.Equal("Unknown", StaticUtils.GetPhoneStatus());
            StaticUtils.SetPhoneStatus("Flight");
            // The line named Modem is left alone: its state stays at 5, full power.
            Assert.Equal("5", File.ReadAllLines("phone.txt")[1]);
        }

        [Fact]
        public void RunAppAtTime_SchedulesAndClears()
        {
            Assert.True(StaticUtils.RunAppAtTime("/phone/HushEvent.exe", new DateTime(2026, 12, 14, 16, 20, 5)));
            Assert.Equal(new[] { "/phone/HushEvent.exe", "2026-12-14 16:20:05" }, Schedule());
            Assert.True(StaticUtils.RunAppAtTime("/phone/HushEvent.exe", DateTime.MinValue));
            Assert.Null(Schedule());
        }

        [Fact]
        public void RegistrationCode_IsFormedFromOwnerAndChecked()
        {
            SetOwner("Test Owner", null);
            Hushx h = new Hushx();
            // SetOwner pads the name with NULs to 18 characters, and gUI returns it without them.
            Assert.Equal("Test Owner", h.gUI());
            string code = h.GRC();
            // GRC with no argument gives the same code as with the owner's name, and another name
            // gives another code.
            Assert.Equal(h.GRC("Test Owner"), code);
            Assert.NotEqual(h.GRC("Test Owner2"), code);
            Assert.Matches("^38[0-9a-f]{2}-[0-9a-f]{4}-[0-9a-f]{4}$", code);
            // The code is accepted in upper case with spaces for dashes; the call must not throw.
            h.CCF(true, code.ToUpper().Replace("-", " "));
        }

        [Fact]
        public void Codes_AreRefused()
        {
            SetOwner("Test Owner", null);
            Hushx h = new Hushx();
            string code = h.GRC();
            // A registration code is no activation code, a changed digit fails the checksum and a
            // short code has the wrong format.
            Assert.Throws<Exception>(() => h.CCF(false, code));
            // Index 13 is the last of the 14 characters. It becomes 1 when it is 0 and 0
            // otherwise, so it always changes.
            string changed = code.Substring(0, 13) + (code[13] == '0' ? '1' : '0');
            Assert.Throws<Exception>(() => h.CCF(true, changed));
            // Twelve characters, missing the last two.
            Assert.Throws<Exception>(() => h.CCF(true, code.Substring(0, 12)));
            // Well formed but not the owner's.
            Assert.False(h.VAC(code, "9800-0000-0199"));
        }

        [Fact]
        public void ActivationCode_IsStoredAndReadBack()
        {
            SetOwner("Test Owner", null);
            Hushx h = new Hushx();
            // Empty while no code is stored.
            Assert.Equal("", h.LAC(""));
            h.SAC("9800-0000-0199");
            // A new instance reads the code back, so SAC keeps it outside the instance.
            Assert.Equal("9800-0000-0199", new Hushx().LAC(""));
        }
    }
}

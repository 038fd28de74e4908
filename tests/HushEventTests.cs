/*
 * Runs HushEvent.exe as its own process after FormHush has applied a mode. It checks that the
 * program puts back the earlier sound or radio state and clears the pending OperationTime. The two
 * processes share that state only through the files in the working folder.
 */
using System;
using HushLib;
using Xunit;

namespace Hush.Tests
{
    public class HushEventTests : UiTest
    {
        private static void PickAndOk(int mode)
        {
            // A nonzero period, so OK is not refused.
            SettingsManager.Instance.PeriodMins = 30;
            FormHush form = Start();
            Click(Find<ButtonStrip>(form, "buttonStrip1").pictures[mode]);
            Find<System.Windows.Forms.Button>(form, "btnOK").PerformClick();
        }

        [Fact]
        public void HushEvent_RestoresSoundAndClearsPendingChange()
        {
            // The phone was on Vibrate before, and comes back to it.
            StaticUtils.SetSoundStatus("Vibrate");
            PickAndOk(0);
            Assert.Equal("Silent", StaticUtils.GetSoundStatus());
            RunHushEvent();
            Assert.Equal("Vibrate", StaticUtils.GetSoundStatus());
            SettingsManager saved = LoadSettings();
            Assert.Equal(DateTime.MinValue, saved.OperationTime);
            Assert.Equal(30, saved.PeriodMins);
        }

        [Fact]
        public void HushEvent_RestoresRadio()
        {
            // With FromStatus set to Flight, HushEvent restores the radio through SetPhoneStatus
            // instead of the sound.
            PickAndOk(2);
            Assert.Equal("Flight", StaticUtils.GetPhoneStatus());
            RunHushEvent();
            Assert.Equal("On", StaticUtils.GetPhoneStatus());
            Assert.Equal(DateTime.MinValue, LoadSettings().OperationTime);
        }

        [Fact]
        public void HushEvent_ChangesNothingWhenNothingIsPending()
        {
            StaticUtils.SetSoundStatus("Vibrate");
            SettingsManager.Instance.FromStatus = "Vibrate";
            SettingsManager.Instance.ToStatus = "On";
            // Saved with OperationTime still at MinValue from Clear. HushEvent takes that as
            // nothing pending and returns before touching the sound.
            SettingsManager.Instance.Save();
            RunHushEvent();
            Assert.Equal("Vibrate", StaticUtils.GetSoundStatus());
        }
    }
}

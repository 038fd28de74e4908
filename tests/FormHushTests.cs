/*
 * Drives FormHush in this process through the UiTest helpers, raising clicks and answering message
 * boxes. It then reads the results from the mode strip, the period labels and the files: the sound
 * state through StaticUtils, settings.txt through LoadSettings and schedule.txt through Schedule.
 * A test seeds SettingsManager.Instance or phone.txt before Start so the form finds the values as
 * it opens.
 */
using System;
using System.IO;
using System.Windows.Forms;
using HushLib;
using Xunit;

namespace Hush.Tests
{
    public class FormHushTests : UiTest
    {
        private static ButtonStrip Strip(FormHush form)
        {
            return Find<ButtonStrip>(form, "buttonStrip1");
        }

        private static DateTime ScheduledTime()
        {
            // Needs a schedule to exist: Schedule returns null without schedule.txt, and indexing
            // that throws. The time is on the file's second line in this format, kept to the
            // second.
            return DateTime.ParseExact(Schedule()[1], "yyyy-MM-dd HH:mm:ss", null);
        }

        [Fact]
        public void Start_RestoresLastModeAndPeriod()
        {
            // These are set on the singleton before Start, because the form takes the mode and
            // period as it opens.
            SettingsManager.Instance.LastOperation = 2;
            SettingsManager.Instance.PeriodHours = 1;
            SettingsManager.Instance.PeriodMins = 30;
            FormHush form = Start();
            Assert.Equal(2, Strip(form).selectedItem);
            Assert.True(Strip(form).pictures[2].Visible);
            Assert.Equal("1 hrs 30 min", Period(form));
            // The UiTest constructor leaves no owner or activation code in the registry, and the
            // label stays shown.
            Assert.True(Find<Label>(form, "lblLicensed").Visible);
        }

        [Fact]
        public void Start_HidesFlightWithoutCellularLine()
        {
            // The first line of phone.txt renames the only line away from "Cellular Line". The 5
            // on the second line keeps it at full power, so only the name differs from the
            // default.
            File.WriteAllLines("phone.txt", new[] { "Modem", "5" });
            FormHush form = Start();
            Assert.False(Strip(form).pictures[2].Visible);
            Assert.False(Strip(form).labels[2].Visible);
            Assert.True(Strip(form).labels[1].Visible);
        }

        [Fact]
        public void Start_StaysNotLicensedWithoutValidCode()
        {
            SetOwner("Test Owner", null);
            Assert.True(Find<Label>(Start(), "lblLicensed").Visible);
            // This code is well formed but is not the one for this owner, as Codes_AreRefused
            // checks with VAC, so the label must stay.
            SetOwner("Test Owner", "9800-0000-0199");
            Assert.True(Find<Label>(Start(), "lblLicensed").Visible);
        }

        [Fact]
        public void Strip_PickedModeIsAppliedAndComesBack()
        {
            SettingsManager.Instance.PeriodHours = 1;
            FormHush form = Start();
            // Click calls the picture's OnClick by reflection. That reaches the strip's handler,
            // which selects the index of that picture.
            Click(Strip(form).pictures[1]);
            Assert.Equal(1, Strip(form).selectedItem);
            Find<Button>(form, "btnOK").PerformClick();
            Assert.Equal("Vibrate", StaticUtils.GetSoundStatus());
            Assert.Equal(1, LoadSettings().LastOperation);
            // The change is still pending at the next start, which asks about it first.
            FormHush next = null;
            // The pending Vibrate change makes the new form ask first. Answering No leaves it
            // pending, and the strip shows the saved mode again.
            Answer(DialogResult.No, () => next = Start());
            Assert.Equal(1, Strip(next).selectedItem);
        }

        [Fact]
        public void Ok_AppliesSilentSavesAndSchedules()
        {
            SettingsManager.Instance.PeriodMins = 30;
            FormHush form = Start();
            Find<Button>(form, "btnOK").PerformClick();
            Assert.True(form.IsDisposed);
            Assert.Equal("Silent", StaticUtils.GetSoundStatus());
            SettingsManager saved = LoadSettings();
            Assert.Equal("Silent", saved.FromStatus);
            // FromStatus keeps the mode applied, and ToStatus keeps the one HushEvent goes back
            // to, here On from the starting state.
            Assert.Equal("On", saved.ToStatus);
            Assert.Equal(30, saved.PeriodMins);
            Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HushEvent.exe"), Schedule()[0]);
            // The run time is taken when OK is pressed and stored to the second, so it falls a
            // little under 30 minutes from now.
            Assert.InRange(ScheduledTime(), DateTime.Now.AddMinutes(29), DateTime.Now.AddMinutes(30));
        }

        [Fact]
        public void Ok_RefusesZeroPeriod()
        {
            FormHush form = Start();
            // UiTest left the period at 0 hours 0 minutes, so OK shows this box. Answer dismisses
            // it and returns its caption.
            Assert.Equal("Hush - Invalid Entry", Answer(DialogResult.OK, Find<Button>(form, "btnOK").PerformClick));
            Assert.False(form.IsDisposed);
            // A refused OK leaves the form open and writes, applies and schedules nothing.
            Assert.False(File.Exists("settings.txt"));
            Assert.Equal("On", StaticUtils.GetSoundStatus());
            Assert.Null(Schedule());
        }

        [Fact]
        public void Cancel_ClosesAndChangesNothing()
        {
            SettingsManager.Instance.PeriodHours = 1;
            FormHush form = Start();
            Click(Strip(form).pictures[1]);
            Find<Button>(form, "btnCancel").PerformClick();
            Assert.True(form.IsDisposed);
            Assert.False(File.Exists("settings.txt"));
            Assert.Equal("On", StaticUtils.GetSoundStatus());
            Assert.Null(Schedule());
        }

        [Fact]
        public void PendingChange_IsRunNowOnlyWhenAsked()
        {
            SettingsManager.Instance.ToStatus = "On";
            SettingsManager.Instance.FromStatus = "Silent";
            SettingsManager.Instance.OperationTime = DateTime.Now.AddHours(1);
            SettingsManager.Instance.Save();
            // Writes a change due in an hour, as an applied OK leaves it, so the next start finds
            // it pending.
            StaticUtils.RunAppAtTime("HushEvent.exe", SettingsManager.Instance.OperationTime);

            Assert.Equal("mobile HUSH", Answer(DialogResult.No, () => Start()));
            Assert.InRange(ScheduledTime(), DateTime.Now.AddMinutes(59), DateTime.Now.AddHours(1));

            // Answering Yes moves the run of HushEvent.exe to now.
            Assert.Equal("mobile HUSH", Answer(DialogResult.Yes, () => Start()));
            Assert.EndsWith("HushEvent.exe", Schedule()[0]);
            Assert.InRange(ScheduledTime(), DateTime.Now.AddSeconds(-2), DateTime.Now.AddSeconds(1));
            // The settings keep their OperationTime. The "s" format compares the two values to the
            // second.
            Assert.Equal(SettingsManager.Instance.OperationTime.ToString("s"), LoadSettings().OperationTime.ToString("s"));
        }

        [Fact]
        public void TimePage_ShowsEndTimeAndKeepsPeriod()
        {
            SettingsManager.Instance.PeriodHours = 2;
            FormHush form = Start();
            TimeEntry page = Find<TimeEntry>(form, "timeEntry1");
            DateTime end = DateTime.Now.AddHours(2);
            // Clicking picTime slides the time page in, and Left reaching 0 marks the slide as
            // done.
            Click(Find<PictureBox>(form, "picTime"));
            Assert.True(Pump(5000, () => page.Visible && page.Left == 0));
            // The page shows now plus the period as hours and minutes: at 14:05 with 2 hours it
            // reads 16:05.
            Assert.Equal(end.ToString("HH:mm"), Find<Label>(page, "lblHour").Text + ":" + Find<Label>(page, "lblMin").Text);
            Assert.Equal(2, form.Hours);
            Assert.Equal(0, form.Minutes);

            Click(Find<PictureBox>(form, "picPeriod"));
            Assert.True(Pump(5000, () => !page.Visible));
            Assert.Equal("2 hrs 0 min", Period(form));
        }

        [Fact]
        public void TimePage_EndTimeSetsPeriod()
        {
            SettingsManager.Instance.PeriodHours = 2;
            FormHush form = Start();
            TimeEntry page = Find<TimeEntry>(form, "timeEntry1");
            Click(Find<PictureBox>(form, "picTime"));
            Assert.True(Pump(5000, () => page.Visible));
            // Midnight has passed today, so 00:00 is tomorrow's.
            Find<NumberSpin>(page, "spinHour").CurrentValue = 0;
            Find<NumberSpin>(page, "spinMin").CurrentValue = 0;
            Assert.True(Find<Label>(page, "lblTomorrow").Visible);
            // The period is the minutes left until midnight: at 22:15 that is 1440 - 1335 = 105,
            // or 1 hour 45 minutes.
            Assert.Equal(24 * 60 - (DateTime.Now.Hour * 60 + DateTime.Now.Minute), form.Hours * 60 + form.Minutes);

            // The current minute is today's and gives no period.
            if (DateTime.Now.Second == 59)
                System.Threading.Thread.Sleep(1000);
            // The wait above keeps this read of DateTime.Now and the next one in the same minute.
            Find<NumberSpin>(page, "spinHour").CurrentValue = DateTime.Now.Hour;
            Find<NumberSpin>(page, "spinMin").CurrentValue = DateTime.Now.Minute;
            Assert.False(Find<Label>(page, "lblTomorrow").Visible);
            Assert.Equal(0, form.Hours * 60 + form.Minutes);
        }
    }
}

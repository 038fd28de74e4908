using System;
using HushLib;

namespace HushEvent
{
	/// <summary>
	/// Run at the end of the period that Hush scheduled: it returns the phone to the saved mode and
	/// clears the pending change.
	/// </summary>
	class Program
	{
		[MTAThread]
		static void Main()
		{
			SettingsManager settings=SettingsManager.Instance;
			// An OperationTime of DateTime.MinValue means no change is pending.
			if(settings.OperationTime==DateTime.MinValue)
				return;
			if(settings.FromStatus=="Flight")
				StaticUtils.SetPhoneStatus(settings.ToStatus);
			else
				StaticUtils.SetSoundStatus(settings.ToStatus);
			settings.Clear();
			settings.Save();
		}
	}
}

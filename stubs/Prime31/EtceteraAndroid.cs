// Stand-in for the Prime31 Etcetera plug-in (Android): the device's share sheet and local
// notifications. Nothing is shown; each call prints what the device would show, and the scheduled
// notifications are kept so the host can read them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prime31 {

	public static class EtceteraAndroid {

		static readonly Dictionary<int, long> due = new Dictionary<int, long>();
		static readonly Dictionary<int, string> titles = new Dictionary<int, string>();
		static int lastId = 0;

		/// <summary>Host: the notifications still scheduled, id -> seconds from the moment it was scheduled.</summary>
		public static readonly IReadOnlyDictionary<int, long> scheduled = new ReadOnlyDictionary<int, long>(due);

		/// <summary>Opens the share sheet: prints the chooser's title, the subject and the body.</summary>
		public static void shareWithNativeShareIntent (string body, string subject, string chooserTitle, string fileToShare) {
			Console.WriteLine("[share] chooser \"" + chooserTitle + "\": " + subject + " / " + body);
		}

		/// <summary>Schedules a notification secondsFromNow from now; returns its new id.</summary>
		public static int scheduleNotification (long secondsFromNow, string title, string subtitle, string tickerText, string extraData) {
			lastId++;
			due[lastId] = secondsFromNow;
			titles[lastId] = title;
			Console.WriteLine("[notification] #" + lastId + " in " + secondsFromNow + " s: " + title + " - " + subtitle);
			return lastId;
		}

		/// <summary>Cancels a scheduled notification; an id that is not scheduled changes nothing.</summary>
		public static void cancelNotification (int notificationId) {
			if (due.Remove(notificationId)) {
				Console.WriteLine("[notification] #" + notificationId + " cancelled: " + titles[notificationId]);
				titles.Remove(notificationId);
			}
		}
	}
}

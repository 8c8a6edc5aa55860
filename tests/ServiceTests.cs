/*
 * Tests the service classes: reminder scheduling through NotificationServices, the start-popup
 * stage of MFakeUpdateWrap, the AdNotifier events, banner sizing, the texture cache and
 * Replacements. Reminders adds the wrapper and runs 0.2 s so it can schedule. Series checks that
 * 30 reminders are spaced by the given minutes and that each text is a line of the "notification"
 * resource. Deliver schedules a reminder that is already due and steps one frame so the wrapper
 * handles it.
 */
using System;
using System.IO;
using System.Reflection;
using AMEvents;
using UnityEngine;
using Xunit;

public class ServiceTests : SceneTest {
	static PushNotificationsIOS Reminders(bool test) {
		PushNotificationsWrapper w = null;
		Engine.Load(() => { w = Level.Make("push", 0, 0).AddComponent<PushNotificationsWrapper>(); w.test = test; });
		Engine.Run(0.2f);
		return w.GetComponent<PushNotificationsIOS>();
	}

	static LocalNotification[] Series(double minutes) {
		string[] lines = ((TextAsset)Resources.Load("notification")).text.Split('\n');
		LocalNotification[] s = NotificationServices.scheduledLocalNotifications;
		Assert.Equal(30, s.Length);
		for (int i = 0; i < 30; i++) {
			// Reminder i must fall within one minute before (i + 1) × minutes. In test mode that
			// gives reminder 0 between 2 and 3 minutes, and the minute of slack covers the time
			// since scheduling.
			Assert.InRange((s[i].fireDate - DateTime.Now).TotalMinutes, minutes * (i + 1) - 1, minutes * (i + 1));
			Assert.Contains(s[i].alertBody, lines);
		}
		return s;
	}

	static void Deliver(string body) {
		NotificationServices.ScheduleLocalNotification(new LocalNotification { fireDate = DateTime.Now.AddSeconds(-1), alertBody = body });
		Engine.Step();
	}

	[Fact]
	public void RemindersAreScheduledInHoursAndADeliveredOneIsTheLastMessage() {
		// The wrapper caches the first message of the process: clear it.
		typeof(PushNotificationsWrapper).GetField("_lastPushNoteText", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		PushNotificationsIOS ios = Reminders(false);
		// 720 minutes puts the reminders twelve hours apart.
		Series(12 * 60);
		Assert.Null(PushNotificationsWrapper.lastPushNoteText);
		Deliver("Come back!");
		Assert.Equal("Come back!", ios.currentMessage);
		Assert.Equal("Come back!", PushNotificationsWrapper.lastPushNoteText);
	}

	[Fact]
	public void TestModeStepsInMinutesAndADeliveryRenewsTheSeriesOnce() {
		Reminders(true);
		LocalNotification[] before = Series(3);
		Deliver("Hi");
		LocalNotification[] after = Series(3);
		// After delivery no reminders are pending delivery, and the series has been replaced by
		// new ones.
		Assert.Equal(0, NotificationServices.localNotificationCount);
		foreach (LocalNotification n in after) Assert.DoesNotContain(n, before);
		Engine.Step();
		// A further frame must not schedule the series again.
		Assert.Equal(after, NotificationServices.scheduledLocalNotifications);
	}

	static void Frames(int n) {
		// Each frame steps the engine first and then runs the wrapper's update.
		for (; n > 0; n--) { Engine.Step(); MFakeUpdateWrap.OnUpdate(); }
	}

	[Fact]
	public void StartPopupFollowsTheStatusesThenHidesAfterTheDelay() {
		AMEvents.AMEvents.showStartPopup = true;
		MFakeUpdateWrap.Initialisation();
		Assert.True(MFakeUpdateWrap.ListenerReady);
		Assert.Equal(3, MFakeUpdateWrap.stage);
		string seen = "";
		// The handler records the stage at the moment each status change is raised.
		Action<string, float> h = (n, s) => seen += MFakeUpdateWrap.stage;
		AMEvents.AMEvents.ChangeStatus += h;
		AMEvents.AMEvents.SetStatus(new[] { "install", "check", "download" }, true);
		AMEvents.AMEvents.ChangeStatus -= h;
		// The stages seen were 2, 0 and 1 in turn, and the stage returns to 3 afterwards.
		Assert.Equal("201", seen);
		Assert.Equal(3, MFakeUpdateWrap.stage);
		// The stage stays 3 for 114 frames and reaches 4 within 12 more.
		Frames(114);
		Assert.Equal(3, MFakeUpdateWrap.stage);
		Frames(12);
		Assert.Equal(4, MFakeUpdateWrap.stage);
	}

	[Fact]
	public void NoStartPopupWantedGivesStageMinusOne() {
		AMEvents.AMEvents.showStartPopup = false;
		MFakeUpdateWrap.Initialisation();
		// The static flag is restored so later tests start from the default.
		AMEvents.AMEvents.showStartPopup = true;
		Assert.False(MFakeUpdateWrap.ListenerReady);
		Assert.Equal(-1, MFakeUpdateWrap.stage);
	}

	[Fact]
	public void EachAdNotifierCallRaisesOnlyItsOwnEvent() {
		Action[] on = { AdNotifier.OnAdUnknown, AdNotifier.Interstitial.OnInterstitialImpression, AdNotifier.Interstitial.OnInterstitialUnknown,
			AdNotifier.Banner.OnBannerImpression, AdNotifier.Banner.OnBannerClick, AdNotifier.Banner.OnBannerUnknown };
		// With no handlers attached, the calls must still run without error.
		foreach (Action a in on) a();
		string seen = "";
		Action[] h = new Action[6];
		for (int i = 0; i < 6; i++) { int k = i; h[i] = () => seen += k; }
		AdNotifier.Unknown += h[0]; AdNotifier.Interstitial.Impression += h[1]; AdNotifier.Interstitial.Unknown += h[2];
		AdNotifier.Banner.Impression += h[3]; AdNotifier.Banner.Click += h[4]; AdNotifier.Banner.Unknown += h[5];
		foreach (Action a in on) a();
		AdNotifier.Unknown -= h[0]; AdNotifier.Interstitial.Impression -= h[1]; AdNotifier.Interstitial.Unknown -= h[2];
		AdNotifier.Banner.Impression -= h[3]; AdNotifier.Banner.Click -= h[4]; AdNotifier.Banner.Unknown -= h[5];
		// Each handler appends its own index once, so "012345" shows that each call raised only
		// its own event.
		Assert.Equal("012345", seen);
	}

	[Fact]
	public void BannerSizeComesFromTheScreen() {
		Screen.SetResolution(640, 960, true);
		MBanner.resize();
		Assert.Equal(640, MBanner.width);
		Assert.Equal(100, MBanner.height);
	}

	[Fact]
	public void ATextureIsLoadedFromResourcesOnce() {
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "servicetex.png");
		byte[] png = new byte[24];
		// Only the width and height fields are filled in, and the file is deleted right after
		// loading.
		png[19] = 40; png[23] = 20; // PNG header: width, height big-endian at 16, 20
		File.WriteAllBytes(file, png);
		Texture2D t = MAssets.getTexture("servicetex");
		File.Delete(file);
		Assert.Equal(40, t.width);
		Assert.Equal(20, t.height);
		// The second load succeeds with the file gone and returns the same instance, so the
		// texture is served from the cache.
		Assert.Same(t, MAssets.getTexture("servicetex"));
	}

	[Fact]
	public void ReplacementsAnswerAsWritten() {
		Assert.Same(System.Globalization.CultureInfo.InvariantCulture, Replacements.Thread.GetCurrentCulture(System.Threading.Thread.CurrentThread));
		Assert.Null(Replacements.Encoding.InvokeI18N("x", 1));
		Assert.Equal("MOOIE ENUM HOOR", new Replacements.Enum().ToString("G"));
		Assert.Equal("MOOIE ENUM HOOR", new Replacements.Enum().ToString("G", null));
		Assert.False(Replacements.MSCompatUnicodeTable.IsReady);
		// Only checks that the call returns without throwing.
		Replacements.Attribute.CheckParameters(null, typeof(int));
	}
}

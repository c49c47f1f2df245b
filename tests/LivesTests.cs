/*
 * Tests life regeneration from a deadline saved in PlayerPrefs under lifeValue as a DateTime
 * binary string. Loading the menu restores overdue lives up to ten, saves the next deadline,
 * schedules an Android notification for it and shows or hides the countdown.
 */
using System;
using System.Linq;
using System.Threading;
using Prime31;
using UnityEngine;
using Xunit;

public class LivesTests : Play {

	static void Deadline(double seconds) {
		// ToBinary matches the FromBinary read back in the first test; a negative number of
		// seconds puts the deadline in the past.
		PlayerPrefs.SetString("lifeValue", DateTime.Now.AddSeconds(seconds).ToBinary().ToString());
	}

	[Fact]
	public void OverdueLivesComeBackAndTheCountdownCarriesTheRest() {
		PlayerPrefs.SetInt("MyLife", 7);
		// The countdown shows 15:00 after a loss, which points to one life every 900 s. A deadline
		// 1000 s past then yields lives at −1000 s and −100 s, so seven becomes nine, and the next
		// is due in 800 s, shown as 13:20.
		Deadline(-1000);
		Load("menu");
		LifeSettingsScript lives = Find<LifeSettingsScript>("LifeSettings");
		Assert.Equal(9, Settings.MyLife);
		DateTime next = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("lifeValue")));
		Assert.InRange((next - DateTime.Now).TotalSeconds, 795, 800);
		Assert.True(lives.goTime.activeSelf);
		Assert.Matches("^13:(1[5-9]|20)$", lives.valueTime.text);
		// The highest scheduled id is the notification just set; its id is saved and its delay
		// matches the countdown.
		int id = EtceteraAndroid.scheduled.Keys.Max();
		Assert.Equal(id, PlayerPrefs.GetInt("lifeNotificationId"));
		Assert.InRange(EtceteraAndroid.scheduled[id], 795, 800);
	}

	[Fact]
	public void LivesStopAtTenAndACountAboveTenIsLeftAlone() {
		PlayerPrefs.SetInt("MyLife", 9);
		Deadline(-1000);
		Load("menu");
		// From nine, the same overdue deadline adds only one life: the count stops at ten and the
		// countdown hides.
		Assert.Equal(10, Settings.MyLife);
		Assert.False(Find<LifeSettingsScript>("LifeSettings").goTime.activeSelf);

		PlayerPrefs.SetInt("MyLife", 7);
		Deadline(0.3);
		Load("menu");
		LifeSettingsScript lives = Find<LifeSettingsScript>("LifeSettings");
		Assert.True(lives.goTime.activeSelf);
		Settings.MyDiamond = 12;
		// Buying at the menu adds ten lives, seven to 17. Once the 0.3 s deadline passes, the next
		// frame leaves 17 as it is and hides the countdown.
		Tap(Find<PanelLifeMenuScript>("PanelLifeMenu").mainGO.transform, "buy");
		Thread.Sleep(400);
		Host.Frame();
		Assert.Equal(17, Settings.MyLife);
		Assert.False(lives.goTime.activeSelf);
	}

	[Fact]
	public void LivesLostFromFullCountFromTheLoss() {
		// An hour-old deadline with full lives: after two deaths the countdown starts fresh at
		// 15:00 from the loss.
		Deadline(-3600);
		Load("level_1");
		GameObject player = GameObject.Find("Voulpy");
		Host.Enter(player, GameObject.Find("GroundKill"));
		Host.Enter(player, GameObject.Find("GroundKill"));
		Load("menu");
		Assert.Equal(8, Settings.MyLife);
		Assert.Matches("^(14:59|15:00)$", Find<LifeSettingsScript>("LifeSettings").valueTime.text);
	}
}

/*
 * Drives level 5 with all three bonuses picked up at once, then checks the grounder's blast and
 * its three uses, and uses Host.Run to advance time until each bonus lapses in turn. A reload then
 * checks that a death on the hammer cancels the bonuses and shows the grounder pick-up again.
 */
using UnityEngine;
using Xunit;

public class BonusTests : Play {

	/// <summary>
	/// Each bonus is taken by entering the trigger of its pick_up child, which is found through the
	/// active bonus object.
	/// </summary>
	static void PickAll(GameObject player) {
		foreach (string bonus in new[] { "Bonus_flying", "BonusGrounder", "Bonus_nitro" })
			Host.Enter(player, GameObject.Find(bonus).transform.FindChild("pick_up").gameObject);
	}

	[Fact]
	public void BonusesRunTheirCourseAndADeathEndsThem() {
		Load("level_5");
		LevelDataScript level = Find<LevelDataScript>("LevelData");
		GameObject player = GameObject.Find("Voulpy");
		GrounderScript tnt = player.GetComponent<GrounderScript>();
		Transform camera = GameObject.Find("Main Camera").transform;
		PickAll(player);
		Assert.True(level.planeur && level.grounder && level.nitro);
		Assert.True(level.NitroReward.activeSelf);
		// The controller's smash: the blast, then one use of three.
		tnt.DamageAround();
		tnt.UseGrounder();
		Assert.Null(GameObject.Find("crab_0"));
		Assert.Null(GameObject.Find("box_0"));
		Assert.NotNull(GameObject.Find("crab_1"));
		// Level 5's first mission: monsters blown up.
		Assert.Equal(1, PlayerPrefs.GetInt("mission_5_0"));
		Assert.NotEqual(Vector3.zero, camera.localPosition);
		tnt.UseGrounder();
		Assert.True(level.grounder);
		tnt.UseGrounder();
		Assert.False(level.grounder);

		// The times add up: by 1.2 s the camera is back at rest while nitro still lasts, nitro
		// ends by 1.4 s, and the flying bonus ends by 2.4 s.
		Host.Run(1.2f);
		Assert.Equal(Vector3.zero, camera.localPosition);
		Assert.True(level.NitroReward.activeSelf);
		Host.Run(0.2f);
		Assert.False(level.nitro || level.NitroReward.activeSelf);
		Assert.True(level.planeur);
		Host.Run(1f);
		Assert.False(level.planeur);

		Load("level_5");
		level = Find<LevelDataScript>("LevelData");
		player = GameObject.Find("Voulpy");
		tnt = player.GetComponent<GrounderScript>();
		level.StartTimer();
		Host.Run(0.1f);
		PickAll(player);
		Host.Enter(player, GameObject.Find("Hammer"));
		Assert.False(level.planeur || level.nitro || level.NitroReward.activeSelf);
		Assert.False(tnt.CanUseGrounder() || tnt.tntGO.activeSelf);
		Assert.True(GameObject.Find("BonusGrounder").transform.FindChild("pick_up").gameObject.activeSelf);
	}
}

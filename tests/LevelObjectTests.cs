/*
 * Checks that level_1's props start as scripted and react to the player, the camera, visibility
 * and time. The crab wakes when seen unless DisableEnemy was broadcast to it first. A magnet pull,
 * looping wave sprites, a billboard that faces the camera, and delayed hammer, bonus pop-up and
 * Bernard animations are then stepped frame by frame and by seconds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelObjectTests : Play {

	[Fact]
	public void LevelObjectsPlayTheirParts() {
		Load("level_1");
		GameObject player = GameObject.Find("Voulpy");
		HammerScript hammer = Find<HammerScript>("Hammer");
		Assert.Equal("hit", hammer.myAnimator.state);
		Assert.True(hammer.trail.enabled);
		Animator boat = Find<Animator>("BladeBoat");
		Assert.Equal("bladeBoatRotate", boat.state);
		Assert.Equal(2f, boat.speed);
		Text advice = Find<BernardScript>("Bernard").valueText;
		Assert.Equal("Hello, I am Bernard!", advice.text);
		// The bubble's expected width is 20 × 34; the greeting has 20 characters.
		Assert.Equal(20 * 34, advice.rectTransform.sizeDelta.x);
		Assert.True(Find<Camera>("Main Camera").renders > 0);
		Assert.Equal(32, Find<Camera>("_Main Camera_GrayScaleTmpCam").cullingMask);

		GameObject crab = GameObject.Find("crab_1");
		// Host.Visible reports the crab as seen or unseen, and being seen enables its CrabeScript.
		Host.Visible(crab, true);
		Assert.True(crab.GetComponent<CrabeScript>().enabled);
		Host.Visible(crab, false);
		// The sleep boost's message.
		crab.BroadcastMessage("DisableEnemy");
		// Once disabled, being seen again no longer turns the script back on.
		Host.Visible(crab, true);
		Assert.False(crab.GetComponent<CrabeScript>().enabled);

		Host.Enter(player, GameObject.Find("BossDoor"));
		Assert.Equal("BossDoorOpen", Find<Animator>("BossDoor").state);
		Tap(GameObject.Find("PanelStart").transform, "go");
		Assert.Equal("PanelStartGoOut", Find<Animator>("PanelStart").state);
		PanelBonusManagerScript pops = Find<PanelBonusManagerScript>("PanelBonus");
		pops.ShowTntPanel();
		// The TNT pop-up is entry 1 in both panels and animator, so its ok plays ClosePopBonus on
		// animator[1].
		Tap(pops.panels[1].transform, "ok");
		Assert.Equal("ClosePopBonus", pops.animator[1].state);
		BenardVisibleScript bernard = Find<BenardVisibleScript>("Bernard");
		Host.Visible(bernard.gameObject, true);

		// The player enters the magnet while moving down. After the 50 frames below, it sits
		// within 1 unit of (80, 10, 0).
		player.GetComponent<CharacterController>().velocity = new Vector3(0, -1, 0);
		Host.Enter(player, GameObject.Find("Magnet"));
		Transform camera = GameObject.Find("Main Camera").transform;
		// With the camera turned 90°, the check below shows the billboard's forward axis points
		// back along the camera's view.
		camera.rotation = Quaternion.Euler(0, 90, 0);
		Image waves = Find<LoopSpriteScript>("Waves").reference;
		List<string> seen = new List<string> { waves.sprite.name };
		// Records the sprite only when it changes, so over 50 frames the waves must cycle wave_0,
		// wave_1 and wave_2, then wrap to wave_0 and change no more.
		for (int i = 0; i < 50; i++) {
			Host.Frame();
			if (waves.sprite.name != seen.Last())
				seen.Add(waves.sprite.name);
		}
		Assert.Equal(new[] { "wave_0", "wave_1", "wave_2", "wave_0" }, seen);
		Assert.True(Vector3.Distance(player.transform.position, new Vector3(80, 10, 0)) < 1);
		Vector3 facing = GameObject.Find("Billboard").transform.rotation * Vector3.forward;
		Assert.True((facing - camera.rotation * Vector3.back).magnitude < 0.001f);
		// The trail is now off and recharge is not yet set; 0.7 s later it is.
		Assert.False(hammer.trail.enabled);
		Assert.False(hammer.myAnimator.GetBool("recharge"));
		Host.Run(0.7f);
		Assert.True(hammer.myAnimator.GetBool("recharge"));
		// The TNT pop-up is still active 0.7 s after its ok was tapped and gone 1.4 s later.
		// Bernard's Emergence starts only then, and his popChat follows a second after that.
		Assert.True(pops.panels[1].activeSelf);
		Assert.Null(bernard.myAnimator.state);
		Host.Run(1.4f);
		Assert.False(pops.panels[1].activeSelf);
		Assert.Equal("Emergence", bernard.myAnimator.state);
		Assert.Null(bernard.imageAnim.state);
		Host.Run(1f);
		Assert.Equal("popChat", bernard.imageAnim.state);
	}
}

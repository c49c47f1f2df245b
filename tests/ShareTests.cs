/*
 * Taps the end panel's share button in level_1 and checks the console, where the share call prints
 * the chooser title, the message and the store link.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ShareTests : Play {

	[Fact]
	public void SharingAResultOpensTheShareSheetWithTheStoreLink() {
		Load("level_1");
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		Tap(Find<LevelDataScript>("LevelData").panelEnd, "share");
		// Console output is captured only between the two SetOut calls, then restored.
		Console.SetOut(console);
		Assert.Contains("[share] chooser \"share with\": beat my time! / can you beat my time? come and play! https://play.google.com/store/apps/details?id=com.zenvatragames.lilkraken", printed.ToString());
	}
}

/*
 * Shows one reward card per loot kind. ShowElement adds the loot to GameSettingsScript at once,
 * while the card's text counts up from the old value over about two seconds. Bonus cards fill a
 * slider and light upgradeAvailable when the next level is reached.
 */
using UnityEngine;
using Xunit;
using Loot = OneRewardScript.loot;

public class RewardTests : Play {

	[Fact]
	public void RewardCardsAddTheirLootAndCountUp() {
		Load("menu");
		OneRewardScript card = Find<OneRewardScript>("RewardCard");
		Settings.MyGold = 100;
		card.ShowElement(Loot.gold, 50);
		// Gold is added at once, 100 to 150, while the text still reads 100 with +50. It still
		// shows 100 at 1.2 s and 150 by 2.2 s.
		Assert.Equal(("100", "+50", 150), (card.resourcesText.text, card.numericText.text, Settings.MyGold));
		Host.Run(1.2f);
		Assert.Equal("100", card.resourcesText.text);
		Host.Run(1f);
		Assert.Equal("150", card.resourcesText.text);

		card.ShowElement(Loot.life, 3);
		Host.Run(2f);
		Assert.Equal(("13", 13), (card.resourcesText.text, Settings.MyLife));

		Settings.MySeagull = 1;
		card.ShowElement(Loot.fly, 1);
		// One seagull plus one more fills the 2-slot slider for fly, which turns on
		// upgradeAvailable.
		Assert.Equal("1/2", card.sliderText.text);
		Assert.False(card.upgradeAvailable.activeSelf);
		Host.Run(2f);
		Assert.Equal("2/2", card.sliderText.text);
		Assert.True(card.upgradeAvailable.activeSelf);

		Settings.MyLevelTNT = 2;
		card.ShowElement(Loot.tnt, 2);
		Host.Run(2f);
		// At TNT level 2 the slider holds 4, so two TNT read 2/4 and no upgrade is offered.
		Assert.Equal(("2/4", 2), (card.sliderText.text, Settings.MyTNT));
		Assert.False(card.upgradeAvailable.activeSelf);

		card.ShowElement(Loot.sleep, 3);
		Host.Run(2f);
		Assert.Equal(("3", 3), (card.resourcesText.text, Settings.MySleep));
	}
}

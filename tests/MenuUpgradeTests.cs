/*
 * Checks the upgrade figures BonusSettingsScript reports for fly, nitro and TNT, and the LEVEL
 * labels. Labels and figures follow the levels set in GameSettingsScript at once, without a new
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Bonus = BonusSettingsScript.bonus;

public class MenuUpgradeTests : Play {

	[Fact]
	public void UpgradeFiguresSumTheLevelsAndLabelsFollowThem() {
		Load("menu");
		BonusSettingsScript figures = Find<BonusSettingsScript>("BonusSettings");
		Text fly = Find<Text>("level_fly"), tnt = Find<Text>("level_tnt"), nitro = Find<Text>("level_nitro");
		Assert.Equal("LEVEL 1", fly.text);
		// At level 1, fly costs 5, has speed 24 and lasts 2.3 s; the next level adds 1 speed and
		// 0.1 s.
		Assert.Equal((5, 24, 2.3f, 1, 0.1f), (figures.GetPrice(Bonus.fly), figures.GetCurrSpeed(Bonus.fly), figures.GetCurrDuration(Bonus.fly), figures.GetNextSpeed(Bonus.fly), figures.GetNextDuration(Bonus.fly)));

		Settings.MyLevelSeagull = 2;
		Assert.Equal("LEVEL 2", fly.text);
		Assert.Equal(10, figures.GetPrice(Bonus.fly));
		// At level 2 the price is 10 and the duration is 2.3 + 0.1 = 2.4 s, compared to 4
		// decimals.
		Assert.Equal(2.4f, figures.GetCurrDuration(Bonus.fly), 4);

		Settings.MyLevelNitro = 3;
		Assert.Equal("LEVEL 3", nitro.text);
		Assert.Equal((100, 24, 1), (figures.GetPrice(Bonus.nitro), figures.GetCurrSpeed(Bonus.nitro), figures.GetNextSpeed(Bonus.nitro)));
		Assert.Equal(1.5f, figures.GetCurrDuration(Bonus.nitro), 4);

		Settings.MyLevelTNT = 2;
		Assert.Equal(3.2f, figures.GetCurrDuration(Bonus.tnt), 4);
		Settings.MyLevelTNT = 3;
		Assert.Equal("LEVEL 3", tnt.text);
		// TNT has no speed figure, and at level 3 its next step adds 0.3 s.
		Assert.Equal(0.3f, figures.GetNextDuration(Bonus.tnt), 4);
		Assert.Equal(0, figures.GetCurrSpeed(Bonus.tnt));

		Settings.MyTNT = 9;
		// Levelling TNT at level 3 needs ten TNT: nine is refused.
		Assert.False(figures.CanLevelUp(Bonus.tnt));
		Settings.MyTNT = 10;
		Assert.True(figures.CanLevelUp(Bonus.tnt));
	}
}

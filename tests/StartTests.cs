// The start: the scene as play builds it, the start screen, the first panel, the fight and the panels.
using System.Linq;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartScreenOpensFirstPanelFightsAndEveryPanelButtonOpensItsPanel()
	{
		Launch();
		Assert.Contains("VER 2.10 G", Do("screen"));
		Do("click StartButton");
		Assert.Equal(UI.PANEL.QUEST, Scene.UIMgr.CurrentPanel);
		Do("wait 120");
		Assert.True(Player.record.GetRecordData(PLAYER.RECORD.MAX_STAGE) > 1);
		for (int i = 0; i < (int)UI.PANEL.MAX; i++)
		{
			Do($"click {(UI.PANEL)i}/PanelButton");
			Assert.Equal((UI.PANEL)i, Scene.UIMgr.CurrentPanel);
			Assert.True(Do("screen").Split('\n').Count(l => !l.StartsWith("UpperObj")) > 2, ((UI.PANEL)i).ToString());
		}
	}

	[Fact]
	public void FirstStartInAnotherLanguageOpensRanking()
	{
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
		Play();
		Assert.Equal(UI.PANEL.RANKING, Scene.UIMgr.CurrentPanel);
	}
}

/*
 * Checks the Begin scene's menu: which level buttons are locked for a guest or a signed-in user,
 * the two check boxes and their prefs, the portrait picker, and the quit dialog behind Escape.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void LevelsAreLockedAboveTheGuestsPrefOrTheUsersPassedLevel()
	{
		// A guest's open levels come from nouser_passlevel: "3" opens levels 1 to 3 and leaves the
		// other 224 of the 227 buttons locked.
		PlayerPrefs.SetString("nouser_passlevel", "3");
		Play("Begin", "call BeginEvent.BeginToLevel");
		bool[] locks = Locks();
		Assert.Equal(227, locks.Length);
		Assert.Equal("227", GameObject.Find("LevelButtons").transform.Cast<Transform>().Last().FindChild("Label").GetComponent<UILabel>().text);
		Assert.Equal(new[] { false, false, false, true }, locks.Take(4));
		Assert.All(locks.Skip(3), Assert.True);

		// With a uid the count comes from StaticManager.overPass instead, so "5" opens five
		// levels.
		StaticManager.uid = "1";
		StaticManager.overPass = "5";
		Play("Begin", "call BeginEvent.BeginToLevel");
		Assert.Equal(5, Locks().Count(l => !l));
		// a locked level does not open
		Play(null, "click 6");
		Assert.False(Shown("GameWindow"));
	}

	[Fact]
	public void CheckBoxesFlipTheirMarkAndPref()
	{
		Play("Begin", "click 记住密码", "click 自动登录");
		Assert.True(Shown("remember") && Shown("autoLogin"));
		Assert.Equal("yes", PlayerPrefs.GetString("remember_password"));
		Play(null, "click autoLoginBox");
		Assert.False(Shown("autoLogin"));
		Assert.Equal("no", PlayerPrefs.GetString("auto_login"));
		Assert.Equal("yes", PlayerPrefs.GetString("remember_password"));
	}

	[Fact]
	public void AChosenPortraitShowsOnTheMenu()
	{
		Play("Begin", "click Portrait3");
		Assert.Equal("head3", SpriteName("HeadPortrait"));
	}

	[Fact]
	public void EscapeOnTheMenuAsksBeforeQuitting()
	{
		Play("Begin", "key escape");
		// The dialog pauses play by setting timeScale to 0, and declining restores 1 without
		// quitting.
		Assert.True(Shown("Quit(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Play(null, "call QuitEvent.NotQuiteApplication");
		Assert.False(Shown("Quit(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Engine.quit);
		// with the level window open, Escape goes back to the menu instead
		Play(null, "call BeginEvent.BeginToLevel", "key escape");
		Assert.False(Shown("Quit(Clone)") || Shown("LevelWindow"));
		Play(null, "key escape", "call QuitEvent.QuiteApplication");
		Assert.True(Engine.quit);
	}
}

/*
 * Exercises the menu, rate prompt, ads popup, sound and music toggles, credits and mission-select
 * screens by building scenes through the Scenes helpers, driving the engine frame by frame and
 * checking static game state, saved preferences and the loaded level name. Each test relies on the
 * base constructor having reset the engine and the statics, so a test sets only what it needs.
 * Times are counted in 0.02-second frames, so Run(0.4f) is 20 frames. Many checks split a wait in
 * two, asserting the state just before and just after a door change or scene load to pin down when
 * it happens.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	/// <summary>
	/// Builds the menu scene and advances one frame, so the menu's first update has run before the
	/// caller inspects it.
	/// </summary>
	static Menu StartMenu()
	{
		Scenes.Menu();
		Engine.Frame(0.02f);
		return Scenes.menu;
	}

	[Fact]
	public void J1_MenuOpens()
	{
		// Console output is captured so the ad-loading failure message written during menu start
		// can be checked.
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		Menu menu = StartMenu();
		Assert.Equal(new Vector3(0, GamePlay.deltaBanner, 0), menu.transform.position);
		Assert.Contains("Adfresh: Failed to load ad", log.ToString());
		Assert.NotNull(Menu.bannerView);
		// The door opening and the menu music both start between 0.4 and 0.6 seconds after launch,
		// so the two waits bracket that moment.
		Run(0.4f);
		Assert.Equal(0, DoorControl._iStatus);
		Assert.False(menu.audio.isPlaying);
		Run(0.2f);
		Assert.Equal(1, DoorControl._iStatus);
		Assert.True(menu.audio.isPlaying);
		// Turning music off while the menu plays shows up in the volume within one frame.
		GamePlay._iMusic = 0;
		Run(0.02f);
		Assert.Equal(0, menu.audio.volume);
	}

	[Fact]
	public void J2_RatePromptOnFifthAndTenthLaunch()
	{
		Prefab("Rate", "rate");
		// Each pass begins a new run so the menu's launch count can advance once. The prompt flag
		// is cleared after reading it, so the next launch starts from false. Of launches 1 to 10,
		// only 5 and 10 prompt.
		int[] shown = Enumerable.Range(1, 10).Where(launch =>
		{
			NewRun();
			StartMenu();
			bool prompted = GamePlay.isShowRate;
			GamePlay.isShowRate = false;
			return prompted;
		}).ToArray();
		Assert.Equal(new[] { 5, 10 }, shown);
		// The prompt comes from the tagged Rate prefab and is placed 244 units below centre plus
		// the banner offset.
		Assert.Equal(new Vector3(0, -244 + GamePlay.deltaBanner, 0), GameObject.FindGameObjectWithTag("rate").transform.position);
		Assert.Equal(10, PlayerPrefs.GetInt("countRate"));
	}

	[Fact]
	public void RatePromptNeverOnceRatedNorTwiceInARun()
	{
		// Starting the menu twice in one run counts only once, so the count goes from 4 to 5, not
		// 6.
		PlayerPrefs.SetInt("countRate", 4);
		StartMenu();
		StartMenu();
		Assert.Equal(5, PlayerPrefs.GetInt("countRate"));
		GamePlay.isShowRate = false;
		// With the rated flag saved, the launch that would bring the count to 10 shows no prompt.
		NewRun();
		PlayerPrefs.SetInt("countRate", 9);
		PlayerPrefs.SetInt("rate", 1);
		StartMenu();
		Assert.False(GamePlay.isShowRate);
	}

	/// <summary>
	/// Builds the rate popup and its two buttons and sets the show flag before one frame, so the
	/// popup's first frame already sees the prompt as shown.
	/// </summary>
	static PopupRate RatePopup(out GameObject rate, out GameObject noThanks)
	{
		PopupRate popup = Add<PopupRate>();
		rate = Add<ButtonRatePopup>().gameObject;
		noThanks = Add<ButtonNoThanks>().gameObject;
		GamePlay.isShowRate = true;
		Engine.Frame(0.02f);
		return popup;
	}

	[Fact]
	public void J3_RateOrDecline()
	{
		GameObject rate, noThanks;
		PopupRate popup = RatePopup(out rate, out noThanks);
		// Rating opens a store address, saves the rated flag, destroys the popup and clears the
		// prompt flag.
		Tap(rate);
		Run(0.4f);
		Assert.StartsWith("market://details?id=", Engine.openedUrl);
		Assert.Equal(1, PlayerPrefs.GetInt("rate"));
		Assert.True(popup == null);
		Assert.False(GamePlay.isShowRate);

		// Clearing preferences resets the rated flag, so the decline path can be checked against
		// 0.
		PlayerPrefs.DeleteAll();
		popup = RatePopup(out rate, out noThanks);
		// Escape declines: the popup closes without saving a rating.
		Engine.Key(KeyCode.Escape, true);
		Run(0.4f);
		Assert.True(popup == null);
		Assert.False(GamePlay.isShowRate);
		Assert.Equal(0, PlayerPrefs.GetInt("rate"));

		// The menu's own rate button is given left and right transforms before it runs. Escape is
		// released first so it no longer counts as held.
		ButtonRate menuRate = Add<ButtonRate>();
		menuRate.left = Scenes.Make("left").transform;
		menuRate.right = Scenes.Make("right").transform;
		Engine.Key(KeyCode.Escape, false);
		Engine.openedUrl = null;
		Tap(menuRate.gameObject);
		Run(0.4f);
		Assert.StartsWith("market://details?id=", Engine.openedUrl);
		Assert.Equal(1, PlayerPrefs.GetInt("rate"));
	}

	[Fact]
	public void J4_EscapeShowsAnAdsPopupAndBlocksTheMenu()
	{
		// Five ads popup prefabs exist. Escape on the menu spawns exactly one of them, and while
		// it is up, a tap on play starts nothing.
		for (int i = 1; i <= 5; i++)
		{
			Prefab("Ads/AdsPopup" + i, "ads");
		}
		StartMenu();
		Engine.Key(KeyCode.Escape, true);
		Run(0.1f);
		Assert.StartsWith("Ads/AdsPopup", GameObject.FindGameObjectWithTag("ads").name);
		Assert.True(Menu.isShowPopupAds);
		Assert.Equal(1, Enumerable.Range(1, 5).Sum(i => Made("Ads/AdsPopup" + i)));
		Engine.Key(KeyCode.Escape, false);
		Tap(Scenes.play.gameObject);
		Run(1.5f);
		Assert.False(ButtonPlay._bPlay);
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void J5_PlayClosesTheDoorAndLoadsTheLevel()
	{
		// The play image stays fully opaque for its first 4.9 seconds (245 frames) and begins
		// fading within the next half second.
		ButtonPlay play = Add<ButtonPlay>();
		ImagePlay image = Add<ImagePlay>();
		Assert.True(Alphas(image, 4.9f).All(a => a == 1));
		Assert.Contains(Alphas(image, 0.5f), a => a < 1);
		Run(1);
		// After the tap the play flag is set and the door closes between 0.4 and 0.6 seconds. The
		// level scene loads only after about another 0.3 to 0.5 seconds, with the image fading
		// meanwhile.
		Tap(play.gameObject);
		Run(0.4f);
		Assert.True(ButtonPlay._bPlay);
		Assert.Equal(0, DoorControl._iStatus);
		Run(0.2f);
		Assert.Equal(2, DoorControl._iStatus);
		Assert.Contains(Alphas(image, 0.3f), a => a < 1);
		Assert.Null(Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("level", Application.loadedLevelName);
	}

	[Fact]
	public void DragCancelsATap()
	{
		// Moving the pointer 20 units between press and release makes the gesture a drag. The play
		// button ignores it, even after 1.5 seconds.
		Drag(Add<ButtonPlay>().gameObject);
		Assert.False(ButtonPlay._bPlay);
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void TapsIgnoredUnderTheRateOrAdsPopup()
	{
		// Taps made while either the rate prompt flag or the ads popup flag is set start neither
		// play nor credits.
		GamePlay.isShowRate = true;
		Tap(Add<ButtonPlay>().gameObject);
		GamePlay.isShowRate = false;
		Menu.isShowPopupAds = true;
		ButtonCredit credit = Add<ButtonCredit>();
		credit.left = credit.right = Scenes.Make("arrow").transform;
		Tap(credit.gameObject);
		Run(1.5f);
		Assert.False(ButtonPlay._bPlay);
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void J6_SoundOnOff()
	{
		// The sound button switches between 0.4 and 0.6 seconds after the tap, then shows the off
		// sprite and stops its click. Music taps then play no click either. A second sound tap
		// restores the on sprite and the click.
		ButtonSound sound = Add<ButtonSound>();
		sound.onSprite = new Sprite();
		sound.offSprite = new Sprite();
		ButtonMusic music = Add<ButtonMusic>();
		Tap(sound.gameObject);
		Run(0.4f);
		Assert.Equal(1, GamePlay._iSound);
		Run(0.2f);
		Assert.Equal(0, GamePlay._iSound);
		Assert.Same(sound.offSprite, sound.GetComponent<SpriteRenderer>().sprite);
		Assert.False(sound.audio.isPlaying);
		Tap(music.gameObject);
		Assert.False(music.audio.isPlaying);
		Tap(sound.gameObject);
		Run(0.6f);
		Assert.Equal(1, GamePlay._iSound);
		Assert.Same(sound.onSprite, sound.GetComponent<SpriteRenderer>().sprite);
		Assert.True(sound.audio.isPlaying);
	}

	[Fact]
	public void J7_MusicOnOff()
	{
		// Turning music off leaves the menu volume at 1 for the first 0.4 seconds. Once it
		// switches, the zero volume carries into the mission-select scene.
		ButtonMusic music = Add<ButtonMusic>();
		music.onSprite = new Sprite();
		music.offSprite = new Sprite();
		Menu menu = StartMenu();
		Tap(music.gameObject);
		Run(0.4f);
		Assert.Equal(1, menu.audio.volume);
		Run(0.2f);
		Assert.Equal(0, GamePlay._iMusic);
		Assert.Equal(0, menu.audio.volume);
		Assert.Same(music.offSprite, music.GetComponent<SpriteRenderer>().sprite);
		Scenes.Level();
		Run(0.1f);
		Assert.Equal(0, Scenes.level.audio.volume);
	}

	[Fact]
	public void J8_CreditsAndBack()
	{
		// Credits follow the door pattern: the door is closed by 0.6 seconds, the credit scene is
		// loaded by 1.1, and the door reopens 0.6 later. Back closes the door and returns to the
		// menu, clearing the play flag that was set beforehand.
		ButtonCredit credit = Add<ButtonCredit>();
		credit.left = credit.right = Scenes.Make("arrow").transform;
		ButtonBackLevel back = null;
		Engine.AddScene("credit", () => { Add<CreditControl>(); back = Add<ButtonBackLevel>(); });
		Tap(credit.gameObject);
		Run(0.6f);
		Assert.Equal(2, DoorControl._iStatus);
		Run(0.5f);
		Assert.Equal("credit", Application.loadedLevelName);
		Run(0.6f);
		Assert.Equal(1, DoorControl._iStatus);
		ButtonPlay._bPlay = true;
		Tap(back.gameObject);
		Run(0.4f);
		Assert.Equal(2, DoorControl._iStatus);
		Run(0.5f);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(ButtonPlay._bPlay);
	}

	[Fact]
	public void J9_OutsideLinksOpenTheirOwnAddresses()
	{
		Component[] buttons = { Add<ButtonFB>(), Add<ButtonMore>(), Add<ButtonGD1>(), Add<ButtonGD2>(), Add<ButtonGD3>() };
		string[] opened = buttons.Select(button =>
		{
			Engine.openedUrl = null;
			Tap(button.gameObject);
			Run(0.6f);
			return Engine.openedUrl;
		}).ToArray();
		Assert.StartsWith("fb://", opened[0]);
		Assert.Equal(5, opened.Where(url => url != null).Distinct().Count());
	}

	[Fact]
	public void J10_MissionSelect()
	{
		// Saved level 3, with two stars on mission 3. Buttons are laid out 291 apart with button 3
		// centred, so button i sits at (i - 3) * 291, and the background and stars follow mission
		// 3.
		PlayerPrefs.SetInt("level", 3);
		PlayerPrefs.SetInt("star3", 2);
		Scenes.Level();
		Level level = Scenes.level;
		Engine.Frame(0.02f);
		for (int i = 0; i < 22; i++)
		{
			Assert.Equal(new Vector3((i - 3) * 291, GamePlay.deltaBanner, 0), level.buttonLevel[i].position);
		}
		Assert.Same(level.bgsprite[3], level.GetComponent<SpriteRenderer>().sprite);
		UILabel label = level.labelLevel.GetComponent<UILabel>();
		// The label stays empty for 0.9 seconds and shows the one-based mission name by 1.1.
		Run(0.9f);
		Assert.Equal("", label.text);
		Run(0.2f);
		Assert.Equal("Mission #4", label.text);
		Assert.Equal(new[] { true, true, false }, level.star.Select(star => star.renderer.enabled));

		Tap(Add<ButtonNextLevel>().gameObject);
		Run(0.1f);
		Assert.Equal(4, Level._iLevel);
		Assert.Equal(0, level.buttonLevel[4].position.x);
		Tap(Add<ButtonPrevLevel>().gameObject);
		Run(0.1f);
		Assert.Equal(3, Level._iLevel);

		// Dragging from x 500 to 220 shifts every button by -280: button 3 goes to -280 and button
		// 4 from 291 to 11. On release the row snaps so that button 4 is centred and mission 4
		// becomes current.
		Engine.Pointer(500, 0);
		Engine.Button(true);
		Engine.Frame(0.02f);
		Engine.Pointer(220, 0);
		Engine.Frame(0.02f);
		Assert.Equal(-280, level.buttonLevel[3].position.x);
		Assert.Equal(11, level.buttonLevel[4].position.x);
		Engine.Button(false);
		Engine.Frame(0.02f);
		Assert.Equal(4, Level._iLevel);
		Assert.Equal(0, level.buttonLevel[4].position.x);
		Assert.Same(level.bgsprite[4], level.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void SavedMissionKeptInRangeAndArrowsStopAtTheEnds()
	{
		// A saved level of 25 is clamped to 20, and the next arrow stops at 21. That slot's label
		// is not a mission name, and tapping it opens a store address. A saved -4 is raised to 0,
		// and the previous arrow stays there.
		Engine.AddScene("level", Scenes.Level);
		PlayerPrefs.SetInt("level", 25);
		Application.LoadLevel("level");
		Run(1.2f);
		Assert.Equal(0, Scenes.level.buttonLevel[20].position.x);
		ButtonNextLevel next = Add<ButtonNextLevel>();
		for (int i = 0; i < 2; i++)
		{
			Tap(next.gameObject);
			Run(0.1f);
		}
		Assert.Equal(21, Level._iLevel);
		Assert.Equal(0, Scenes.level.buttonLevel[21].position.x);
		string promo = Scenes.level.labelLevel.GetComponent<UILabel>().text;
		Assert.DoesNotContain("Mission", promo);
		Assert.NotEmpty(promo);
		Tap(Scenes.level.buttonLevel[21].gameObject);
		Assert.StartsWith("market://details?id=", Engine.openedUrl);

		PlayerPrefs.SetInt("level", -4);
		Application.LoadLevel("level");
		Run(0.1f);
		Tap(Add<ButtonPrevLevel>().gameObject);
		Run(0.1f);
		Assert.Equal(0, Level._iLevel);
		Assert.Equal(0, Scenes.level.buttonLevel[0].position.x);
	}

	[Fact]
	public void FadeReversesAtItsEnds()
	{
		// Sampled once per frame, the arrow fades up to exactly 1 within 68 to 74 frames, then
		// down to exactly 0.3 in as many again, then rises. One frame after the bottom it is just
		// above 0.3, and 36 frames later it is between 0.6 and 0.7, roughly 0.01 per frame.
		var alphas = Alphas(Add<ButtonNextLevel>(), 4.5f);
		int top = alphas.IndexOf(1);
		int bottom = alphas.IndexOf(0.3f, top);
		Assert.InRange(top, 68, 74);
		Assert.InRange(bottom - top, 68, 74);
		Assert.InRange(alphas[bottom + 1], 0.3f, 0.32f);
		Assert.InRange(alphas[bottom + 36], 0.6f, 0.7f);
	}

	[Fact]
	public void J11_TapTheMiddleUnlockedMissionToStartIt()
	{
		// With saved level 2, mission 2 is centred at full scale and its neighbours shrink to 0.7.
		// Tapping it restores the money the constructor's reset left, empties the tank list and
		// sets the map to 2. The map_2 scene loads after the door closes.
		PlayerPrefs.SetInt("level", 2);
		Scenes.Level();
		Level level = Scenes.level;
		Run(0.1f);
		Assert.Equal(1, level.buttonLevel[2].localScale.x, 3);
		Assert.Equal(0.7f, level.buttonLevel[1].localScale.x, 3);
		int startMoney = GamePlay._iTotalMoney;
		GamePlay._iTotalMoney = 0;
		GamePlay.tanks.Add(new GameObject("tank"));
		Tap(level.buttonLevel[2].gameObject);
		Assert.Equal(startMoney, GamePlay._iTotalMoney);
		Assert.Empty(GamePlay.tanks);
		Assert.Equal(2, GamePlay._iMap);
		Run(0.6f);
		Assert.Equal(2, DoorControl._iStatus);
		Assert.Null(Application.loadedLevelName);
		Run(0.5f);
		Assert.Equal("map_2", Application.loadedLevelName);
	}

	[Fact]
	public void LockedMissionsAreFaintAndCannotBeTapped()
	{
		// Mission 3 lies past the saved level 2, so once centred it shows at alpha 0.4 or less,
		// and tapping it neither loads a scene nor sets the map.
		PlayerPrefs.SetInt("level", 2);
		Scenes.Level();
		Run(0.1f);
		Tap(Add<ButtonNextLevel>().gameObject);
		Run(0.1f);
		GameObject locked = Scenes.level.buttonLevel[3].gameObject;
		Assert.Equal(0, locked.transform.position.x);
		Assert.InRange(Alpha(locked.transform), 0, 0.4f);
		Tap(locked);
		Run(1.2f);
		Assert.Null(Application.loadedLevelName);
		Assert.Equal(0, GamePlay._iMap);
	}

	[Fact]
	public void J12_BackFromMissionSelectToTheMenu()
	{
		// Escape on mission select acts like the back button: the door is closed by 0.4 seconds
		// after release and the menu is loaded by 0.9.
		Scenes.Level();
		Add<ButtonBackLevel>();
		Run(0.6f);
		Engine.Key(KeyCode.Escape, true);
		Run(0.1f);
		Engine.Key(KeyCode.Escape, false);
		Run(0.4f);
		Assert.Equal(2, DoorControl._iStatus);
		Run(0.5f);
		Assert.Equal("menu", Application.loadedLevelName);
	}
}

/*
 * Exercises the battle scene: buying and placing turrets from the shop, targeting and firing for
 * several turret types, tank contact, timed effects, pause, replay, quit, next mission and defeat.
 * Tanks are bare tagged objects registered in the game's tank list, which is where turrets look
 * for them. Bullets and effects come from Counted prefabs, so Made and Counted.all count what was
 * spawned. Bought presses the shop and keeps the button held, so each test decides whether and
 * where the turret is released.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : Game
{
	/// <summary>
	/// Tanks here are only tagged objects added to GamePlay.tanks, in the order they are created.
	/// </summary>
	static GameObject Tank(float x, float y)
	{
		GameObject tank = new GameObject("tank") { tag = "tank" };
		tank.transform.position = new Vector3(x, y, 0);
		GamePlay.tanks.Add(tank);
		return tank;
	}

	// The barrel points along the chassis' -x.
	static void AimsAlong(ControlArt art, float x, float y)
	{
		// Rotating -x by the chassis rotation gives the barrel's direction, which is compared to
		// three decimals.
		Vector3 barrel = art.chassis.rotation * new Vector3(-1, 0, 0);
		Assert.Equal(x, barrel.x, 3);
		Assert.Equal(y, barrel.y, 3);
	}

	/// <summary>
	/// Presses the shop with the pointer at (384, 600) and keeps it held, so the turret is still
	/// being dragged when it is returned.
	/// </summary>
	static ControlArt Bought()
	{
		Scenes.Map();
		Scenes.Prefabs();
		Engine.Pointer(384, 600);
		Engine.Press(Scenes.shop.gameObject);
		Run(0.1f);
		return GameObject.FindGameObjectWithTag("artillery").GetComponent<ControlArt>();
	}

	[Fact]
	public void J13_BuyATurret()
	{
		Scenes.Map();
		Scenes.Prefabs();
		// One coin short, the shop shows at half alpha and a tap buys nothing. With enough money,
		// pause still blocks the purchase and leaves the touch flag clear.
		GamePlay._iTotalMoney = GamePlay._iPrice[0] - 1;
		Run(0.1f);
		Assert.Equal(0.5f, Alpha(Scenes.shop));
		Tap(Scenes.shop.gameObject);
		GamePlay._iTotalMoney = GamePlay._iPrice[0];
		GamePlay._bPause = true;
		Tap(Scenes.shop.gameObject);
		Run(0.1f);
		Assert.Null(GameObject.FindGameObjectWithTag("artillery"));
		Assert.False(GamePlay.isTouchButton);
		GamePlay._bPause = false;
		Run(0.1f);
		Assert.Equal(1, Alpha(Scenes.shop));
		// Once unpaused, the shop is opaque. A press spawns the first turret type and marks the
		// touch as taken by a button.
		Engine.Press(Scenes.shop.gameObject);
		Run(0.1f);
		Assert.Equal("Artillery0(Clone)", GameObject.FindGameObjectWithTag("artillery").name);
		Assert.True(GamePlay.isTouchButton);
	}

	[Fact]
	public void J14_PlaceATurret()
	{
		Prefab("pother");
		int money = GamePlay._iTotalMoney;
		ControlArt art = Bought();
		// While dragged, the turret sits at (0, 238), shows the accept sprite and centres the
		// range circle on itself, scaled by range / 150. On release it joins the player layer as a
		// kinematic, fixed-angle body, spawns one pother and charges its price, and the camera
		// returns to (0, 0, -10) within 0.6 seconds.
		Assert.Equal(new Vector3(0, 88 + 150, 0), art.transform.position);
		Assert.Same(art.acc, art.accept.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(art.transform.position, GamePlay.posCycle);
		Assert.Equal(GamePlay.m_fRange[0] / 150f, GamePlay.scale.x);
		Assert.True(GamePlay.isCycle);
		Engine.Button(false);
		Run(0.1f);
		Assert.False(GamePlay.isCycle);
		Assert.Equal(LayerMask.NameToLayer("player"), art.gameObject.layer);
		Assert.True(art.rigidbody2D.isKinematic && art.rigidbody2D.fixedAngle);
		Assert.Equal(1, Made("pother"));
		Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
		Run(0.6f);
		Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
		Assert.Equal(money - GamePlay._iPrice[0], GamePlay._iTotalMoney);
	}

	[Fact]
	public void TurretReleasedOverSomethingIsDestroyedUnpaid()
	{
		int money = GamePlay._iTotalMoney;
		ControlArt art = Bought();
		// Touching another object while dragged swaps the accept sprite for the reject sprite.
		// Releasing then destroys the turret and charges nothing.
		Engine.Touch(art.gameObject, Scenes.Make("rock"));
		Run(0.1f);
		Assert.Same(art.rej, art.accept.GetComponent<SpriteRenderer>().sprite);
		Engine.Button(false);
		Run(0.1f);
		Assert.True(art == null);
		Assert.Equal(money, GamePlay._iTotalMoney);
	}

	[Fact]
	public void TypesAboveTwoPayWhenTheyStart()
	{
		int money = GamePlay._iTotalMoney;
		// A type 3 turret made directly, without the shop, charges its own price within half a
		// second of starting.
		Scenes.Turret(3);
		Run(0.5f);
		Assert.Equal(money - GamePlay._iPrice[3], GamePlay._iTotalMoney);
	}

	[Fact]
	public void J15_TurretAimsFiresAndIsSelected()
	{
		Prefab("bullet3");
		// The turret is at (10, 20) and the tank at (110, 20), so the barrel points along (1, 0).
		// The first shot leaves from the turret with the chassis rotation, and one reload later a
		// second shot exists. Tapping the turret selects it for upgrades and shows its range
		// circle.
		ControlArt art = Scenes.Turret(3, 10, 20);
		Tank(110, 20);
		Run(0.1f);
		AimsAlong(art, 1, 0);
		GameObject bullet = Counted.all.Single();
		Assert.Equal("bullet3(Clone)", bullet.name);
		Assert.Equal(art.transform.position, bullet.transform.position);
		Assert.Equal(art.chassis.rotation, bullet.transform.rotation);
		Run(GamePlay.m_fReload[3]);
		Assert.Equal(2, Made("bullet3"));

		Tap(art.gameObject);
		Assert.Equal(3, Upgrade.typeArti);
		Assert.Same(art.transform, UpgradeDetail.curArt);
		Assert.True(GamePlay.isCycle);
		Assert.Equal(art.transform.position, GamePlay.posCycle);
		Assert.Equal(GamePlay.m_fRange[3] / 150f, GamePlay.scale.x);
	}

	[Fact]
	public void FirstTankInRangeIsTakenAndDroppedOutOfRange()
	{
		// Tanks are at (range + 50, 0), (0, range - 10) and (-50, 50), and the first is out of
		// range. The turret aims at the second, along (0, 1). Once that tank moves out of range,
		// it aims at (-50, 50), a direction of (-0.7071, 0.7071).
		ControlArt art = Scenes.Turret(3);
		float range = GamePlay.m_fRange[3];
		Tank(range + 50, 0);
		GameObject first = Tank(0, range - 10);
		Tank(-50, 50);
		Run(0.1f);
		AimsAlong(art, 0, 1);
		first.transform.position = new Vector3(0, range + 10, 0);
		Run(0.1f);
		AimsAlong(art, -0.7071f, 0.7071f);
	}

	[Fact]
	public void RocketsTakeFiveSlotsAndExplodeOnceTheTargetIsGone()
	{
		Prefab("bullet5");
		Prefab("rocket_bang");
		Scenes.Turret(5);
		GameObject tank = Tank(300, 0);
		Run(0.5f);
		// A rocket fired at a tank at x 300 has reached x 100 to 120 after half a second. After
		// five reloads exactly five rockets exist, and removing the tank makes each explode once
		// and disappear.
		Assert.InRange(Counted.all.Single().transform.position.x, 100, 120);
		Run(GamePlay.m_fReload[5] * 5);
		Assert.Equal(5, Made("bullet5"));
		Object.Destroy(tank);
		Run(0.1f);
		Assert.Equal(5, Made("rocket_bang"));
		Assert.True(Counted.all.Where(o => o.name == "bullet5(Clone)").All(rocket => rocket == null));
	}

	[Fact]
	public void TwinBarrelsFireTogetherOrHalfAReloadApart()
	{
		Prefab("bullet6");
		Prefab("bullet10");
		Scenes.Turret(6);
		Scenes.Turret(10);
		Tank(100, 0);
		Run(0.1f);
		// Type 6 fires two bullets 40 units apart at once. Type 10 fires one, and its second
		// follows half a reload later.
		GameObject[] twins = Counted.all.Where(o => o.name == "bullet6(Clone)").ToArray();
		Assert.Equal(40, Vector3.Distance(twins[0].transform.position, twins[1].transform.position), 3);
		Assert.Equal(1, Made("bullet10"));
		Run(GamePlay.m_fReload[10] / 2);
		Assert.Equal(2, Made("bullet10"));
	}

	[Fact]
	public void FlameTurretsBurnOnlyWhileAiming()
	{
		// The flame object and its sound stay off with no tank, and switch on once a tank 100
		// units away is there to aim at.
		ControlArt art = Scenes.Turret(7);
		Run(0.1f);
		Assert.False(art.fire.activeSelf);
		Assert.False(art.audio.enabled);
		Tank(100, 0);
		Run(0.1f);
		Assert.True(art.fire.activeSelf);
		Assert.True(art.audio.enabled);
	}

	[Fact]
	public void ATanksTouchBlowsUpAPlacedTurretNotOneBeingPlaced()
	{
		Prefab("bang_01");
		Prefab("bullet5");
		// A tank touching the turret still being dragged leaves it intact. Touching the placed
		// rocket turret destroys it and its rocket in flight, with one bang effect.
		ControlArt dragged = Bought();
		ControlArt placed = Scenes.Turret(5, 2000, 0);
		GameObject tank = Tank(2100, 0);
		Run(0.1f);
		GameObject rocket = Counted.all.Single(o => o.name == "bullet5(Clone)");
		Engine.Touch(dragged.gameObject, tank);
		Engine.Touch(placed.gameObject, tank);
		Run(0.1f);
		Assert.False(dragged == null);
		Assert.True(placed == null);
		Assert.True(rocket == null);
		Assert.Equal(1, Made("bang_01"));
	}

	[Fact]
	public void J16_EffectsExpire()
	{
		// The bang lasts its 1-second time and the freeze lasts its type's freeze time. The hole
		// stays opaque, later shows near half alpha, and is then destroyed. With sound off, a new
		// bang's audio is disabled.
		ControlBang bang = Add<ControlBang>();
		bang._fTimeBang = 1;
		ControlFreeze freeze = Add<ControlFreeze>();
		freeze._iType = 1;
		HoleBang hole = Add<HoleBang>();
		Run(0.9f);
		Assert.True(bang != null && bang.audio.enabled);
		Run(0.2f);
		Assert.True(bang == null);
		Run(GamePlay.m_fFreeze[1] - 1.2f);
		Assert.True(freeze != null);
		Run(0.2f);
		Assert.True(freeze == null);
		Run(1.3f);
		Assert.Equal(1, Alpha(hole));
		Run(1.1f);
		Assert.InRange(Alpha(hole), 0.4f, 0.6f);
		Run(1.1f);
		Assert.True(hole == null);
		GamePlay._iSound = 0;
		ControlBang quiet = Add<ControlBang>();
		Run(0.02f);
		Assert.False(quiet.audio.enabled);
	}

	[Fact]
	public void J17_PauseAndResume()
	{
		// The pause menu is a tagged prefab with a resume button. Pausing disables the guarded
		// collider and blocks turret selection. Resuming takes between 0.5 and 0.7 seconds and
		// removes the menu. Escape pauses at once but shows the menu only later.
		GameObject menu = Scenes.Make("pause");
		menu.tag = "pause";
		menu.AddComponent<ButtonResume>();
		Engine.AddPrefab("pause", menu);
		ButtonPause pause = Add<ButtonPause>();
		ColliderContr guarded = Add<ColliderContr>();
		ControlArt art = Scenes.Turret(3);
		Run(0.1f);
		Tap(pause.gameObject);
		Run(0.1f);
		Assert.True(GamePlay._bPause);
		GameObject shown = GameObject.FindGameObjectWithTag("pause");
		Assert.Equal(new Vector3(0, GamePlay.deltaBanner, 0), shown.transform.position);
		Assert.False(guarded.collider2D.enabled);
		Tap(art.gameObject);
		Assert.Null(UpgradeDetail.curArt);
		Tap(shown);
		Run(0.5f);
		Assert.True(GamePlay._bPause);
		Run(0.2f);
		Assert.False(GamePlay._bPause);
		Assert.Null(GameObject.FindGameObjectWithTag("pause"));
		Assert.True(guarded.collider2D.enabled);

		Engine.Key(KeyCode.Escape, true);
		Run(0.02f);
		Engine.Key(KeyCode.Escape, false);
		Assert.True(GamePlay._bPause);
		Assert.Null(GameObject.FindGameObjectWithTag("pause"));
		Run(0.6f);
		Assert.NotNull(GameObject.FindGameObjectWithTag("pause"));
	}

	[Fact]
	public void J18_ReplayAndQuit()
	{
		// Replay restores the money the constructor's reset left and reloads the current map. The
		// menu and mission-select buttons load their scenes and clear pause, each within 1.1
		// seconds.
		int startMoney = GamePlay._iTotalMoney;
		GamePlay._iMap = 4;
		GamePlay._iTotalMoney = 0;
		Tap(Add<ButtonReplay>().gameObject);
		Run(1.1f);
		Assert.Equal("map_4", Application.loadedLevelName);
		Assert.Equal(startMoney, GamePlay._iTotalMoney);
		GamePlay._bPause = true;
		Tap(Add<ButtonMenu>().gameObject);
		Run(1.1f);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(GamePlay._bPause);
		GamePlay._bPause = true;
		Tap(Add<ButtonToLevel>().gameObject);
		Run(1.1f);
		Assert.Equal("level", Application.loadedLevelName);
		Assert.False(GamePlay._bPause);
	}

	[Fact]
	public void J19_NextMission()
	{
		// The map index advances to 4 only when the scene loads, after the door has closed.
		GamePlay._iMap = 3;
		Tap(Add<ButtonNextWin>().gameObject);
		Run(0.6f);
		Assert.Equal(2, DoorControl._iStatus);
		Assert.Equal(3, GamePlay._iMap);
		Run(0.5f);
		Assert.Equal(4, GamePlay._iMap);
		Assert.Equal("map_4", Application.loadedLevelName);
	}

	[Fact]
	public void J20_Defeat()
	{
		// Defeat plays its sound only with music on. Escape closes the door and then loads mission
		// select.
		Defeat defeat = Add<Defeat>();
		Run(0.1f);
		Assert.True(defeat.audio.isPlaying);
		Engine.Key(KeyCode.Escape, true);
		Run(0.6f);
		Assert.Equal(2, DoorControl._iStatus);
		Run(0.5f);
		Assert.Equal("level", Application.loadedLevelName);
		GamePlay._iMusic = 0;
		Defeat quiet = Add<Defeat>();
		Run(0.1f);
		Assert.False(quiet.audio.isPlaying);
	}

	[Fact]
	public void J21_SceneFurniture()
	{
		// The map is offset by the banner, the particles are moved to the Backgrounds layer at
		// order 95, and the first-run flag is saved. The update button's arrows slide out to 83
		// and -77 within a second while fading in, and a tap makes the button flicker down to 0.1
		// and back to 1.
		Map map = Add<Map>();
		ParticleSortLayerScript particles = Add<ParticleSortLayerScript>();
		particles.gameObject.AddComponent<ParticleEmitter>();
		Add<CheckFirst>();
		ButtonUpdate update = Add<ButtonUpdate>();
		update.left = Scenes.Make("left").transform;
		update.right = Scenes.Make("right").transform;
		Run(0.5f);
		Assert.Equal(new Vector3(0, GamePlay.deltaBanner, 0), map.transform.position);
		Assert.Equal("Backgrounds", particles.renderer.sortingLayerName);
		Assert.Equal(95, particles.renderer.sortingOrder);
		Assert.Equal(1, PlayerPrefs.GetInt("checkFirst"));
		Assert.InRange(update.right.position.x, 30, 40);
		Assert.InRange(update.left.position.x, -40, -30);
		Assert.InRange(Alpha(update.right), 0.2f, 0.4f);
		Run(0.5f);
		Assert.Equal(83, update.right.position.x);
		Assert.Equal(-77, update.left.position.x);
		Assert.Equal(1, Alpha(update));
		Tap(update.gameObject);
		var flicker = Alphas(update, 0.3f);
		int dim = flicker.IndexOf(0.1f);
		Assert.True(dim >= 0);
		Assert.Contains(1f, flicker.Skip(dim));
	}
}

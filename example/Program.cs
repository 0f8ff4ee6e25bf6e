// The host's part, as the engine plays it: builds the scenes that a run from the menu to a
// turret's shots passes through, then taps its way there and prints each step.
using System;
using UnityEngine;

public static class Scenes
{
	public static Menu menu;
	public static ButtonPlay play;
	public static Level level;
	public static ButtonShop shop;

	// A scene object with the parts the scripts look up: a renderer, a collider and a sound.
	public static GameObject Make(string name, float x = 0, float y = 0)
	{
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, y, 0);
		made.AddComponent<SpriteRenderer>();
		made.AddComponent<Collider2D>();
		made.AddComponent<AudioSource>();
		return made;
	}

	public static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			sprites[i] = new Sprite { name = name + i };
		}
		return sprites;
	}

	public static void Menu()
	{
		menu = Make("menu").AddComponent<Menu>();
		menu.ad = menu.gameObject.AddComponent<Adfresh2.InterstitialAd>();
		play = Make("play", 0, -100).AddComponent<ButtonPlay>();
	}

	public static void Level()
	{
		level = Make("level").AddComponent<Level>();
		level.labelLevel = Make("label");
		level.labelLevel.AddComponent<UILabel>();
		level.bgsprite = Sprites("background", 22);
		level.buttonLevel = new Transform[22];
		for (int i = 0; i < 22; i++)
		{
			ButtonLevel button = Make("mission" + i).AddComponent<ButtonLevel>();
			button._iType = i < 21 ? i : 99;
			button.buttonSpriteNormal = Sprites("normal", 21);
			button.buttonSpriteBlack = Sprites("black", 21);
			level.buttonLevel[i] = button.transform;
		}
		for (int i = 0; i < 3; i++)
		{
			level.star[i] = Make("star" + i).transform;
		}
	}

	public static void Map()
	{
		Make("map").AddComponent<Map>();
		Camera camera = Make("camera").AddComponent<Camera>();
		camera.gameObject.tag = "MainCamera";
		camera.orthographicSize = Screen.height / 2;
		camera.transform.position = new Vector3(0, 0, -10);
		shop = Make("shop0", -300, -450).AddComponent<ButtonShop>();
	}

	// A turret of that type: chassis, shadow and accept parts (the first two draw beneath it) and
	// a fire effect.
	public static ControlArt Turret(int type, float x = 0, float y = 0)
	{
		ControlArt art = Make("Artillery" + type, x, y).AddComponent<ControlArt>();
		art.typeArt = type;
		art.gameObject.AddComponent<Rigidbody2D>();
		art.chassis = Make("chassis", x, y).transform;
		art.shadow = Make("shadow", x, y).transform;
		art.accept = Make("accept", x, y).transform;
		art.fire = Make("fire", x, y);
		art.chassis.parent = art.shadow.parent = art.accept.parent = art.fire.transform.parent = art.transform;
		art.acc = new Sprite { name = "accept" };
		art.rej = new Sprite { name = "reject" };
		return art;
	}

	// The turret that shop button 0 buys, and its bullet.
	public static void Prefabs()
	{
		ControlArt art = Turret(0);
		art.gameObject.tag = "artillery";
		Engine.AddPrefab("Artillery0", art.gameObject);
		GameObject bullet = Make("bullet0");
		bullet.AddComponent<Shot>();
		Engine.AddPrefab("bullet0", bullet);
	}
}

// The bullet's own script is not among these scripts: this one only reports the shot.
public class Shot : MonoBehaviour
{
	void Start()
	{
		Console.WriteLine("shot fired from " + transform.position + ", aimed along " + (transform.rotation * new Vector3(-1, 0, 0)));
	}
}

public static class Program
{
	static void Play(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 60); i++)
		{
			Engine.Frame(1 / 60f);
		}
	}

	static void Tap(GameObject target)
	{
		Engine.Press(target);
		Play(0.1f);
		Engine.Release(target);
		Play(1.5f);
		Console.WriteLine("level loaded: " + Application.loadedLevelName);
	}

	public static void Main()
	{
		Engine.AddScene("menu", Scenes.Menu);
		Engine.AddScene("level", Scenes.Level);
		Engine.AddScene("map_0", Scenes.Map);
		Scenes.Prefabs();
		Application.LoadLevel("menu");
		Engine.Frame(0);
		Console.WriteLine("level loaded: " + Application.loadedLevelName);
		Play(1);
		Tap(Scenes.play.gameObject);
		Tap(Scenes.level.buttonLevel[0].gameObject);
		Console.WriteLine("money: " + GamePlay._iTotalMoney);

		Engine.Pointer(384, 300);
		Engine.Press(Scenes.shop.gameObject);
		for (int x = 300; x >= 200; x -= 10)
		{
			Engine.Pointer(x, 400);
			Play(1 / 60f);
		}
		Engine.Button(false);
		Play(0.1f);
		GameObject turret = GameObject.FindGameObjectWithTag("artillery");
		Console.WriteLine("turret placed at " + turret.transform.position + ", money: " + GamePlay._iTotalMoney);

		GameObject tank = new GameObject("tank") { tag = "tank" };
		tank.transform.position = turret.transform.position + new Vector3(200, 100, 0);
		GamePlay.tanks.Add(tank);
		Console.WriteLine("tank at " + tank.transform.position);
		Play(2);
	}
}

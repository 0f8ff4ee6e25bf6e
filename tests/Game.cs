using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and the game's state as a fresh run has it.
public abstract class Game
{
	protected Game()
	{
		Engine.Reset();
		GamePlay._iSound = GamePlay._iMusic = 1;
		GamePlay.isShowRate = ButtonPlay._bPlay = Menu.isShowPopupAds = Upgrade.isCall = false;
		GamePlay._iMap = Level._iPrevNext = DoorControl._iStatus = 0;
		GamePlay.ResetLevel();
		UpgradeDetail.curArt = null;
		Menu.bannerView = null;
		NewRun();
		Counted.all.Clear();
	}

	// The menu's first start in a run.
	protected static void NewRun()
	{
		typeof(Menu).GetField("isGameStart", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	protected static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 50); i++)
		{
			Engine.Frame(0.02f);
		}
	}

	protected static void Tap(GameObject target)
	{
		Engine.Press(target);
		Engine.Frame(0.02f);
		Engine.Release(target);
	}

	protected static void Drag(GameObject target)
	{
		Engine.Press(target);
		Engine.Pointer(20, 0);
		Engine.Frame(0.02f);
		Engine.Release(target);
		Run(1.5f);
	}

	// A scene object carrying the script, with a renderer, a collider and a sound.
	protected static T Add<T>(float x = 0, float y = 0) where T : Component, new()
	{
		return Scenes.Make(typeof(T).Name, x, y).AddComponent<T>();
	}

	protected static void Prefab(string path, string tag = "Untagged")
	{
		GameObject prefab = new GameObject(path) { tag = tag };
		prefab.AddComponent<Counted>();
		Engine.AddPrefab(path, prefab);
	}

	protected static int Made(string path)
	{
		return Counted.all.Count(o => o.name == path + "(Clone)");
	}

	protected static float Alpha(Component part) { return part.renderer.material.color.a; }

	// The alphas the object shows, one each frame, over that many seconds.
	protected static List<float> Alphas(Component part, float seconds)
	{
		var alphas = new List<float>();
		for (int i = 0; i < Math.Round(seconds * 50); i++)
		{
			Engine.Frame(0.02f);
			alphas.Add(Alpha(part));
		}
		return alphas;
	}
}

// Marks a prefab's copies, as they start.
public class Counted : MonoBehaviour
{
	public static readonly List<GameObject> all = new List<GameObject>();

	void Start() { all.Add(gameObject); }
}

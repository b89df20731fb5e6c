/*
 * Builds the object tree the game's scripts need and fills every public field they read: a tagged
 * camera, GameController with its title and instruction screens, and the inactive MainGame with
 * two cars, the menus, the score texts and the Overline holding four obstacle prefabs and four
 * lane markers. Order matters because AddComponent wakes a behaviour at once only on an active
 * object, so GameController's Awake and OnEnable run before the fields after it are set, while
 * MainGameController sleeps until MainGame is switched on.
 */
using UnityEngine;

/// <summary>
/// Builds the scene that the scripts expect, as the engine would load it, with every public field wired.
/// </summary>
public class Scene {
	public GameController Game;
	public MainGameController Main;
	public OverLine Line;
	public EmptyGameobject Demo;

	public static Scene Build() {
		Scene s = new Scene();
		// Tagged MainCamera so a lookup by that tag finds this object.
		Make("Main Camera", null, 0, 0, true).AddComponent<Camera>().gameObject.tag = "MainCamera";
		s.Game = Make("GameController", null, 0, 0, true).AddComponent<GameController>();
		s.Game.TitleScene = Make("TitleScene", null, 0, 0, true);
		s.Game.musicpic = Make("musicpic", s.Game.TitleScene, 0, -200, true);
		s.Game.musicpic.AddComponent<tk2dSlicedSprite>();
		s.Game.WayScene = Make("WayScene", null, 0, 0, false);
		s.Game.WayScene.AddComponent<tk2dBaseSprite>();
		s.Demo = Make("EmptyGameobject", s.Game.WayScene, -270, -280, true).AddComponent<EmptyGameobject>();
		s.Demo.gameObject.AddComponent<tk2dBaseSprite>();
		s.Demo.score = Make("score", s.Game.WayScene, 0, 300, true).AddComponent<tk2dTextMesh>();
		s.Game.Music = new AudioClip { name = "music" };

		// MainGame starts inactive, so the controller added on the next line gets no Awake or
		// Start until the game is opened.
		GameObject main = s.Game.MainGame = Make("MainGame", null, 0, 0, false);
		s.Main = main.AddComponent<MainGameController>();
		// The cars sit in the outer lanes, x -270 and 270, with 100 by 160 boxes that the falling
		// 100 by 100 obstacles overlap.
		s.Main.Car1 = Box(Make("Car1", main, -270, -280, true), 100, 160).gameObject;
		s.Main.Car2 = Box(Make("Car2", main, 270, -280, true), 100, 160).gameObject;
		s.Main.Car1.AddComponent<Car>();
		s.Main.Car2.AddComponent<Car>();
		s.Main.PauseMenu = Make("PauseMenu", main, 0, 0, false);
		s.Main.EndingMenu = Make("EndingMenu", main, 0, 0, false);
		s.Main.Score = Make("Score", main, 0, 400, true).AddComponent<tk2dTextMesh>();
		s.Main._Score = Make("_Score", s.Main.EndingMenu, 0, 100, true).AddComponent<tk2dTextMesh>();
		s.Main.TopScore = Make("TopScore", s.Main.EndingMenu, 0, 0, true).AddComponent<tk2dTextMesh>();
		s.Main.Overline = Box(Make("Overline", main, 0, -450, true), 720, 20).gameObject;
		s.Line = s.Main.Overline.AddComponent<OverLine>();
		// The "sphere" tag is what Car counts as a circle to score; the untagged bf and rf end the
		// game on contact.
		s.Line.by = Prefab("by", "sphere");
		s.Line.ry = Prefab("ry", "sphere");
		s.Line.bf = Prefab("bf", "Untagged");
		s.Line.rf = Prefab("rf", "Untagged");
		// One marker per lane at the cars' lane x values, all at z 2.
		s.Line.y1 = Make("y1", s.Main.Overline, -270, -450, true, 2);
		s.Line.y2 = Make("y2", s.Main.Overline, -90, -450, true, 2);
		s.Line.y3 = Make("y3", s.Main.Overline, 90, -450, true, 2);
		s.Line.y4 = Make("y4", s.Main.Overline, 270, -450, true, 2);
		s.Line.die = new AudioClip { name = "die" };
		return s;
	}

	/// <summary>
	/// Positions are world values set before parenting; the parent does not shift them.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, bool active, float z = 0) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		if (parent != null) o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}

	static Collider Box(GameObject o, float width, float height) {
		Collider c = o.AddComponent<Collider>();
		c.size = new Vector3(width, height, 0);
		return c;
	}

	/// <summary>
	/// Prefabs stay inactive at y 700, so searches and overlap tests skip them and only spawned
	/// copies fall.
	/// </summary>
	static Enemy Prefab(string name, string tag) {
		GameObject o = Make(name, null, 0, 700, false);
		o.tag = tag;
		Box(o, 100, 100);
		return o.AddComponent<Enemy>();
	}
}

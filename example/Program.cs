// The start: plays the engine's part. It builds the scene, then reads standard input a line at a time:
// a number runs that many seconds of frames, any other word is a button press.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scene scene = Scene.Build();
Host.Run(1 / 60f);
Print();
string line;
while ((line = Console.ReadLine()) != null) {
	line = line.Trim();
	float seconds;
	if (line.Length == 0) continue;
	if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Host.Run(seconds);
	else {
		// As a tk2d button sends its message.
		scene.Game.gameObject.SendMessage(line);
		scene.Game.MainGame.SendMessage(line);
	}
	Print();
}

void Print() {
	GameObject[] screens = { scene.Game.TitleScene, scene.Game.WayScene, scene.Game.MainGame, scene.Main.PauseMenu, scene.Main.EndingMenu };
	var obstacles = UnityEngine.Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().Select(e => e.tag + Point(e.transform));
	var lanes = new[] { scene.Line.y1, scene.Line.y2, scene.Line.y3, scene.Line.y4 }.Select(y => N(y.transform.position.z));
	Console.WriteLine("[t " + N(Time.time) + "] screens " + string.Join(",", screens.Where(o => o.activeInHierarchy).Select(o => o.name))
		+ " | car1 " + Point(scene.Main.Car1.transform) + " | car2 " + Point(scene.Main.Car2.transform)
		+ " | obstacles " + string.Join(" ", obstacles) + " | score " + scene.Main.Score.text + " top " + scene.Main.TopScore.text
		+ " | icon " + scene.Game.musicpic.GetComponent<tk2dSlicedSprite>().spriteName
		+ " | music " + N(BackgroundMusicController.Instance.GetComponent<AudioSource>().volume)
		+ " effects " + N(EffectMusicController.Instance.GetComponent<AudioSource>().volume)
		+ " | WayScene alpha " + N(scene.Game.WayScene.GetComponent<tk2dBaseSprite>().color.a) + " | lanes z " + string.Join(",", lanes));
}

// x and y, with the tilt where there is one.
string Point(Transform t) {
	float tilt = t.rotation.eulerAngles.z;
	return "(" + N(t.position.x) + "," + N(t.position.y) + ")" + (Math.Abs(tilt) > 0.01f ? " tilt " + N(tilt) : "");
}

string N(float value) {
	return value.ToString("0.##", CultureInfo.InvariantCulture);
}

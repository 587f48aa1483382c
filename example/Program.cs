// Does the Unity player's part: builds the scenes "Title" and "Level1" as their scene files would,
// runs the frames and takes typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Game time per frame. "wait S" runs S × 30 such frames, rounded, so "wait 0.3" gives 9 frames
	/// and "wait 0" gives none.
	/// </summary>
	const float Frame = 1 / 30f;

	public static void Main()
	{
		Start("Title");
		Console.WriteLine(Show());
		// Stops once a script sets Application.quit or input ends. An unknown command prints the
		// command list; any other prints "quit" if it ended the game, otherwise the screen.
		for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
			Console.WriteLine(!Run(line) ? "commands: tilt X | wait S | back | tap NAME" : Application.quit ? "quit" : Show());
	}

	/// <summary>
	/// Registers both scene builders. A zero-length frame then swaps the scene in and runs its
	/// scripts' Start and one Update without advancing Time.time, which carries over from earlier
	/// scenes.
	/// </summary>
	public static void Start(string scene)
	{
		SceneManager.scenes["Title"] = Title;
		SceneManager.scenes["Level1"] = Level1;
		SceneManager.LoadScene(scene);
		Engine.Frame(0);
	}

	static GameObject Make(string name, float y = 0, Transform parent = null) =>
		new GameObject(name) { transform = { position = new Vector3(0, y, 0), parent = parent } };

	static Canvas Canvas(string name) => Make(name).AddComponent<Canvas>();

	static Text Text(string name, Canvas canvas = null) => Make(name, 0, canvas?.transform).AddComponent<Text>();

	/// <summary>
	/// The engine calls scripts in object order, so the order in which objects are made here fixes
	/// the order of their Start and Update calls. Title and PlayUi share one exit canvas.
	/// </summary>
	static void Title()
	{
		var exit = Canvas("Exit prompt");
		var instructions = Canvas("Instructions");
		instructions.gameObject.AddComponent<Dialogbox>();
		Text("Instruction", instructions).gameObject.AddComponent<AutoText>();
		Make("Introcar", -3.5f).AddComponent<Introcar>().carSpeed = 5;
		Make("Title").AddComponent<Title>().Exit = exit;
		Make("PlayUi").AddComponent<PlayUi>().Exit = exit;
	}

	static void Level1()
	{
		var sounds = Make("Audio");
		for (int i = 0; i < 3; i++) sounds.AddComponent<AudioSource>();
		var am = sounds.AddComponent<Audio>();
		var ui = Make("Ui").AddComponent<Ui>();
		ui.am = am;
		ui.menu = Canvas("Menu");
		ui.Gameover = Canvas("Game over");
		ui.scoreText = Text("Score");
		ui.finalscore = Text("Final score", ui.Gameover);
		ui.HighScore = Text("High score", ui.Gameover);
		var car = Make("Player car", -3.5f);
		car.AddComponent<BoxCollider2D>();
		var controller = car.AddComponent<CarController>();
		controller.carSpeed = 5;
		controller.uimanage = ui;
		controller.am = am;
		var spawn = Make("CarSpawn", 6).AddComponent<CarSpawn>();
		spawn.delaytimer = 1;
		spawn.cars = Enumerable.Range(1, 5).Select(i =>
		{
			var enemy = new GameObject("Enemy car " + i) { tag = "Enemycar" };
			enemy.AddComponent<EnemyCar>().speed = -4;
			enemy.AddComponent<BoxCollider2D>();
			// Outside Engine.objects the prefab gets no Start, Update or collisions and is not
			// shown. Instantiate's new GameObject joins the scene.
			Engine.objects.Remove(enemy); // a prefab, not in the scene
			return enemy;
		}).ToArray();
		// A 10 by 1 box at y -7 meets a default 1 by 1 box when |dx| < 5.5 and |dy| < 1, so a car
		// coming down touches it once it is below y -6.
		var end = Make("Destroy", -7);
		end.AddComponent<Destroy>();
		end.AddComponent<BoxCollider2D>().size = new Vector2(10, 1);
		var road = Make("Road");
		road.AddComponent<Renderer>();
		road.AddComponent<track>();
		var background = Make("Background").AddComponent<Background>();
		background.manage = am;
		background.uimanage = ui;
		background.exit = Canvas("Exit prompt");
	}

	// one typed command; false when it is none of the four
	public static bool Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float number = 0;
		// Only a two-word tilt or wait needs a number. A bad number rejects the command, and a
		// missing one falls through to default.
		if (words is ["tilt" or "wait", var text] && !float.TryParse(text, out number)) return false;
		switch (words)
		{
			case ["tilt", _]:
				// The tilt stays in force for every later frame until the next tilt, and setting
				// it runs no frame.
				Input.acceleration = new Vector3(number, 0, 0);
				return true;
			case ["wait", _]:
				for (int i = (int)Math.Round(number * 30); i > 0; i--) Engine.Frame(Frame);
				return true;
			case ["back"]:
				// The key is seen only in the frame run at the end of this method, because every
				// frame clears the pressed keys.
				Input.keys.Add(KeyCode.Escape);
				break;
			case ["tap", var name]:
				// Takes the first script on any object, active or not, that declares the public
				// instance method itself, so inherited ones such as GetComponent never match. The
				// method is called with no arguments.
				var button = Engine.objects.SelectMany(o => o.GetComponents<MonoBehaviour>())
					.FirstOrDefault(s => s.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
				if (button == null) return false;
				button.GetType().GetMethod(name).Invoke(button, null);
				break;
			default:
				return false;
		}
		Engine.Frame(Frame);
		return true;
	}

	// what the screen shows
	public static string Show()
	{
		IEnumerable<T> Live<T>() => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null);
		var lines = new List<string> { $"scene {SceneManager.current}, time {Time.time:0.00}, timeScale {Time.timeScale}" };
		lines.AddRange(GUI.labels.Select(l => "clock " + l));
		lines.AddRange(Live<Canvas>().Select(c => "canvas " + c.gameObject.name));
		lines.AddRange(Live<Text>().Select(t => "text " + t.text.Replace("\n", "\\n")));
		// Each public field of the Audio script that holds a playing AudioSource is listed by its
		// field name.
		foreach (var am in Live<Audio>())
			lines.AddRange(typeof(Audio).GetFields().Where(f => f.GetValue(am) is AudioSource { isPlaying: true }).Select(f => "sound " + f.Name));
		lines.AddRange(Live<Renderer>().Select(r => $"road offset ({r.material.mainTextureOffset.x:0.00}, {r.material.mainTextureOffset.y:0.00})"));
		lines.AddRange(Live<MonoBehaviour>().Where(s => s is CarController or Introcar or EnemyCar)
			.Select(s => $"car {s.gameObject.name} ({s.transform.position.x:0.00}, {s.transform.position.y:0.00})"));
		return string.Join("\n", lines);
	}
}

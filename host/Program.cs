// The start: the engine's part for the game. It registers the scenes and prefabs, loads
// 01_SplashScreen, then runs the commands read one a line from standard input until it ends,
// printing the log as it goes:
//   wait SECONDS | send OBJECT MESSAGE [ARG] | press OBJECT | move OBJECT X Y | mouse X Y |
//   hit OBJECT [X Y] | show
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Each Session puts the whole program's statics back and reloads the splash, so several
	/// sessions in one process start alike; the last one made owns Debug.sink.
	/// </summary>
	public class Session
	{
		/// <summary>
		/// Collects every line sent to Debug.sink across all commands; Run hands back only the part
		/// one command appended.
		/// </summary>
		public readonly StringBuilder Log = new StringBuilder();

		public static void Main()
		{
			var session = new Session(Console.WriteLine);
			string line;
			// Each input line is one command; the loop ends when ReadLine gives null at the end of
			// standard input.
			while ((line = Console.ReadLine()) != null)
				session.Run(line);
		}

		/// <summary>
		/// A snapshot of every settable static field, taken once per process by the first Session
		/// before any game code has run, and reused by every later one.
		/// </summary>
		static List<(FieldInfo field, object value)> firstValues;

		/// <summary>
		/// A fresh start of the program, as a new process would be: the game's and the stand-ins'
		/// statics get their first values back (arrays as they were, other collections empty), then
		/// the splash loads.
		/// </summary>
		public Session(Action<string> echo = null)
		{
			// Reads the statics of every type in Game's assembly outside Host, leaving out const
			// and readonly fields, which SetValue cannot write back; arrays are stored as clones,
			// so later writes to the live arrays never reach the snapshot.
			firstValues ??= typeof(Game).Assembly.GetTypes().Where(t => t.Namespace != "Host")
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Fresh(f.GetValue(null)))).ToList();
			// Goes through Fresh again on restore, so each session gets its own arrays and
			// collections rather than the snapshot's.
			foreach ((FieldInfo field, object value) in firstValues)
				field.SetValue(null, Fresh(value));
			// Set after the restore, which would otherwise put Debug.sink back to its first value
			// like any other static.
			Debug.sink = s => { Log.AppendLine(s); echo?.Invoke(s); };

			// 1 to 8, 21 and 22 build Balloon_01 and the rest; 9 builds Evil with speed 0, so it
			// stays put, while the others rise 1.5 units a second, 0.03 per 0.02 s frame.
			foreach (int n in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 21, 22 })
				Prefab(n == 9 ? "Evil" : "Balloon_" + n.ToString("00"), p =>
				{
					var target = p.AddComponent<Target>();
					target.targetNumber = n;
					target.speed = n == 9 ? 0 : 1.5f;
				});
			Prefab("PopBalloon", p => p.AddComponent<PopBalloon>());
			Prefab("TimerPU", p => p.AddComponent<PopBalloon>().IsTimePU = true);

			Scene("01_SplashScreen", () =>
			{
				Make("PersistantManager", typeof(PersistantManager), typeof(Temp));
				Make("LoopManager", typeof(LoopManager), typeof(AudioSource), typeof(Temp));
				Make("SfxManager", typeof(SfxManager), typeof(AudioSource), typeof(Temp));
				Make("SplashScreen", typeof(SplashScreen));
				var logo = Make("Logo", typeof(FadeScript)).GetComponent<FadeScript>();
				logo.FadeType = 1;
				logo.FadeDelay = 1;
				logo.FadeValue = 1;
				logo.FadeTimer = 0.02f;
			});
			Scene("02_IntroScreen", () => Make("IntroScreen", typeof(IntroScreen)));
			Scene("03_StoreScreen", () =>
			{
				Make("StoreScreen", typeof(StoreScreen));
				Make("BG_Fade", typeof(FadeScript));
			});
			Scene("04_LevelSelectScreen", () =>
			{
				GameObject screen = Make("LevelSelectScreen", typeof(LevelSelectScreen));
				for (int i = 1; i <= 30; i++)
				{
					// Each button would send OpenLevel with its level number to LevelSelectScreen,
					// but it starts disabled, so press does nothing until game code enables it.
					var button = Make("Level_" + i, typeof(LevelSelectIcon), typeof(tk2dButton)).GetComponent<tk2dButton>();
					button.Argument = i;
					button.enabled = false;
					button.targetObject = screen;
					button.messageName = "OpenLevel";
					for (int star = 1; star <= 3; star++)
						button.transform.Find("Unlocked/Star_" + star).renderer.enabled = false;
				}
			});
			Scene("05_InGameScreen", () =>
			{
				// This Camera is what Camera.main finds, so the HandleScore, ResetArrow and
				// SendElements messages the scripts send reach Game.
				Make("UICamera", typeof(Camera), typeof(Game), typeof(Ravan));
				Make("arrow", typeof(Arrow), typeof(Rigidbody));
				Make("leftHand").transform.position = new Vector3(-5, -1, 0);
				// As a child of leftHand, arrowSpwan's world position follows leftHand's.
				Make("arrowSpwan").transform.parent = GameObject.Find("leftHand").transform;
				Make("MiniGame", typeof(MiniGame));
				Make("Panel_Tutorial", typeof(TutorialScreen));
				Make("LoadingScreen", typeof(LoadingScreen)).GetComponent<LoadingScreen>().Dog =
					Enumerable.Range(1, 9).Select(i => Make("Dog_" + i)).ToArray();
				Make("BG_Fade", typeof(FadeScript));
				Make("BullsEye", typeof(BullsEye));
				// Txt_ETC is made bare; GetComponent adds the text mesh on first use.
				var price = Make("Txt_ETC").GetComponent<tk2dTextMesh>();
				price.text = "100";
				price.Commit();
			});
			Scene("06_MoreScreen", () => Make("MoreScreen", typeof(MoreScreen)));

			Engine.Load("01_SplashScreen");
		}

		/// <summary>Runs one command and gives back what it printed.</summary>
		public string Run(string line)
		{
			// Where this command's output starts in Log.
			int from = Log.Length;
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (w.FirstOrDefault())
			{
				// A blank line splits into no words.
				case null:
					break;
				case "wait":
					// One frame is 0.02 s: wait 1 runs 50 frames, while wait 0.01 rounds to 0 and
					// runs none.
					for (int i = (int)Math.Round(Number(w[1]) / 0.02); i > 0; i--)
						Engine.Frame();
					break;
				case "send":
					int arg;
					// The optional argument goes as an int when it parses, otherwise as the
					// string; without one the method gets null.
					GameObject.Find(w[1]).SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out arg) ? arg : (object)w[3]);
					break;
				case "press":
					var button = GameObject.Find(w[1]).GetComponent<tk2dButton>();
					// As a tk2dButton click would: a disabled or unlinked button does nothing.
					if (button.enabled && button.targetObject != null)
						button.targetObject.SendMessage(button.messageName, button.Argument);
					break;
				case "move":
					Transform moved = GameObject.Find(w[1]).transform;
					moved.localPosition = new Vector3(Number(w[2]), Number(w[3]), moved.localPosition.z);
					break;
				case "mouse":
					Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
					break;
				case "hit":
					GameObject target = GameObject.Find(w[1]), arrow = GameObject.Find("arrow");
					// The arrow goes to the target's own position unless X Y are given; Target and
					// BullsEye then ignore the trigger unless an arrow is shot.
					arrow.transform.position = w.Length < 4 ? target.transform.position : new Vector3(Number(w[2]), Number(w[3]), 0);
					// DontRequireReceiver keeps an object with no trigger handler from logging an
					// error.
					target.SendMessage("OnTriggerEnter", arrow.collider, SendMessageOptions.DontRequireReceiver);
					break;
				case "show":
					foreach (GameObject o in Engine.objects)
						Debug.sink(Describe(o));
					break;
				default:
					Debug.sink("unknown command: " + line);
					break;
			}
			// Only the text this command appended, the same lines echo already printed.
			return Log.ToString(from, Log.Length - from);
		}

		/// <summary>
		/// Arrays come back as shallow clones; null, strings, delegates and value types come back
		/// as they are; any other object is replaced by a new instance of its type from its
		/// parameterless constructor, so a list or dictionary comes back empty.
		/// </summary>
		static object Fresh(object first)
		{
			if (first is Array array) return array.Clone();
			bool plain = first == null || first is string || first is Delegate || first.GetType().IsValueType;
			return plain ? first : Activator.CreateInstance(first.GetType());
		}

		static float Number(string s)
		{
			// Invariant culture, so 1.5 parses with a point whatever the machine's locale.
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Writes the name, then text, sprite and hidden tags from the components, then inactive,
		/// tween and position, leaving out a position at the origin.
		/// </summary>
		static string Describe(GameObject o)
		{
			var s = new StringBuilder(o.name);
			foreach (Component c in o.components)
			{
				if (c is tk2dTextMesh text && text.shownText != null) s.Append(" text=\"" + text.shownText + "\"");
				if (c is tk2dSprite sprite && sprite.spriteName != null) s.Append(" sprite=" + sprite.spriteName);
				if (c is Renderer renderer && !renderer.enabled) s.Append(" hidden");
			}
			if (!o.activeSelf) s.Append(" inactive");
			if (iTweenEvent.played.TryGetValue(o, out string tween)) s.Append(" tween=" + tween);
			if (o.transform.position.magnitude > 0) s.Append(" at " + o.transform.position);
			return s.ToString();
		}

		static GameObject Make(string name, params Type[] components)
		{
			var o = new GameObject(name);
			foreach (Type t in components)
				o.AddComponent(t);
			return o;
		}

		/// <summary>The public object fields that the host did not set point at the object of the field's name.</summary>
		static void Link(IEnumerable<GameObject> built, Func<string, GameObject> byName)
		{
			// Snapshot with ToList, because byName and GetComponent can add objects and components
			// while the loop runs. Only public instance fields still null and of type GameObject
			// or a Component are set, by the field's own name: a field named arrow gets the object
			// arrow.
			foreach (MonoBehaviour script in built.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
				foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (f.GetValue(script) == null && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)))
					{
						GameObject o = byName(f.Name);
						f.SetValue(script, f.FieldType == typeof(GameObject) ? o : o.GetComponent(f.FieldType));
					}
		}

		/// <summary>
		/// Link runs inside Engine.Load after build and before Load calls Awake, so every script's
		/// Awake already sees its linked fields.
		/// </summary>
		static void Scene(string name, Action build)
		{
			Engine.scenes[name] = () =>
			{
				build();
				Link(Engine.objects.ToList(), GameObject.Find);
			};
		}

		static void Prefab(string name, Action<GameObject> build)
		{
			Engine.Prefab(() =>
			{
				var prefab = new GameObject(name);
				build(prefab);
				// Names are looked up among the prefab's children; transform.Find makes any that
				// are missing, so they belong to the prefab and are copied with it.
				Link(new[] { prefab }, n => prefab.transform.Find(n).gameObject);
				return prefab;
			});
		}
	}
}

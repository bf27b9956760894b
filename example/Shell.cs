// The example host: it does Unity's part. It builds a theme's scene as Unity would load it, runs the frame
// loop on simulated time and takes typed commands, one a line, until the end of input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>A theme's scene: the objects, components and Inspector fields, and any command of its own.</summary>
	public abstract partial class Scene
	{
		public abstract void Build();
		public virtual bool Command(string verb, string[] args) { return false; }
	}

	public static class Shell
	{
		public static readonly Dictionary<string, Func<Scene>> Themes = new Dictionary<string, Func<Scene>>
		{
			{ "oceanking2", () => new OceanKing2Scene() },
			{ "fisheditor", () => new FishEditorScene() },
			{ "aladdin", () => new AladdinScene() },
			{ "amazonstar", () => new AmazonStarScene() },
			{ "monkey3d", () => new Monkey3DScene() },
			{ "components", () => new ComponentsScene() },
			{ "draralio", () => new DraraLioScene() },
			{ "seasons", () => new SeasonsScene() },
			{ "africa", () => new AfricaScene() },
			{ "pirate", () => new PirateScene() },
			{ "laura", () => new LauraScene() },
		};

		public static Scene Current { get; private set; }

		public static int Main(string[] args)
		{
			if (args.Length < 1 || !Themes.ContainsKey(args[0]))
			{
				Console.WriteLine("Unknown theme '" + (args.Length > 0 ? args[0] : "") + "'. Themes: " + string.Join(", ", Themes.Keys));
				return 1;
			}
			Load(args[0]);
			string line;
			while (!Application.quitRequested && (line = Console.ReadLine()) != null)
				Execute(line);
			return 0;
		}

		/// <summary>Loads a theme's scene on a fresh engine.</summary>
		public static Scene Load(string theme)
		{
			Host.Reset();
			Application.quitRequested = false;
			Current = Themes[theme]();
			Host.BeginScene();
			Current.Build();
			Host.EndScene();
			return Current;
		}

		public static void Execute(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return;
			string[] args = words.Skip(1).ToArray();
			switch (words[0])
			{
				case "wait":
					Host.Run(float.Parse(args[0], CultureInfo.InvariantCulture));
					break;
				case "deal":
					// A theme with a local server deals through its own scene; a networked one through its server stand-in.
					if (Current != null && Current.Command(words[0], args)) break;
					if (ClientNetwork.IsInstanceExist()) ClientNetwork.Instance.Server.Deal(args.Select(int.Parse));
					else Console.WriteLine("No server to deal to");
					break;
				case "lobby":
				case "live":
					// The lobby's events, which no click gives: credit added to the account, or a live top-up.
					GameClient client = ClientNetwork.Instance.Client;
					int add = int.Parse(args[0]);
					ClientNetwork.Instance.Server.m_iMoney += add;
					client.m_userClient.money = ClientNetwork.Instance.Server.m_iMoney;
					(words[0] == "lobby" ? client.dgOnMoneyAdded : client.dgOnLiveMoneyAdded)?.Invoke(client.m_userClient.money, add);
					break;
				case "reconnect":
					// The connection dropped and came back.
					ClientNetwork.Instance.Client.dgOnReconnectNotify?.Invoke();
					break;
				case "click":
					Click(string.Join(" ", args));
					break;
				case "show":
					Show();
					break;
				default:
					if (Current == null || !Current.Command(words[0], args))
						Console.WriteLine("Unknown command: " + line.Trim());
					break;
			}
		}

		/// <summary>An NGUI click on an active object (by path, else by name, else by the end of its path), as
		/// UICamera delivers it: OnPress(true), OnPress(false) and OnClick. A disabled collider, or a disabled
		/// UIButton on an object without one, takes no click.</summary>
		public static void Click(string target)
		{
			GameObject go = GameObject.Find(target) ?? Walk().FirstOrDefault(o => o.activeInHierarchy && Path(o).EndsWith("/" + target));
			if (go == null)
			{
				Console.WriteLine("No active object: " + target);
				return;
			}
			Collider col = go.GetComponent<Collider>();
			Collider2D col2D = go.GetComponent<Collider2D>();
			UIButton btn = go.GetComponent<UIButton>();
			if ((col != null ? !col.enabled : btn != null && !btn.enabled) || (col2D != null && !col2D.enabled))
			{
				Console.WriteLine("Not clickable now: " + target);
				return;
			}
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Prints the screen: each active, enabled label's text and sprite's name, with its object's path.</summary>
		public static void Show()
		{
			foreach (GameObject go in Walk().Where(o => o.activeInHierarchy))
			{
				foreach (UILabel l in go.GetComponents<UILabel>().Where(l => l.enabled))
					Console.WriteLine(Path(go) + " label: " + l.text.Replace("\n", "\\n"));
				foreach (UISprite sp in go.GetComponents<UISprite>().Where(sp => sp.enabled))
					Console.WriteLine(Path(go) + " sprite: " + sp.spriteName);
			}
		}

		// Every object of the scene, depth first from the roots.
		static IEnumerable<GameObject> Walk()
		{
			var roots = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).Distinct();
			return roots.SelectMany(r => Below(r.transform));
		}

		static IEnumerable<GameObject> Below(Transform t)
		{
			yield return t.gameObject;
			for (int i = 0; i < t.childCount; i++)
				foreach (GameObject go in Below(t.GetChild(i))) yield return go;
		}

		static string Path(GameObject go)
		{
			return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
		}
	}
}

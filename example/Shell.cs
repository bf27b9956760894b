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
	public abstract class Scene
	{
		public abstract void Build();
		public virtual bool Command(string verb, string[] args) { return false; }
	}

	public static class Shell
	{
		public static readonly Dictionary<string, Func<Scene>> Themes = new Dictionary<string, Func<Scene>>
		{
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
					if (Current.Command(words[0], args)) break;
					if (ClientNetwork.IsInstanceExist()) ClientNetwork.Instance.Server.Deal(args.Select(int.Parse));
					else Console.WriteLine("No server to deal to");
					break;
				default:
					if (Current == null || !Current.Command(words[0], args))
						Console.WriteLine("Unknown command: " + line.Trim());
					break;
			}
		}
	}
}

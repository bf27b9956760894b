// The fish editor: ControlManager in edit mode over the OceanKing2 fish groups; it loads the tables and previews
// main group 1. The inspector's save button is the command "save".
using System.IO;
using UnityEngine;

namespace Example
{
	public class FishEditorScene : Scene
	{
		ControlManager m_editor;

		// The run's own project folder: Assets/ under it is Application.dataPath
		public static readonly string ProjectDir = Path.Combine(Path.GetTempPath(), "fisheditor-" + System.Environment.ProcessId);

		public override void Build()
		{
			OceanKing2Scene.Prefabs();
			OceanKing2Scene.UICamera();
			m_editor = new GameObject("FishEditor").AddComponent<ControlManager>();
			m_editor.m_IsEdit = true;
		}

		/// <summary>
		/// save: writes the main-group and group tables, and with them the line table and the three server tables,
		/// under Application.dataPath; the editor lists the base line prefabs relative to the project folder.
		/// </summary>
		public override bool Command(string verb, string[] args)
		{
			if (verb != "save")
				return false;
			Application.dataPath = Path.Combine(ProjectDir, "Assets");
			string tables = Path.Combine(Application.dataPath, "06_OceanKing2", "Resources", "StreamingAssets");
			Directory.CreateDirectory(tables);
			Directory.CreateDirectory(Path.Combine(Application.dataPath, "06_OceanKing2", "Resources", "Prefab", "Base"));
			string cwd = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(ProjectDir);
			try
			{
				m_editor.SaveMainGroup();
				m_editor.SaveGroup();
			}
			finally
			{
				Directory.SetCurrentDirectory(cwd);
			}
			Debug.Log("Saved the tables in " + tables);
			return true;
		}
	}
}

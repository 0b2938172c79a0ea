using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.GUI.Objects;

namespace WELRENIX.Host
{
	/// <summary>
	/// The prefabs of saving and leaving: the load/save window and its slot, the Esc menu, the shutdown
	/// and game over dialogs.
	/// </summary>
	public static partial class Prefabs
	{
		public static GameObject LoadSave { get { return Build.Prefab(() => Build.Window<LoadSaveWindow>("LoadSaveWindow").gameObject); } }
		public static GameObject GameShutDown { get { return Build.Prefab(() => Build.Window<GameShutdownDialog>("GameShutdownDialog").gameObject); } }
		public static GameObject EscDialog { get { return Build.Prefab(() => Build.Window<EscMenuDialog>("EscMenuDialog").gameObject); } }
		public static GameObject GameOver { get { return Build.Prefab(() => Build.Window<GameOverDialog>("GameOverDialog").gameObject); } }
	}
}

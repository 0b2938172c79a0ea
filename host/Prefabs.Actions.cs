using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.GUI.Objects;

namespace WELRENIX.Host
{
	/// <summary>
	/// The prefabs that scripted actions need: the skip-cutscene dialog and the spawnable items.
	/// </summary>
	public static partial class Prefabs
	{
		public static GameObject SkipCutscene { get { return Build.Prefab(() => Build.Window<SkipCutsceneDialog>("SkipCutsceneDialog").gameObject); } }
	}
}

using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.GUI.Objects;

namespace WELRENIX.Host
{
	/// <summary>
	/// The prefabs of the options window, its mode windows, and the press-key dialog.
	/// </summary>
	public static partial class Prefabs
	{
		public static GameObject Options { get { return Build.Prefab(() => Build.Window<OptionsWindow>("OptionsWindow").gameObject); } }
		public static GameObject PressKey { get { return Build.Prefab(() => Build.Window<PressKeyDialog>("PressKeyDialog").gameObject); } }
	}
}

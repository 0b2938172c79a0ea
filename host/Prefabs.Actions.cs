using UnityEngine;
using WELRENIX.Animation;
using WELRENIX.GUI;
using WELRENIX.GUI.Objects;
using WELRENIX.Main;
using WELRENIX.Utility;

namespace WELRENIX.Host
{
	/// <summary>
	/// The prefabs that scripted actions need: the skip-cutscene dialog and the spawnable items,
	/// and the cutscene scene that PlayCutScene loads.
	/// </summary>
	public static partial class Prefabs
	{
		public const string Cutscene = "Cutscene";

		public static GameObject SkipCutscene { get { return Build.Prefab(BuildSkipCutscene); } }

		/// <summary>
		/// What Resources.Load and Application.LoadLevel find for the actions: the spawnable
		/// effects under Effects/ and the cutscene scene.
		/// </summary>
		public static void RegisterActions()
		{
			Engine.RegisterPrefab("Effects/Sparkle", BuildSparkle);
			Engine.RegisterPrefab("Effects/Dust", BuildDust);
			Engine.RegisterScene(Cutscene, BuildCutscene);
		}

		/// <summary>
		/// What every room has for the actions: the camera, which the hit command shakes, and the
		/// node where a sparkle appears.
		/// </summary>
		public static void ActionsRoom()
		{
			Build.Component<ShakeAnimation>("Camera").ObjectID = "Camera";
			Node node = Build.Component<Node>("SparkleNode");
			node.ID = "Sparkle";
			node.transform.position = new Vector3(2f, 1f, -1f);
		}

		/// <summary>
		/// Lets SetUIVisibility show and hide the windows of the HUD.
		/// </summary>
		public static void ActionsHud(GameObject hud)
		{
			hud.AddComponent<InterfaceVisibility>();
		}

		/// <summary>
		/// Makes a room item an animated object, known to PlayAnimation by its unique ID.
		/// </summary>
		public static GameObject Animated(GameObject item)
		{
			item.AddComponent<ShakeAnimation>().ObjectID = item.name;
			return item;
		}

		private static GameObject BuildSkipCutscene()
		{
			SkipCutsceneDialog dialog = Build.Window<SkipCutsceneDialog>("SkipCutsceneDialog");
			dialog.SkipButton = Build.Button(dialog.gameObject, "Skip", "Skip");
			return dialog.gameObject;
		}

		/// <summary>
		/// A spark that SpawnItem places at the Sparkle node of the room.
		/// </summary>
		private static GameObject BuildSparkle()
		{
			GameObject sparkle = Build.Object("Sparkle");
			sparkle.AddComponent<NodePositionFinder>();
			Build.Component<WelrenixGuiSprite>("Graphic", sparkle).SpriteName = "sparkle";
			return sparkle;
		}

		/// <summary>
		/// A puff of dust that SpawnItem places in front of the item it came from.
		/// </summary>
		private static GameObject BuildDust()
		{
			GameObject dust = Build.Object("Dust");
			Build.Component<WelrenixGuiSprite>("Graphic", dust).SpriteName = "dust";
			return dust;
		}

		/// <summary>
		/// The cutscene scene: its scene object, a five-second cutscene and the dialogs that offer
		/// the skip; no HUD.
		/// </summary>
		private static void BuildCutscene()
		{
			Build.Component<WelrenixScene>("Scene").ID = Cutscene;
			Build.Component<CutscenePlayer>("Cutscene");
			Build.Component<WelrenixGuiSprite>("Picture").SpriteName = "cutscene";
			Scenes.Dialogs(true);
		}
	}
}

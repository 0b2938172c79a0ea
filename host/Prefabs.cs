/*
 * Builds the new game dialog and three message box prefabs. The message boxes share one builder
 * and differ only by the root object's name. Register's only step is RegisterActions.
 */
using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.GUI.Objects;

namespace WELRENIX.Host
{
	/// <summary>
	/// The prefabs of the menu dialogs, each built as an asset with its public fields wired as the
	/// prefab file wires them.
	/// </summary>
	public static partial class Prefabs
	{
		public static GameObject NewGame { get { return Build.Prefab(BuildNewGame); } }
		public static GameObject MessageBox { get { return Build.Prefab(() => BuildMessageBox("MessageBox")); } }
		public static GameObject SmallMessageBox { get { return Build.Prefab(() => BuildMessageBox("SmallMessageBox")); } }
		public static GameObject MicroMessageBox { get { return Build.Prefab(() => BuildMessageBox("MicroMessageBox")); } }

		public static void Register()
		{
			// Only the action prefabs and the cutscene scene are registered; the other prefabs
			// here are built when their properties are read.
			RegisterActions();
		}

		private static GameObject BuildNewGame()
		{
			NewGameDialog dialog = Build.Window<NewGameDialog>("NewGameDialog");
			GameObject go = dialog.gameObject;
			dialog.Title = Build.Label(go, "Title", "New Game");
			dialog.Message = Build.Label(go, "Message");
			dialog.EasyMessage = "Easy difficulty.";
			dialog.MedMessage = "Medium difficulty.";
			dialog.HardMessage = "Hard difficulty.";
			GameObject difficulty = Build.Object("Difficulty", go);
			// The three difficulty boxes share the Difficulty object as radio root, all start
			// unchecked and keep empty IDs.
			dialog.EasyCheckbox = Build.Checkbox(difficulty, "Easy", false, difficulty.transform);
			dialog.MedCheckbox = Build.Checkbox(difficulty, "Medium", false, difficulty.transform);
			dialog.HardCheckbox = Build.Checkbox(difficulty, "Hard", false, difficulty.transform);
			// Passes no radio root, so the tutorial box stands alone.
			dialog.TutorialCheckbox = Build.Checkbox(go, "Tutorial", false);
			dialog.OkButton = Build.Button(go, "OK", "OK");
			dialog.CancelButton = Build.Button(go, "Cancel", "Cancel");
			return go;
		}

		private static GameObject BuildMessageBox(string name)
		{
			MessageDialog dialog = Build.Window<MessageDialog>(name);
			GameObject go = dialog.gameObject;
			dialog.Title = Build.Label(go, "Title");
			dialog.Message = Build.Label(go, "Message");
			// The three buttons start with empty text and no click action.
			dialog.Button1Object = Build.Button(go, "Button1", "");
			dialog.Button2Object = Build.Button(go, "Button2", "");
			dialog.Button3Object = Build.Button(go, "Button3", "");
			// Unlike the other dialogs, this close button posts CloseGenericDialog, and the dialog
			// keeps its GameObject rather than the button component.
			dialog.CloseButton = Build.MessageButton(go, "Close", "Close", GuiMessages.CloseGenericDialog).gameObject;
			dialog.BackgroundTransparency = Build.Object("Background", go);
			return go;
		}
	}
}

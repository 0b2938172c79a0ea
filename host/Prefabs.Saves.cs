/*
 * Builds the prefabs for saving, quitting and the Esc menu, each as a fading window from
 * Build.Window whose buttons and labels are wired to the dialog's fields. Only the shutdown Cancel
 * button and the game over OK button get a click action here, posting CloseDialog; every other
 * button is built with none.
 */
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
		public static GameObject LoadSave { get { return Build.Prefab(BuildLoadSave); } }
		public static GameObject GameShutDown { get { return Build.Prefab(BuildGameShutDown); } }
		public static GameObject EscDialog { get { return Build.Prefab(BuildEscDialog); } }
		public static GameObject GameOver { get { return Build.Prefab(BuildGameOver); } }

		private static GameObject BuildLoadSave()
		{
			LoadSaveWindow window = Build.Window<LoadSaveWindow>("LoadSaveWindow");
			GameObject go = window.gameObject;
			window.Title = Build.Label(go, "Title");
			// The slot prefab is a separate asset, not a child of the window; SlotContainer starts
			// as an empty child.
			window.SaveSlotPrefab = Build.Prefab(BuildSaveSlot);
			window.SlotContainer = Build.Object("Slots", go);
			window.SaveButton = Build.Button(go, "Save", "Save");
			window.LoadButton = Build.Button(go, "Load", "Load");
			window.CancelButton = Build.Button(go, "Cancel", "Cancel");
			return go;
		}

		/// <summary>
		/// A slot is clicked as a whole: its check box sits on the slot itself.
		/// </summary>
		private static GameObject BuildSaveSlot()
		{
			SaveSlot slot = Build.Component<SaveSlot>("SaveSlot");
			GameObject go = slot.gameObject;
			go.AddComponent<BoxCollider>();
			// Added straight to the slot's object rather than through Build.Checkbox, so its ID,
			// radio root and checked state keep the component's defaults.
			slot.CheckBox = go.AddComponent<WelrenixCheckbox>();
			slot.OnClickSound = "slot_click";
			// All the slot's labels start empty, and the thumbnail has no texture set here.
			slot.TitleLabel = Build.Label(go, "Title");
			slot.DifficultyLabel = Build.Label(go, "Difficulty");
			slot.PlayTimeLabel = Build.Label(go, "PlayTime");
			slot.DateTime = Build.Label(go, "Date");
			slot.Texture = Build.Component<WelrenixTexture>("Thumbnail", go);
			slot.DeleteButton = Build.Button(go, "Delete", "Delete");
			return go;
		}

		private static GameObject BuildGameShutDown()
		{
			GameShutdownDialog dialog = Build.Window<GameShutdownDialog>("GameShutdownDialog");
			GameObject go = dialog.gameObject;
			// Title and message are fixed text held by no dialog field.
			Build.Label(go, "Title", "QUIT");
			Build.Label(go, "Message", "Are you sure you wish to quit the game?");
			dialog.ShutDownButton = Build.Button(go, "Quit", "Quit");
			// Cancel closes the dialog by message alone, while Quit is left to the dialog through
			// ShutDownButton.
			Build.MessageButton(go, "Cancel", "Cancel", GuiMessages.CloseDialog);
			return go;
		}

		private static GameObject BuildEscDialog()
		{
			EscMenuDialog dialog = Build.Window<EscMenuDialog>("EscMenuDialog");
			GameObject go = dialog.gameObject;
			// The Return button goes in the dialog's ExitButton field.
			dialog.ExitButton = Build.Button(go, "Return", "Return");
			dialog.LoadButton = Build.Button(go, "Load", "Load");
			dialog.SaveButton = Build.Button(go, "Save", "Save");
			dialog.SettingsButton = Build.Button(go, "Settings", "Settings");
			dialog.MenuButton = Build.Button(go, "MainMenu", "Main Menu");
			dialog.QuitButton = Build.Button(go, "Quit", "Quit");
			return go;
		}

		private static GameObject BuildGameOver()
		{
			GameOverDialog dialog = Build.Window<GameOverDialog>("GameOverDialog");
			GameObject go = dialog.gameObject;
			Build.Label(go, "Title", "GAME OVER");
			Build.MessageButton(go, "OK", "OK", GuiMessages.CloseDialog);
			return go;
		}
	}
}

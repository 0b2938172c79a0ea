using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Input.Keyboard;
using WELRENIX.Main;
using WELRENIX.ThirdPartyInterfaces;
using WELRENIX.Utility;

namespace WELRENIX.Host
{
	/// <summary>
	/// The scenes of the game, built as their scene files would hold them: "Preload" with the game-wide
	/// objects kept across scenes, "MainMenu", and each room of the sample world.
	/// </summary>
	public static class Scenes
	{
		public const string Preload = "Preload";
		public const string MainMenu = "MainMenu";

		public static void Register()
		{
			Engine.RegisterScene(Preload, BuildPreload);
			Engine.RegisterScene(MainMenu, BuildMainMenu);
			Rooms.Register();
		}

		/// <summary>
		/// The game-wide objects, kept across scenes: the start-up, the save adapter, input and commands.
		/// </summary>
		private static void BuildPreload()
		{
			GameObject game = Build.Object("Game");
			game.AddComponent<PersistGameObject>();
			Build.Component<FileSaveAdapter>("SaveAdapter", game);
			Build.Component<KeyboardInputHandler>("Keyboard", game);
			Build.Component<EscHandler>("Esc", game);
			Build.Component<GameStartup>("Startup", game);
			Build.Component<LoadLocalizations>("Localizations", game);
			Build.Component<NewGameCreator>("NewGameCreator", game);
			Build.Component<CommandHandler>("Commands", game);
		}

		private static void BuildMainMenu()
		{
			Build.Component<WelrenixScene>("Scene").ID = "";
			GameObject menu = Build.Object("Menu");
			Build.MessageButton(menu, "NewGame", "New Game", GuiMessages.ShowNewGameDialog);
			Build.MessageButton(menu, "Tutorial", "Tutorial", GuiMessages.ShowTutorial);
			Build.MessageButton(menu, "Load", "Load", GuiMessages.ShowLoadDialog);
			Build.MessageButton(menu, "Options", "Options", GuiMessages.ShowOptionsDialog);
			Build.MessageButton(menu, "Quit", "Quit", GuiMessages.ShowShutDownDialog);
			Dialogs(false);
		}

		/// <summary>
		/// The dialog controller of a scene, with every dialog prefab wired as the scene file wires it.
		/// </summary>
		public static DialogController Dialogs(bool inGame)
		{
			DialogController dialogs = Build.Component<DialogController>("Dialogs");
			dialogs.InGame = inGame;
			dialogs.NewGamePrefab = Prefabs.NewGame;
			dialogs.GenericMessageBoxPrefab = Prefabs.MessageBox;
			dialogs.GenericSmallMessageBoxPrefab = Prefabs.SmallMessageBox;
			dialogs.GenericMicroMessageBoxPrefab = Prefabs.MicroMessageBox;
			dialogs.LoadSavePrefab = Prefabs.LoadSave;
			dialogs.GameShutDownPrefab = Prefabs.GameShutDown;
			dialogs.EscDialogPrefab = Prefabs.EscDialog;
			dialogs.GameOverPrefab = Prefabs.GameOver;
			dialogs.OptionsPrefab = Prefabs.Options;
			dialogs.PressKeyPrefab = Prefabs.PressKey;
			dialogs.SkipCutscenePrefab = Prefabs.SkipCutscene;
			return dialogs;
		}
	}
}

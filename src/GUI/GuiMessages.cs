namespace WELRENIX.GUI
{
	/// <summary>
	/// Names of the GUI messages posted through GuiManager. Each value equals its name, so game
	/// data can post a message by name (PostGuiMessage). The comment gives the arguments.
	/// </summary>
	public static class GuiMessages
	{
		/// <summary>
		/// Arguments: (string achievementId)
		/// </summary>
		public const string AwardAchievement = "AwardAchievement";

		/// <summary>
		/// Arguments: (bool)
		/// </summary>
		public const string ClearCommandSelection = "ClearCommandSelection";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ClearItemText = "ClearItemText";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string CloseDialog = "CloseDialog";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string CloseGenericDialog = "CloseGenericDialog";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string DisableCommands = "DisableCommands";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string EnableCommands = "EnableCommands";

		/// <summary>
		/// Arguments: (string uiObject, float seconds)
		/// </summary>
		public const string ForceShowUIObjectTimed = "ForceShowUIObjectTimed";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string HideAllWindows = "HideAllWindows";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string HideMap = "HideMap";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string HidePopupCommands = "HidePopupCommands";

		/// <summary>
		/// Arguments: (string panelId)
		/// </summary>
		public const string MapChangePanel = "MapChangePanel";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string MapHome = "MapHome";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string MapZoomIn = "MapZoomIn";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string MapZoomOut = "MapZoomOut";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string NotifyPlayerInitiatedAction = "NotifyPlayerInitiatedAction";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string RequireClickToContinue = "RequireClickToContinue";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ResetMapObjects = "ResetMapObjects";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ResetMapPanels = "ResetMapPanels";

		/// <summary>
		/// Arguments: (string newRoom, string oldRoom)
		/// </summary>
		public const string RoomChange = "RoomChange";

		/// <summary>
		/// Arguments: (string statId)
		/// </summary>
		public const string SetStatValue = "SetStatValue";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ShowEscMenu = "ShowEscMenu";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ShowGameOverDialog = "ShowGameOverDialog";

		/// <summary>
		/// Arguments: (string text, bool)
		/// </summary>
		public const string ShowItemText = "ShowItemText";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ShowLoadDialog = "ShowLoadDialog";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ShowMap = "ShowMap";

		/// <summary>
		/// Arguments: (string uniqueId)
		/// </summary>
		public const string ShowMapNote = "ShowMapNote";

		/// <summary>
		/// Arguments: (string title, string message, string type)
		/// </summary>
		public const string ShowMessageBox = "ShowMessageBox";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ShowNewGameDialog = "ShowNewGameDialog";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ShowOptionsDialog = "ShowOptionsDialog";

		/// <summary>
		/// Arguments: (string uniqueId)
		/// </summary>
		public const string ShowPopupCommands = "ShowPopupCommands";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ShowSaveDialog = "ShowSaveDialog";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ShowSaveLoadDialog = "ShowSaveLoadDialog";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ShowShutDownDialog = "ShowShutDownDialog";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ShowSkipCutsceneDialog = "ShowSkipCutsceneDialog";

		/// <summary>
		/// Arguments: (TipData)
		/// </summary>
		public const string ShowTip = "ShowTip";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ShowTutorial = "ShowTutorial";

		/// <summary>
		/// No arguments.
		/// </summary>
		public const string ToggleMap = "ToggleMap";

		/// <summary>
		/// Arguments: (string sceneId)
		/// </summary>
		public const string UpdateBackButton = "UpdateBackButton";
	}
}

using WELRENIX.Main;
using WELRENIX.Input;
using WELRENIX.GUI;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// va pentru achievements.
	/// </summary>
	public class Achievement : Action
	{
		public string Name = "";
		public string Message = "";

		public override void Execute(InteractionData interactionData)
		{
			// Status is a string, so the achievement counts as awarded only when it is exactly
			// "true".
			string status = StatManager.Instance.GetAchievementStatus (Name);
            if (string.IsNullOrEmpty(status) || status != "true") 
			{
				// Awarded first, then the GUI is notified; the optional message follows and waits
				// for the player.
				StatManager.Instance.AwardAchievement (Name);   //stats manager will send the event.
                GuiManager.Instance.Post<string>(GuiMessages.AwardAchievement, Name);
				//The Achievement will indicate that it is unlocked
				//With a special message about the achievement
				//which the user will have to press to get to the next screen
				if (!string.IsNullOrEmpty (Message))
				    GuiManager.Instance.Post<string, bool>(GuiMessages.ShowItemText, Message, true);
			}
		}
	}
}

/*
 * Shows one shutdown button that hides the dialog and quits the application. When the save has
 * unsaved changes, it asks for confirmation first.
 */
using WELRENIX.GUI.Objects;
using WELRENIX.Utility;
using WELRENIX.Save;

namespace WELRENIX.GUI
{
	public class GameShutdownDialog : DialogBase
	{
		public WelrenixButton ShutDownButton = null;

		protected override void DoAwake()
		{
			base.DoAwake();
			
			ShutDownButton.OnClickHandler = OnShutDown;
		}

		private void OnShutDown(WelrenixButton btn)
		{
			Hide();

			if (SaveSystem.Instance.IsSaveDirty)
			{
				// These strings are passed as they are, without going through localization.
				DialogController.Instance.ShowMessageDialog("QUIT", "Your game has not been saved and will be lost. Do you wish to continue?", 
					"okcancel", null, KillIt);
			}
			else
				KillIt();
		}

		private void KillIt()
		{
			UnityEngine.Application.Quit();
		}
	}
}

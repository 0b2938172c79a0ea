/*
 * Clears the save data first, then loads the MainMenu scene with enter and exit actions skipped
 * and the UI unloaded.
 */
using WELRENIX.Input;
using WELRENIX.Save;
using WELRENIX.Utility;
using System;

namespace WELRENIX.GameData.Serializables
{
    public class EndGame : Action
    {
        public override void Execute(InteractionData interactionData)
        {
            SaveSystem.Instance.Clear();

            WELRENIX.Scene.Handlers.SceneTransitionHandler sceneHandler = new WELRENIX.Scene.Handlers.LoadSceneHandler("MainMenu", true, true, UILoadOption.Unload);
            sceneHandler.Start();
        }
    }
}

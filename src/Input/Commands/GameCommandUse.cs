using System;
using System.Collections.Generic;
using WELRENIX.GameData.Serializables;
using Action = WELRENIX.GameData.Serializables.Action;
using WELRENIX.Main;
using WELRENIX.Utility;

namespace WELRENIX.Input.Commands
{
	public class GameCommandUse : GameCommand
    {
        #region Delegates
        private delegate List<Interaction> InteractionGetter(InteractionData interactionData);
        #endregion

        #region Methods
        /// <summary>
        /// Initializes a new instance of the GameCommandUse class.
        /// </summary>
        public GameCommandUse()
            : base(CommandType.Use, DefaultStringGenerator.USE_NO, 1)
        {}

        /// <summary>
        /// Only a lone item that cannot act as a use activator may be used by itself; all other
        /// cases need a second item.
        /// </summary>
        public override bool RequiresTwoItems(InteractionData interactionData)
        {
            if (interactionData.SecondaryCurrentState == null &&
                !interactionData.PrimaryCurrentState.CanBeUseActivator(interactionData.PrimaryItem))
                return false;
            return true;
        }

        /// <summary>
        /// Gets a interaction for the given item.
        /// </summary>
		/// <param name="interactionData">Data for the interaction to get.</param>
        /// <returns>A interaction for the item and this command, or null if none exists.</returns>
        public override Interaction GetInteraction(InteractionData interactionData)
        {
            if (RequiresTwoItems(interactionData))
            {
                // A two-item use with no second item is an error and yields no interaction.
                if (interactionData.SecondaryCurrentState == null)
                {
                    Debugger.LogFormat(Debugger.Severity.Error, "Non-stationary object passed alone to GameCommandUse");
                    return null;
                }
            }
            else
            {
                if (interactionData.SecondaryCurrentState == null)
                {
                    // A single item used alone becomes the secondary object with "self" as the
                    // primary, so lookups below treat it as the target.
                    interactionData.SetSecondaryObject(interactionData.PrimaryItem);
                    interactionData.SetPrimaryObject("self");
                }
            }

            // Order sets priority: specific item matches win over type matches, then any-item,
            // then the current scene.
            List<InteractionGetter> interactionGetters = new List<InteractionGetter>();
            interactionGetters.Add(GetUseActivatorInteraction);
            interactionGetters.Add(GetUseTypeInteraction);
            interactionGetters.Add(GetUseAnyItemInteraction);
            interactionGetters.Add(GetUseInteractionWithCurrentScene);

            Interaction result = null;

            // Check each one with both with it normal and backwards
            foreach (InteractionGetter getter in interactionGetters)
            {
                result = GetNormalOrFlippedInteraction(interactionData, getter);
                if (result != null)
                {
                    break;
                }
            }

            return result;
        }

        private Interaction GetNormalOrFlippedInteraction(InteractionData interactionData, InteractionGetter interactionGetter)
        {
            // Try the primary thing first
            List<Interaction> results = interactionGetter(interactionData);

            foreach (Interaction interaction in results)
            {
                if (!interaction.InverseOnly && ValidInteraction(interaction, interactionData))
                    return interaction;
            }

            // Flipped lookups only accept interactions marked as allowing the inverse.
            interactionData.FlipItems();
            results = interactionGetter(interactionData);

            // Flip it
            foreach (Interaction interaction in results)
            {
                if (interaction.InverseAllowed && ValidInteraction(interaction, interactionData))
                    return interaction;
            }

            // Items are flipped back when nothing matched so the next getter starts from the
            // original order; on success they stay flipped.
            interactionData.FlipItems();
            return null;
        }

        private bool ValidInteraction(Interaction interaction, InteractionData interactionData)
        {
            // An interaction counts only if at least one of its actions is valid for the current
            // data.
            return (interaction != null &&
                        interaction.GetValidActions(interactionData).Count > 0);
        }

        /// <summary>
        /// Gets an activator interaction
        /// </summary>
        /// <param name="interactionData">Data for the interaction to get.</param>
        /// <returns>The matching interactions.</returns>
        private List<Interaction> GetUseActivatorInteraction(InteractionData interactionData)
        {
            return interactionData.SecondaryCurrentState.GetInteractionWithItem(Command, interactionData.PrimaryCurrentState);
        }

        /// <summary>
        /// Gets and item type interaction
        /// </summary>
        /// <param name="interactionData">Data for the interaction to get.</param>
        /// <returns>The matching interactions.</returns>
        private List<Interaction> GetUseTypeInteraction(InteractionData interactionData)
        {
            return interactionData.SecondaryCurrentState.GetInteractionWithItemType(Command, interactionData.PrimaryCurrentState);
        }

        /// <summary>
        /// Gets an anyitem interaction
        /// </summary>
        /// <param name="interactionData">Data for the interaction to get.</param>
        /// <returns>The matching interactions.</returns>
        private List<Interaction> GetUseAnyItemInteraction(InteractionData interactionData)
        {
            return interactionData.SecondaryCurrentState.GetInteractionWithAnyItem(Command);
        }

        /// <summary>
        /// Gets an interaction with the current scene as the primary item
        /// </summary>
        /// <param name="interactionData">Data for the interaction to get.</param>
        /// <returns>The matching interactions.</returns>
        private List<Interaction> GetUseInteractionWithCurrentScene(InteractionData interactionData)
        {
            List<Interaction> interactions = new List<Interaction>();

            // Scene interactions are only looked up in the normal order, so the flipped pass
            // always returns nothing.
            if (interactionData.Flipped)
                return interactions;

            // Get the current scene
            GameData.Serializables.Scene currentScene = SceneManager.Instance.CurrentScene;
            if (currentScene != null)
            {
                SceneState sceneCurrentState = SceneManager.Instance.GetSceneCurrentState(currentScene.ID);
                if (sceneCurrentState != null)
                {
                    // Check against that
                    foreach (Interaction interaction in sceneCurrentState.GetInteractionWithItem(Command, interactionData.PrimaryCurrentState))
                    {
                        if (ValidInteraction(interaction, interactionData))
                            interactions.Add(interaction);
                    }

                    foreach (Interaction interaction in sceneCurrentState.GetInteractionWithItemType(Command, interactionData.PrimaryCurrentState))
                    {
                        if (ValidInteraction(interaction, interactionData))
                            interactions.Add(interaction);
                    }

                    // On a match the current scene becomes the secondary object, replacing
                    // whatever was there.
                    if (interactions.Count > 0)
                        interactionData.SetSecondaryObject(currentScene.ID);
                }
            }

            return interactions;
        }
        #endregion
    }
}

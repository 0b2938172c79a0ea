/*
 * Chooses between two action groups read from XML: the ConditionMet group when Condition evaluates
 * true for the current interaction, and the ConditionFailed group otherwise. Execute runs the
 * chosen group. ExecuteOrReturnSubActions hands that group's actions back to the caller instead of
 * running them. ValidActions defers to the chosen group. Each of these three methods evaluates
 * Condition afresh.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.GameData.Serializables;
using WELRENIX.Input;

namespace WELRENIX.GameData.Serializables
{
	public class ConditionalActions : Action
	{
		public ActionConditionAll Condition = new ActionConditionAll();
		[XmlElement("ConditionMet")]
		public ActionGroup ActionsIfMet = new ActionGroup();
		[XmlElement("ConditionFailed")]
		public ActionGroup ActionsIfFailed = new ActionGroup();

		public override void Execute(InteractionData interactionData)
		{
			if (Condition.Evaluate(interactionData))
			{
				ActionsIfMet.Execute(interactionData);
			}
			else
			{
				ActionsIfFailed.Execute(interactionData);
			}
		}

        /// <summary>
        /// Returns a new list holding the chosen group's actions without running them, so the
        /// caller can schedule them itself.
        /// </summary>
        public override List<Action> ExecuteOrReturnSubActions(InteractionData interactionData)
        {
            List<Action> theActions = new List<Action>();

            if (Condition.Evaluate(interactionData))
                theActions.AddRange(ActionsIfMet.Actions);
            else
                theActions.AddRange(ActionsIfFailed.Actions);

            return theActions;
        }

        public override List<Action> ValidActions(InteractionData interactionData)
		{
			if (Condition.Evaluate(interactionData))
			{
				return ActionsIfMet.ValidActions(interactionData);
			}
			else
			{
				return ActionsIfFailed.ValidActions(interactionData);
			}
		}

		/// <summary>
		/// Both branches are checked whatever the condition would evaluate to, so errors in the
		/// branch not taken still show up.
		/// </summary>
		public override List<string> SanityCheck()
		{
			List<string> messages = new List<string>();

			messages.AddRange(Condition.SanityCheck());
			messages.AddRange(ActionsIfMet.SanityCheck());
			messages.AddRange(ActionsIfFailed.SanityCheck());

			return messages;
		}
    }
}

/*
 * Holds one XML-mapped interaction rule: a command, an optional activator object and state,
 * inverse settings, several flags and a list of actions. GetValidActions gathers whatever each
 * child Action reports as valid for given interaction data. SanityCheck validates the definition
 * against the item and scene managers and returns indented error lines under a one-line header.
 */
using WELRENIX.Input;
using WELRENIX.Main;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
    public class Interaction
    {
        [XmlAttribute("command")]
        public CommandType Command;
        [XmlAttribute("activator")]
        public string Activator;
        /// <summary>
        /// Defaults to empty so that an unset state attribute skips the state lookup in
        /// SanityCheck.
        /// </summary>
        [XmlAttribute("state")]
        public string ActivatorState = string.Empty;
        [XmlAttribute("type")]
        public string ActivatorType;
        [XmlAttribute("allowInverse")]
        public InverseType Inverse = InverseType.no;
        /// <summary>
        /// True for any Inverse value except no, including only.
        /// </summary>
        public bool InverseAllowed
        {
            get
            {
                return (Inverse != InverseType.no);
            }
        }
        public bool InverseOnly
        {
            get
            {
                return (Inverse == InverseType.only);
            }
        }
        [XmlElement("Contextual")]
        public bool Contextual = true;
        [XmlElement("Equippable")]
        public bool Equippable = true;
        /// <summary>
        /// Nullable so that an absent element leaves no value set.
        /// </summary>
        [XmlElement("TurnCost")]
        public int ? TurnCost = null;
        [XmlElement("UpdateChecklists")]
        public bool UpdateChecklists = true;
        [XmlElement("Action")]
        public List<Action> Actions = new List<Action>();
        

        /// <summary>
        /// Concatenates, in list order, what each action returns from ValidActions; one action may
        /// contribute zero or several entries.
        /// </summary>
        public List<Action> GetValidActions(InteractionData interactionData)
        {
            List<Action> retVal = new List<Action>();
            foreach(Action a in Actions)
            {
                retVal.AddRange(a.ValidActions(interactionData));
            }
            return retVal;
        }

        public List<string> SanityCheck()
        {
            List<string> retVal = new List<string>();

            if(Command == CommandType.None)
            {
                retVal.Add("Command - Invalid CommandType");
            }

            // Verify that the activators specified are legit
            if (!string.IsNullOrEmpty(Activator) && (Activator != "anyitem"))
            {
                // The activator ID is looked up both as an item and as a scene, and it passes if
                // either exists. When both exist, each of them must define the state.
                Item i = ItemManager.Instance.GetItem(Activator);
                Scene s = SceneManager.Instance.GetScene(Activator);
                if ((i == null) && (s == null))
                    retVal.Add("Activator - Object " + Activator + " not found");
                else
                    if ((!string.IsNullOrEmpty(ActivatorState)) && ((i != null && i.GetState(ActivatorState) == null) || (s != null && s.GetState(ActivatorState) == null)))
                    retVal.Add("ActivatorState - State " + ActivatorState + " not found");
            }

            // Sanity check all the actions in this interaction
            foreach (Action a in Actions)
            {
                retVal.AddRange(a.SanityCheck());
                // Checked per action, so several primary actions yield one message each.
                if (Activator == "self" && a.Primary)
                    retVal.Add("Primary == true && Activator == self");
            }

            // Example: two errors become two lines prefixed with four spaces, with the header
            // inserted at index 0. A clean interaction returns an empty list.
            if (retVal.Count > 0)
            {
                // Reformat the messages
                for (int i = 0; i < retVal.Count; ++i)
                    retVal[i] = "    " + retVal[i];
                // Insert a message notifying that this failed the sanity check, and which command/activator failed.
                retVal.Insert(0, "Interaction " + Command + " - " + Activator + " - " + ActivatorState + " - " + ActivatorType + " failed the sanity check");
            }

            return retVal;
        }
    }
}

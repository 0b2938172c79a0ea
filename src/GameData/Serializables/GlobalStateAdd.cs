/*
 * Adds Value to a named global state stored as text: the text is parsed as an integer and the sum
 * is written back as a string. A missing state is left alone at run time and only reported by
 * SanityCheck.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.Input;
using WELRENIX.Save;

namespace WELRENIX.GameData.Serializables
{
    public class GlobalStateAdd : Action
    {
        public string Name;
        public int Value;

        public override void Execute(InteractionData interactionData)
        {
            GlobalState global = SaveSystem.Instance.GetGlobalState(Name);
            if (global != null)
            {
                int saveValue = 0;
                try
                {
                    saveValue = System.Convert.ToInt32(global.Value);
                }
                catch(System.Exception exc)
                {
                    Debugger.LogFormat(Debugger.Severity.Warning, "GlobalStateAdd::Execute - Existing value of GlobalState {0} could not be converted to an integer value. Value set to 0.", global.ID);
                    Debugger.LogException(exc);
                }
                finally
                {
                    // Also runs after a failed parse, with saveValue still 0. So "5" plus 3 stores
                    // "8", while "abc" plus 3 stores "3".
                    saveValue += Value;
                    global.Value = saveValue.ToString();
                }
            }
        }

        public override List<string> SanityCheck()
        {
            List<string> messages = new List<string>();

            if (SaveSystem.Instance.GetGlobalState(Name) == null)
                messages.Add("GlobalStateAdd - GlobalState " + Name + " not found.");

            return messages;
        }
    }
}

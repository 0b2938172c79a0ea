/*
 * Adds Value to the named stat through StatManager; a negative Value lowers it.
 */
using WELRENIX.Input;
using WELRENIX.Main;

namespace WELRENIX.GameData.Serializables
{
    public class StatAdd : Action
    {
        public string Name;
        public int Value;

        public override void Execute(InteractionData interactionData)
        {
            StatManager.Instance.AddStatValue(Name, Value);
        }
    }
}

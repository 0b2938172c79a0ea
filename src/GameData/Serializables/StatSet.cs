/*
 * Sets the named stat to Value through StatManager, replacing its current value.
 */
using WELRENIX.Input;
using WELRENIX.Main;

namespace WELRENIX.GameData.Serializables
{
    public class StatSet : Action
    {
        public string Name;
        public int Value;

        public override void Execute(InteractionData interactionData)
        {
            StatManager.Instance.SetStatValue(Name, Value);
        }
    }
}

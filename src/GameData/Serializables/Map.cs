/*
 * Execute does nothing, so running this action has no effect.
 */
using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Main;

namespace WELRENIX.GameData.Serializables
{
    public class Map : Action
    {
        public override void Execute(InteractionData interactionData)
        {
        }
    
    }
}

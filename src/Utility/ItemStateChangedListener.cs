/*
 * Base for components that are told of an item's state change, receiving both the old and new
 * states.
 */
using WELRENIX.GameData.Serializables;
using WELRENIX.Main;

namespace WELRENIX.Utility
{
	public abstract class ItemStateChangedListener : WelrenixBase
	{
		public abstract void OnStateChanged( ItemState oldState, ItemState newState );
	}
} // End namespace WELRENIX.Utility

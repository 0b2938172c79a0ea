/*
 * Empty command-handler state with no super state and no enter or exit behaviour.
 */
namespace WELRENIX.Commander.States
{
	class ActionsDelayed : CommandHandlerState
	{
		public ActionsDelayed()
		{
		}
	}
}

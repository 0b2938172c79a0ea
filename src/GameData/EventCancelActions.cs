/*
 * Event with no payload; posting an instance is the whole signal, as CancelActions does.
 */
using WELRENIX.EventSystem;
using UnityEngine;

namespace WELRENIX.GameData
{
	public class EventCancelActions : EventBase
	{

	}
}

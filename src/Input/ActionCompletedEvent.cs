/*
 * Declares an event type that carries no data of its own beyond EventBase.
 */
using UnityEngine;
using WELRENIX.GameData.Serializables;

namespace WELRENIX.Input
{
    public class ActionCompletedEvent : WELRENIX.EventSystem.EventBase
    {}
}

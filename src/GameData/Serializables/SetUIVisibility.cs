/*
 * Posts a SetUiVisibilityEvent using the shortest constructor that carries the fields set. It
 * sends visibility alone when UIObjects is empty and FadeDuration is -1, and adds the duration
 * otherwise. When UIObjects is not empty, it also adds the list of named UI objects.
 */
using WELRENIX.EventSystem;
using WELRENIX.GUI.Events;
using System;
using System.Linq;
using System.Xml.Serialization;
using WELRENIX.Input;

namespace WELRENIX.GameData.Serializables
{
	public class SetUIVisibility : Action
	{
		[XmlElement("Visible")]
		public bool isVisible = false;
		public float FadeDuration = -1;
		public string UIObjects = string.Empty;

		public override void Execute(InteractionData interactionData)
		{
            if (string.IsNullOrEmpty(UIObjects) && FadeDuration == -1)
            {
                EventManager.Instance.Post(new SetUiVisibilityEvent(isVisible));
            }
            else
            {
                if (string.IsNullOrEmpty(UIObjects))
                    EventManager.Instance.Post(new SetUiVisibilityEvent(isVisible, FadeDuration));
                else
                    EventManager.Instance.Post(new SetUiVisibilityEvent(isVisible, FadeDuration, UIObjects.Split(',').ToList()));
            }
		}
    }
}

using System.Collections;
using UnityEngine;
using WELRENIX.EventSystem;
using WELRENIX.GUI.Events;
using WELRENIX.Main;

namespace WELRENIX.GUI
{
	/// <summary>
	/// Sits on the root of the interface: it tells that the interface has loaded, and shows or
	/// hides the interface objects under it as SetUiVisibilityEvent asks: the ones it names, or
	/// all of them when it names none. ForceShowUIObjectTimed shows a hidden one for a while.
	/// </summary>
	public class InterfaceVisibility : WelrenixBase
	{
		protected override void DoAwake()
		{
			EventManager.Instance.Subscribe<SetUiVisibilityEvent>(OnSetUiVisibility);
			GuiManager.Instance.AddHandler<string, float>(GuiMessages.ForceShowUIObjectTimed, OnForceShowUIObjectTimed);
		}

		protected override void DoStart()
		{
			EventManager.Instance.Post(new InterfaceLoadedEvent());
		}

		protected override void DoDestroy()
		{
			EventManager.Instance.Unsubscribe<SetUiVisibilityEvent>(OnSetUiVisibility);
			GuiManager.Instance.RemoveHandler<string, float>(GuiMessages.ForceShowUIObjectTimed, OnForceShowUIObjectTimed);
		}

		private void OnSetUiVisibility(SetUiVisibilityEvent theEvent)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				if (theEvent.UIObjects.Count == 0 || theEvent.UIObjects.Exists(name => name.Trim() == child.name))
					child.gameObject.SetActive(theEvent.Visible);
			}
		}

		private void OnForceShowUIObjectTimed(string uiObject, float seconds)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject child = transform.GetChild(i).gameObject;
				if (child.name == uiObject && !child.activeSelf)
					StartCoroutine(ShowFor(child, seconds));
			}
		}

		/// <summary>
		/// Shows the object for the seconds given, then hides it again.
		/// </summary>
		private IEnumerator ShowFor(GameObject uiObject, float seconds)
		{
			uiObject.SetActive(true);
			yield return new WaitForSeconds(seconds);
			uiObject.SetActive(false);
		}
	}
}

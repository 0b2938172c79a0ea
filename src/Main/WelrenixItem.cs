using System.Collections.Generic;
using UnityEngine;
using WELRENIX.EventSystem;
using WELRENIX.GameData;
using WELRENIX.GameData.Serializables;
using WELRENIX.Input;
using WELRENIX.Utility;

namespace WELRENIX.Main
{
	/// <summary>
	/// The view of one item instance. It loads the item's static and saved data by UniqueID,
	/// shows the graphic of its current state, follows state changes, posts clicks as selection
	/// events and fades when its alpha is set.
	/// </summary>
	public class WelrenixItem : WelrenixBase, ICanHasState
	{
		/// <summary>
		/// The unique id of the item instance this object shows.
		/// </summary>
		public string UniqueID;

		/// <summary>
		/// Whether the item sits in the inventory rather than in a scene.
		/// </summary>
		[HideInInspector]
		public bool inInventory = false;

		#region - Public Properties - 

			public Item StaticData { get; protected set; }
			public ItemInstance SavedData { get; protected set; }
			public ItemState CurrentState { get; protected set; }

			/// <summary>
			/// Setting it always tells OnItemSelected, so callers test it first to avoid a repeat.
			/// </summary>
			public bool isSelected {
				get {
					return m_selected;
				}
				set {
					m_selected = value;
					OnItemSelected(value);
				}
			}

		#endregion

		#region - Methods - 

			protected override void DoAwake()
			{
				SavedData = ItemManager.Instance.GetInstanceData(UniqueID);
				if(SavedData != null)
				{
					StaticData = ItemManager.Instance.GetItem(SavedData.StaticID);
					if(StaticData != null)
						CurrentState = StaticData.GetState(SavedData.StateID);
				}

				if(CurrentState == null)
					Debugger.LogFormat(Debugger.Severity.Warning, "WelrenixItem {0} has no saved instance or state.", UniqueID);

				m_graphics.AddRange(GetComponentsInChildren<ItemGraphic>());

				SelectedEffect effect = GetComponent<SelectedEffect>();
				if(effect != null)
					effect.Initialize(m_graphics);
			}

			/// <summary>
			/// Shows the saved state and alpha at once, then follows state changes.
			/// </summary>
			protected override void DoStart()
			{
				if(CurrentState != null)
					UpdateGraphics(0f);

				if(SavedData != null && !inInventory)
				{
					ObjectFader fader = GetComponent<ObjectFader>();
					if(fader != null)
						fader.Alpha = SavedData.Alpha;
					m_clickable = SavedData.Clickable;
				}

				EventManager.Instance.Subscribe<EventObjectStateChanged>(OnObjectStateChanged);
			}

			protected override void DoDestroy()
			{
				EventManager.Instance.Unsubscribe<EventObjectStateChanged>(OnObjectStateChanged);
			}

			/// <summary>
			/// Clicks gathered during the frame are posted once here; a double click posts only
			/// the double-click event.
			/// </summary>
			protected override void DoUpdate()
			{
				if(m_clicked && m_clickable)
				{
					if(m_doubleClicked)
						EventManager.Instance.Post(new ItemDoubleClickedEvent(this));
					else
						EventManager.Instance.Post(new ItemSelectedEvent(this));
				}
				m_clicked = m_doubleClicked = false;
			}

			void OnClick()
			{
				m_clicked = true;
			}

			void OnDoubleClick()
			{
				m_clicked = true;
				m_doubleClicked = true;
			}

			protected virtual void OnItemSelected(bool selected)
			{
				SelectedEffect effect = GetComponent<SelectedEffect>();
				if(effect != null)
				{
					if(selected)
						effect.Enable();
					else
						effect.Disable();
				}
			}

			/// <summary>
			/// Switches to the state with the given id and shows its graphic, fading over
			/// duration. False when the item has no such state.
			/// </summary>
			public virtual bool ChangeState(string id, float duration = 0.5f)
			{
				ItemState state = StaticData != null ? StaticData.GetState(id) : null;

				if(state == null)
				{
					Debugger.LogFormat(Debugger.Severity.Error, "WelrenixItem::ChangeState - Item {0} was told to change to state with id {1}, but it was not found.", UniqueID, id);
					return false;
				}

				ItemState oldState = CurrentState;
				CurrentState = state;
				if(SavedData != null)
					SavedData.StateID = state.ID;

				UpdateGraphics(duration);

				foreach(ItemStateChangedListener listener in GetComponentsInChildren<ItemStateChangedListener>())
					listener.OnStateChanged(oldState, state);

				return true;
			}

			/// <summary>
			/// Removes the item from the scene.
			/// </summary>
			public virtual void Remove()
			{
				GameObject.Destroy(gameObject);
			}

			/// <summary>
			/// Fades the item from oldAlpha to newAlpha; a duration of zero or less sets it at once.
			/// </summary>
			public void SetAlpha(float oldAlpha, float newAlpha, float duration, bool clickable)
			{
				m_clickable = clickable;

				ObjectFader fader = GetComponent<ObjectFader>();
				if(fader == null)
					return;

				fader.Alpha = oldAlpha;
				if(duration > 0f)
					fader.FadeTo(newAlpha, duration);
				else
					fader.Alpha = newAlpha;
			}

			public ObjectState GetCurrentState()
			{
				return CurrentState;
			}

			private void OnObjectStateChanged(EventObjectStateChanged e)
			{
				if(e.ObjectID == UniqueID && (CurrentState == null || CurrentState.ID != e.NewState))
					ChangeState(e.NewState, e.Duration);
			}

			private void UpdateGraphics(float duration)
			{
				foreach(ItemGraphic current in m_graphics)
					current.Enable(current.StateID == CurrentState.ID, duration);
			}

		#endregion

		#region - Private Fields - 

			private bool m_selected = false;
			private bool m_clickable = true;
			private bool m_clicked = false;
			private bool m_doubleClicked = false;
			private List<ItemGraphic> m_graphics = new List<ItemGraphic>();

		#endregion
	}
}

using UnityEngine;
using System.Collections;
using WELRENIX.Settings;
using WELRENIX.Settings.Serializables;
using WELRENIX.Input.QuickSelect;
using WELRENIX.Input;
using WELRENIX.GUI.Objects;
using WELRENIX.Utility;
using WELRENIX.GameData.Serializables;

//-----------------------------------
//  Welrenix inventory item
//-----------------------------------
//  Used to hold items that are stored in the Main inventory (for which only one instance is held at any one time)
//  Is a subclass of WelrenixItem (which is regarding the item in the main room)
//-----------------------------------

namespace WELRENIX.Main {

	/// <summary>
	/// Inventory-side view of an item. Main shows the current graphic; Off is faded in over it
	/// during a state change, then its image is copied back onto Main and Off is hidden again.
	/// </summary>
	public class WelrenixInventoryItem : WelrenixItem {
		
		public WelrenixLabel QuantityLabel;

		#region - Editor - 

			/// <summary>
			/// The object rendered in the main state; i.e. the normal object as it should be seen in the room
			/// </summary>
			public GameObject Main = null; 
			
			/// <summary>
			/// The inventory graphic associated with this state for the Item; This is what is rendered in the inventory.
			/// </summary>
			public GameObject Off = null; 


			/// <summary>
			/// The game object used when the item is selected.
			/// </summary>
			public GameObject Selection = null;

			/// <summary>
			/// The game object to that marks whether the item is equipped.
			/// </summary>
			public GameObject EquippedMarker = null;

			/// <summary>
			/// How long fades should take for this item to complete.
			/// </summary>
			public float		FadeDurration		= 1.0f;

			/// <summary>
			/// The selection handler the item should use.
			/// </summary>
			public SelectionPresentationHandlerBase SelectionHandler = null;

		#endregion

		#region - Public Properties - 

			/// <summary>
			/// Gets or sets a value indicating whether this <see cref="WELRENIX.Main.WelrenixInventoryItem"/> is equipped.
			/// </summary>
			/// <value><c>true</c> if equipped; otherwise, <c>false</c>.</value>
			[HideInInspector]
			public bool Equipped {
				get {
					// An exact zero alpha means not equipped, so while a fade-out is still running
					// this still reports true.
					if (EquippedMarker == null || EquippedFader.Alpha == 0)
						return false;

					return true;
				}

			set { 
					// Without a marker there is no fader (DoAwake only fetches it when the marker
					// exists), so setting Equipped does nothing.
					if (EquippedMarker == null)
						return;

					if(value)
						EquippedFader.FadeIn(FadeDurration);
					else
						EquippedFader.FadeOut(FadeDurration);
				}
			}

			public int Quantity {
				get {
					return m_quantity;
				}
				set {
					m_quantity = value;

					// Kept in step with the label, which only shows counts above one.
					UpdateQuantityLabel();
				}
			}

		#endregion
		#region - Methods - 

			#region - Overrides - 

				protected override	void	OnItemSelected(bool selected){
					base.OnItemSelected(selected);

					if(selected){
						if(SelectionHandler != null)
							SelectionHandler.SetSelected(this, true);

						// The selection highlight is only faded in when the RetroCommands setting
						// is on. The selection handler is told either way.
						if(SettingsManager.Instance.GetSetting<BooleanSetting>("Options.RetroCommands").Value)
							StartCoroutine(StartSelectionFadeIn());
					}else{
						if(SelectionHandler != null)
							SelectionHandler.SetSelected(this, false);

						if(SettingsManager.Instance.GetSetting<BooleanSetting>("Options.RetroCommands").Value){
							SelectionFader.FadeOut(FadeDurration);
							SelectionSprite.Enabled = false;
						}
					}
				}

				private IEnumerator StartSelectionFadeIn() {
					SelectionSprite.Enabled = true;

					BooleanSetting retroOptions = SettingsManager.Instance.GetSetting<BooleanSetting>("Options.RetroCommands");

					// With the null check, a missing setting fades to full alpha. As called from
					// OnItemSelected the setting is on, so the half-alpha branch is not reached
					// from there.
					if(retroOptions != null &&!retroOptions.Value)
						SelectionFader.FadeTo(0.5f, FadeDurration);
					else
						SelectionFader.FadeTo(1.0f, FadeDurration);

					// Waits one fixed update before MakePixelPerfect, so the sprite is resized
					// after it has been enabled and the fade started.
					yield return new WaitForFixedUpdate();
					//Force a pixel perfect!
					SelectionSprite.MakePixelPerfect();
					yield break;
				}

				protected override void DoDestroy(){
					base.DoDestroy ();
					Main				= null;
					Off					= null;
					Selection			= null;
					EquippedMarker		= null;

				}

				protected void	UpdateQuantityLabel(){
					if(QuantityLabel == null)
						return;

					// A single item, zero or a negative count all leave the label blank.
					if(m_quantity > 1){
						QuantityLabel.Text = m_quantity.ToString(); 
					}else{
						QuantityLabel.Text = "";
					}
				}

				/// <summary>
				/// Remove this instance.
				/// </summary>
				public override void Remove(){
					base.Remove();
				}

				#region - INTERNAL MESSAGES - 
					protected override void DoAwake()
					{
						// Overrides the click sound for inventory objects. There is no base
						// DoAwake call, so this method sets up everything the item needs.
						ClickSoundID = "inventory_object";

						inInventory = true;
						// Main, Off and Selection must be assigned in the editor, or these lookups
						// throw. EquippedMarker is optional.
						MainSprite	= Main.GetComponent<WelrenixGuiSprite>();
						OffSprite	= Off.GetComponent<WelrenixGuiSprite>();
						SelectionSprite = Selection.GetComponent<WelrenixGuiSprite>();

						MainFader	= Main.GetComponent<ObjectFader>();
						OffFader	= Off.GetComponent<ObjectFader>();
						SelectionFader	= Selection.GetComponent<ObjectFader>();

						if(EquippedMarker != null){
							EquippedFader = EquippedMarker.GetComponent<ObjectFader>();
						}

						OffSprite.Enabled		= false;
						OffSprite.Alpha			= 0f;

						SelectionSprite.Enabled	= false;
						SelectionSprite.Alpha	= 0f;
					}

					protected override void DoStart()
					{
						base.DoStart ();

						InventoryItem inventoryItem = InventoryManager.Instance.GetInventoryItem(UniqueID);
						if(EquippedMarker != null){
							// Restores the equipped marker straight from saved data with no fade,
							// so a loaded game shows it at once.
							if(inventoryItem.Equipped)
								EquippedFader.Alpha = 1.0f;
							else
								EquippedFader.Alpha = 0.0f;
						}

						// An empty state image falls back to the item's default inventory image.
						if(CurrentState.InventoryImage != "")
							ChangeSprite(CurrentState.InventoryImage);
						else
							ChangeSprite(StaticData.InventoryImage);

					}
				#endregion

				public virtual	void	Setup(string uniqueId){

					UniqueID		= uniqueId;
					SavedData		= ItemManager.Instance.GetInstanceData(UniqueID);
					StaticData		= ItemManager.Instance.GetItem(SavedData.StaticID);
					// CurrentState is null when no state matches the saved StateID, and later
					// reads of CurrentState would then throw.
					CurrentState	= StaticData.States.Find(s => s.ID == SavedData.StateID);

				}

				#region - INTERNAL - 

					protected void	ChangeSprite(string spriteID){

						// Puts the new image on Main at full alpha and hides Off, which returns
						// the item to its resting layout after a crossfade.
						MainSprite.Alpha = 1.0f;
						MainSprite.SpriteName = spriteID;
						MainSprite.MakePixelPerfect ();

						OffSprite.Enabled	= false;
						OffSprite.Alpha		= 0f;
					}

					public override bool ChangeState(string id, float duration = 0.5f){

						bool toReturn = base.ChangeState(id, duration);


						// The graphics are only swapped when the base state change succeeded.
						if(toReturn){
							//Set up the alphas
							SwapStateGraphics();
						}	

						return toReturn;
					}

					protected	void	SwapStateGraphics(){

						// A state with no inventory image keeps its current graphic and skips the
						// crossfade.
						if(CurrentState.InventoryImage != ""){

							OffSprite.SpriteName = CurrentState.InventoryImage;

							MainFader.FadeOut(FadeDurration);

							OffSprite.Enabled	= true;
							//Make sure the sprite knows it's sizing
							OffSprite.MakePixelPerfect();

							OffFader.FadeIn(FadeDurration);
							// Assigned, not added, so each swap replaces the previous completion
							// handler.
							OffFader.FadeEnded	= OnFadeComplete;

						}
					}

					protected void OnFadeComplete(IFader fader){
							ChangeSprite(CurrentState.InventoryImage);
					}
				#endregion
				
		#endregion
		#endregion

		#region - Private Fields - 

			private			ObjectFader			MainFader;
			private			ObjectFader			OffFader;
			private			ObjectFader			SelectionFader;
			private			ObjectFader			EquippedFader;

			private			WelrenixGuiSprite		MainSprite;
			private			WelrenixGuiSprite		OffSprite;
			private			WelrenixGuiSprite		SelectionSprite;
					
			protected		int					m_quantity = 0;

			public			string				ClickSoundID		= "inventory_object";

		#endregion

	}
}

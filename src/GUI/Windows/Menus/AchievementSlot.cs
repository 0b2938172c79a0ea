/*
 * Fills one achievement row with its ID, name and description, plus its picture when achieved.
 */
using UnityEngine;
using WELRENIX.GUI.Objects;
using WELRENIX.GameData.Serializables;
using WELRENIX.Main;

namespace WELRENIX.GUI.Windows.Menus
{
	public class AchievementSlot : WelrenixBase
	{
		public string ID;
		public bool Achieved = false;
		public WelrenixLabel Title;
		public WelrenixLabel Description;
		public WelrenixGuiSprite Picture;

		public void Setup(string ID, string Name, string Description, string ImageID, bool Active)
		{
			this.ID = ID;
			Title.Text = Name;

			this.Description.Text = Description;
			
			// A locked achievement keeps whatever sprite the picture already had.
			if(Active)
				Picture.SpriteName = ImageID;

			Achieved = Active;
		}

	}

}

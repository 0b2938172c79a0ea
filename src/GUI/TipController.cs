/*
 * Listens for ShowTip messages and, when the tips option is on, spawns a tip dialog as a child of
 * this window. It picks one of eight prefabs from the tip's size and whether it names an image.
 * The spawned TipDialog receives the tip data and checks it against its own size and image slot
 * before fading in. Instance is looked up through GameController on first use and then cached.
 */
using UnityEngine;
using WELRENIX.Main;
using WELRENIX.GameData;
using WELRENIX.GameData.Serializables;
using WELRENIX.EventSystem;
using WELRENIX.GUI.Windows.Events;
using WELRENIX.Settings;
using WELRENIX.Settings.Serializables;

namespace WELRENIX.GUI
{
	public class TipController : GuiWindow 
	{

		#region singleton
		/// <summary>
		/// If the lookup returns null, nothing is cached and the lookup repeats on each access.
		/// </summary>
		public static TipController Instance
		{
			get 
			{
				if(m_instance == null)
				{
					m_instance = GameController.Instance.GetObject<TipController>(); 
				}
				
				return m_instance;
			}
		}
		
		private static TipController m_instance = null;
		#endregion
		
		public GameObject Small;
		public GameObject SmallImage;
		public GameObject Medium;
		public GameObject MediumImage;
		public GameObject Large;
		public GameObject LargeImage;
		public GameObject XLarge;
		public GameObject XLargeImage;


        protected override void AddMessageHandlers()
        {
            base.AddMessageHandlers();
            GuiManager.Instance.AddHandler<TipData>(GuiMessages.ShowTip, OnShowTip);
        }

        protected override void RemoveMessageHandlers()
        {
            base.RemoveMessageHandlers();
            GuiManager.Instance.RemoveHandler<TipData>(GuiMessages.ShowTip, OnShowTip);
        }

        private void OnShowTip(TipData tip)
        {
            // When tips are off, the message is dropped and no dialog is created.
            if(!SettingsManager.Instance.GetSetting<BooleanSetting>("Options.TipsActive").Value)
                return;

            // A null or empty imageName selects the plain prefabs, and any other value selects the
            // image variants. For example, a MEDIUM tip with an image gets MediumImage.
            if(string.IsNullOrEmpty(tip.imageName))
            {
                switch(tip.size)
                {
                    case TipData.Size.SMALL:    ShowTip(Small, tip); break;
                    case TipData.Size.MEDIUM:   ShowTip(Medium, tip); break;
                    case TipData.Size.LARGE:    ShowTip(Large, tip); break;
                    case TipData.Size.XLARGE:   ShowTip(XLarge, tip); break;
                }
            }
            else
            {
                switch(tip.size)
                {
                    case TipData.Size.SMALL:    ShowTip(SmallImage, tip); break;
                    case TipData.Size.MEDIUM:   ShowTip(MediumImage, tip); break;
                    case TipData.Size.LARGE:    ShowTip(LargeImage, tip); break;
                    case TipData.Size.XLARGE:   ShowTip(XLargeImage, tip); break;
                }
            }
        }

        private void ShowTip(GameObject prefab, TipData tip)
        {
            GameObject newObj = GuiManager.Instance.GuiInterface.AddChild(this.gameObject, prefab);
            // The tip is centred on the controller and offset -5 on local z. The prefab must carry
            // a TipDialog, or the next call throws.
            newObj.transform.localPosition = new Vector3(0, 0, -5);            
            TipDialog diag = newObj.GetComponent<TipDialog>();
            diag.SetData(tip);
        }
	}
}

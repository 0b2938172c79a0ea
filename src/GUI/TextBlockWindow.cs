/*
 * Pages through text loaded from an XML file. Each page fills the labels in list order, and the
 * next and previous buttons move one page, either wrapping at the ends or disabling there.
 */
using System.Collections.Generic;
using WELRENIX.GameData;
using WELRENIX.GameData.Serializables;
using WELRENIX.GUI.Objects;

namespace WELRENIX.GUI
{
	public class TextBlockWindow : FadingWindow
	{
		public List<WelrenixLabel> TextBlocks = null;
		public string FileName = "";
		public WelrenixLabel PageCounterLabel = null;
		public WelrenixButton NextPageButton = null;
		public WelrenixButton PreviousPageButton = null;
		public bool AllowPageRollover = false;

        private int m_currentIndex = 0;
        private PageContainer m_pages = null;
		
		protected override void DoAwake()
		{
			base.DoAwake();

            m_pages = GameDataLoader.LoadData<PageContainer>("Data", "", FileName, ".xml");
			
			PreviousPageButton.OnClickHandler = OnPreviousClick;
			NextPageButton.OnClickHandler = OnNextClick;
			
			SetPage(0);
		}

		private void OnNextClick(WelrenixButton btn)
		{
			SetPage(m_currentIndex + 1);
		}

		private void OnPreviousClick(WelrenixButton btn)
		{
			SetPage(m_currentIndex - 1);
		}

		/// <summary>
		/// With rollover, an index below zero wraps to the last page and one past the end wraps to
		/// 0. With 5 pages, -1 becomes 4 and 5 becomes 0. Without rollover, the index is not
		/// clamped and the end buttons are disabled instead.
		/// </summary>
		public void SetPage(int index)
		{
			if (AllowPageRollover)
			{
				if (index < 0)
					index = m_pages.Pages.Count - 1;
				
				if (index > m_pages.Pages.Count - 1)
					index = 0;
			}
			
			m_currentIndex = index;
			int i = 0;
			// Label i takes the page's text entry i, so every page needs at least as many entries
			// as there are labels.
			foreach(WelrenixLabel label in TextBlocks)
			{
				label.Text = m_pages.Pages[index].Text[i];
				++i;
			}
			
			if (!AllowPageRollover)
			{
				if (index == 0)
					PreviousPageButton.Mode = WelrenixButton.ButtonMode.Disabled;
				else
					PreviousPageButton.Mode = WelrenixButton.ButtonMode.Enabled;
					
				if (index == m_pages.Pages.Count - 1)
					NextPageButton.Mode = WelrenixButton.ButtonMode.Disabled;
				else
					NextPageButton.Mode = WelrenixButton.ButtonMode.Enabled;
			}
			
			// The counter is one-based: index 2 of 5 pages shows "3/5".
			PageCounterLabel.Text = (index + 1) + "/" + m_pages.Pages.Count;
		}
	}
}

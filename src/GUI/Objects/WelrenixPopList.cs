using System.Collections.Generic;
using WELRENIX.Main;

namespace WELRENIX.GUI.Objects
{
	/// <summary>
	/// Drop-down list of strings with one selected item.
	/// </summary>
	public class WelrenixPopList : WelrenixBase
	{
		public List<string> Items = new List<string>();

		/// <summary>
		/// Called with the new selection whenever the selection changes.
		/// </summary>
		public Callback<string> OnSelectionChanged = null;

		private string m_selection = string.Empty;

		public string Selection
		{
			get { return m_selection; }
			set
			{
				if (m_selection != value)
				{
					m_selection = value;
					if (OnSelectionChanged != null)
						OnSelectionChanged(m_selection);
				}
			}
		}

		/// <summary>
		/// A list that starts with no selection selects its first item.
		/// </summary>
		protected override void DoStart()
		{
			base.DoStart();

			if (string.IsNullOrEmpty(m_selection) && Items.Count > 0)
				Selection = Items[0];
		}

		/// <summary>
		/// Removes every item. The selection is kept.
		/// </summary>
		public void Reset()
		{
			Items.Clear();
		}

		public void AddItem(string item)
		{
			Items.Add(item);
		}

		public bool DoesItemExist(string item)
		{
			return Items.Contains(item);
		}

		/// <summary>
		/// Click message of the interface: each click selects the next item, after the last the
		/// first.
		/// </summary>
		void OnClick()
		{
			if (!Enabled || Items.Count == 0)
				return;

			int index = Items.IndexOf(m_selection);
			Selection = Items[(index + 1) % Items.Count];
		}
	}
}

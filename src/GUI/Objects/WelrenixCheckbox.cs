using UnityEngine;
using WELRENIX.Main;

namespace WELRENIX.GUI.Objects
{
	/// <summary>
	/// Check box. Boxes sharing a RadioButtonRoot form a radio set: checking one unchecks the
	/// others, and a click on the checked one changes nothing.
	/// </summary>
	public class WelrenixCheckbox : WelrenixBase
	{
		/// <summary>
		/// Identifies the box to its RadioButtonCollection listeners.
		/// </summary>
		public string ID = string.Empty;

		public Transform RadioButtonRoot = null;

		/// <summary>
		/// Called with the new state whenever the state changes, and once at start with the
		/// state the box starts with.
		/// </summary>
		public Callback<bool> OnCheckedHandler = null;

		private bool m_checked = false;
		private RadioButtonCollection m_collection = null;

		public bool IsChecked
		{
			get { return m_checked; }
			set
			{
				if (m_checked != value)
				{
					if (value && RadioButtonRoot != null)
					{
						foreach (WelrenixCheckbox box in RadioButtonRoot.GetComponentsInChildren<WelrenixCheckbox>())
						{
							if (box != this && box.RadioButtonRoot == RadioButtonRoot)
								box.IsChecked = false;
						}
					}

					m_checked = value;
					NotifyChanged();
				}
			}
		}

		/// <summary>
		/// Joins the box to the collection that reports its changes.
		/// </summary>
		internal RadioButtonCollection Collection
		{
			get { return m_collection; }
			set { m_collection = value; }
		}

		protected override void DoStart()
		{
			base.DoStart();

			// The starting state is reported once, so listeners set up from it.
			NotifyChanged();
		}

		private void NotifyChanged()
		{
			if (OnCheckedHandler != null)
				OnCheckedHandler(m_checked);

			if (m_checked && m_collection != null)
				m_collection.OnBoxChecked(this);
		}

		/// <summary>
		/// Click message of the interface.
		/// </summary>
		void OnClick()
		{
			if (!Enabled)
				return;

			if (RadioButtonRoot == null || !m_checked)
				IsChecked = !m_checked;
		}
	}
}

using WELRENIX.Main;

namespace WELRENIX.GUI.Objects
{
	/// <summary>
	/// Groups the check boxes below it into one radio set and reports which box gets checked.
	/// </summary>
	public class RadioButtonCollection : WelrenixBase
	{
		public Callback<WelrenixCheckbox> OnCheckedChanged = null;

		protected override void DoAwake()
		{
			base.DoAwake();

			foreach (WelrenixCheckbox box in GetComponentsInChildren<WelrenixCheckbox>())
			{
				if (box.RadioButtonRoot == null)
					box.RadioButtonRoot = transform;
				box.Collection = this;
			}
		}

		internal void OnBoxChecked(WelrenixCheckbox box)
		{
			if (OnCheckedChanged != null)
				OnCheckedChanged(box);
		}
	}
}

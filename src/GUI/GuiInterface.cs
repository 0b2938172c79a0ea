using UnityEngine;

namespace WELRENIX.GUI
{
	/// <summary>
	/// Builds GUI objects from prefabs inside the interface hierarchy.
	/// </summary>
	public class GuiInterface
	{
		/// <summary>
		/// Instantiates the prefab and places the copy under parent at the parent's origin.
		/// Returns the copy.
		/// </summary>
		public GameObject AddChild(GameObject parent, GameObject prefab)
		{
			GameObject child = (GameObject)Object.Instantiate(prefab);

			if (parent != null)
			{
				child.transform.parent = parent.transform;
				child.transform.localPosition = new Vector3(0, 0, 0);
			}

			return child;
		}
	}
}

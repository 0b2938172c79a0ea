using UnityEngine;

namespace WELRENIX.Utility
{
	/// <summary>
	/// Removes its whole GameObject at startup in any player build, keeping it only in the editor.
	/// </summary>
	public class DestroyInBuilds : MonoBehaviour 
	{
		void Awake() 
		{
			if( !Application.isEditor )
			{
				GameObject.Destroy(this.gameObject);
			}
		}
	} // End class DestroyInBuilds
} // End namespace WELRENIX.Utility

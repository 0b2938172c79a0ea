using UnityEngine;

namespace WELRENIX.Utility
{
	public class LoadLocalizations : MonoBehaviour
	{
		/// <summary>
		/// The language loads before the articles.
		/// </summary>
		void Awake ()
		{
			WelrenixLocalization.Instance.LoadLanguage();
			WelrenixLocalization.Instance.LoadArticles();
		}

	} // End class LoadLocalizations
} // End namespace WELRENIX.Utility

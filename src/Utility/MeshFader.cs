/*
 * Fades all mesh renderers under this object, found once at awake, by writing one alpha to each
 * material colour; reading Alpha returns the first renderer's value.
 */
using UnityEngine;

using System.Collections.Generic;

namespace WELRENIX.Utility
{
	public class MeshFader : ObjectFader
	{
		private List<MeshRenderer> m_meshes = new List<MeshRenderer>();

		protected override void DoAwake()
		{
			MeshRenderer [] meshes = GetComponentsInChildren<MeshRenderer>();

			m_meshes.AddRange( meshes );
		}

		public override float Alpha
		{
			get
			{ 
				// With no renderers found, indexing the empty list throws
				// ArgumentOutOfRangeException.
				return m_meshes[ 0 ].renderer.material.color.a;
			}

			set
			{
				Color color;
				foreach( MeshRenderer m in m_meshes )
				{
					color = m.material.color;
					color.a = value;

					m.material.color = color;
				}
			}
		}
	
	} // End class MeshFader
} // End namespace WELRENIX.Utility

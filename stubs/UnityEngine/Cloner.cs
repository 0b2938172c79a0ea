// Stand-in for the Unity engine: Instantiate, a deep copy of a GameObject tree with its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Copies a tree of objects and every instance field of its components. References to objects
	/// inside the tree point at their copies (also inside lists and arrays, which are copied); other
	/// references are shared. The copy is awoken like a newly created object.
	/// </summary>
	internal static class Cloner
	{
		internal static GameObject Instantiate(GameObject go)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(go, null, map);
			copy.name = go.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			if (!copy.m_IsAsset) Lifecycle.AwakeAdded(copy);
			return copy;
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.m_Active = source.m_Active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.m_Parent = parent;
			if (parent != null) parent.m_Children.Add(copy.transform);
			copy.transform.localPosition = source.transform.localPosition;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.m_Children)
			{
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>Fields declared below the engine's own base classes (their bookkeeping is not copied).</summary>
		private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					f.SetValue(target, Remap(f.GetValue(source), map));
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length && array.Rank == 1; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}

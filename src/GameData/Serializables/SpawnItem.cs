/*
 * Loads a prefab from Unity Resources and instantiates it. It is placed through its
 * NodePositionFinder at Index when it has one, otherwise just in front of the interaction's target
 * scene item. A prefab that fails to load is logged and nothing is spawned.
 */
using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Scene.Handlers;
using System;
using System.IO;
using WELRENIX.TransitionSystem;
using UnityEngine;
using System.Xml.Serialization;
using WELRENIX.Utility;

namespace WELRENIX.GameData.Serializables
{
	public class SpawnItem : Action
	{
		[XmlElement("Name")]
		public string PrefabName = string.Empty;
		public int Index = 1;
		[XmlElement("Path")]
		public string ResourcesPath = string.Empty;

		public override void Execute(InteractionData interactionData)
		{
            string prefabPath = Path.Combine(ResourcesPath, PrefabName);
            // Resources.Load takes forward slashes, so any backslash from Path.Combine is swapped;
            // e.g. "Effects" and "Sparkle" give "Effects/Sparkle".
            string formattedPath = prefabPath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            GameObject loadedObject = Resources.Load(formattedPath) as GameObject;
            if(loadedObject == null)
            {
                Debugger.LogFormat(Debugger.Severity.Error, "Failed to load prefab named {0} under path {1}.", PrefabName, ResourcesPath);
            }
            else
            {
				GameObject spawnedObject = UnityEngine.Object.Instantiate(loadedObject) as GameObject;
				// Drops the "(Clone)" suffix Unity adds, so the object keeps the prefab's name.
				spawnedObject.name = loadedObject.name;

				NodePositionFinder positioner = spawnedObject.GetComponent<NodePositionFinder>();
				if(positioner != null)
				{
					positioner.FindNode(Index);
				}
				else
				{
					// Determine if we are using the primary or secondary items
					
					string targetID = string.Empty;
					// Primary is used when Flipped is set or there is no secondary. An empty but
					// non-null secondary is still chosen, then skipped by the check below.
					if (interactionData.Flipped || interactionData.SecondaryItem == null)
					{
						targetID = interactionData.PrimaryItem;
					}
					else
					{
						targetID = interactionData.SecondaryItem;
					}
					
					if ( !string.IsNullOrEmpty(targetID) )
					{
						WelrenixSceneItem sourceItem = GetTargetWelrenixItem<WelrenixSceneItem>(targetID);
						if(sourceItem != null)
						{
							Vector3 otherPosition = sourceItem.transform.position;
							spawnedObject.transform.position = new Vector3(otherPosition.x, otherPosition.y, otherPosition.z - 0.1f); //Move the particle in front of the object we spawned off of
						}
					}
				}
            }
        }
    }
}

/*
 * Moves this object onto a scene Node whose ID equals this object's Name and whose Index matches
 * the given number; with no match the position is unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WELRENIX.Main;

namespace WELRENIX.Utility
{
    public class NodePositionFinder : WelrenixBase
    {        
        public void FindNode(int index)
        {
            IEnumerable<Node> nodes = GameController.Instance.GetObjects<Node>();

            // Find the node in the scene
            foreach (var node in nodes)
            {
                if (Name == node.ID && node.Index == index)
                {
                    transform.position = node.transform.position;
                    // The first match wins; later duplicates are ignored.
                    break;
                }
            }
        }
    }
}

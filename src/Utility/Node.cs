/*
 * Scene marker with an ID and an Index that NodePositionFinder matches.
 */
using System;
using UnityEngine;
using WELRENIX.Main;

namespace WELRENIX.Utility
{
    public class Node : WelrenixBase
    {
        public string ID = string.Empty;
        public int Index = 1;
    }
}

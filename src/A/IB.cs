/*
 * A composite of JB children: C(x, y) checks children in list order and returns true at the first
 * child whose C does, and false when none does or the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;
namespace A
{
    public sealed class IB : JB
    {
        protected System.Collections.Generic.List<JB> children = new System.Collections.Generic.List<JB> ();

        public IB ()
        {
        }

        /// <summary>
        /// Returns the live list, so callers add and remove children directly.
        /// </summary>
        public System.Collections.Generic.List<JB> D {
            get { return children; }
        }

        public override bool C (int x, int y)
        {
            foreach (JB child in D) {
                if (child.C (x, y)) {
                    return true;
                }
            }
            return false;
        }
    }
}

/// <summary>IB.get_D(): the children list D, called as a method (A/OF.cs).</summary>
public static class IBLetters
{
}

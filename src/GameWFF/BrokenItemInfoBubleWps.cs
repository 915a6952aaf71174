/*
 * Holds the anchor transforms for one bubble layout.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.GameWFF
{
    public class BrokenItemInfoBubleWps : MonoBehaviour
    {
        public List<Transform> Wps;
    }
}

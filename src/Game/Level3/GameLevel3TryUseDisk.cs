/*
 * Empty level 3 component with no fields or behavior.
 */
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3TryUseDisk : MonoBehaviour
    {
    }
}

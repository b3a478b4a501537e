// Stand-in for Chronos: the global clock component with its local time scale.
using UnityEngine;

namespace Chronos
{
    public class GlobalClock : MonoBehaviour
    {
        public float localTimeScale = 1;
    }
}

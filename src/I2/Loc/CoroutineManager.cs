/*
 * Lazily creates one hidden GameObject with this component the first time pInstance is read and
 * hands it back on later reads.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;

namespace I2.Loc
{
    public class CoroutineManager : MonoBehaviour
    {
        private static CoroutineManager mInstance;
        public static CoroutineManager pInstance
        {
            get
            {
                // Unity's null check is also true once the object has been destroyed, so a new one
                // is created then.
                if (mInstance == null)
                {
                    GameObject go = new GameObject("GoogleTranslation");
                    // HideAndDontSave keeps the object out of the Hierarchy and out of saved
                    // scenes.
                    go.hideFlags |= HideFlags.HideAndDontSave;
                    mInstance = go.AddComponent<CoroutineManager>();
                }
                return mInstance;
            }
        }
    }
}

using System.Collections;
using UnityEngine;


namespace I2
{
    public class CoroutineManager : MonoBehaviour
    {
		static CoroutineManager mInstance;

		// By adding the Coroutiner automatically when needed we remove the need to add it to a empty game object named _Coroutiner...
		// Create a Coroutiner if does not exist anyone
		public static Coroutine Start( IEnumerator coroutine ) 
		{
			if( mInstance==null  )
			{
				GameObject go = new GameObject("_Coroutiner");
				// Hidden from the hierarchy and never saved with a scene.
				go.hideFlags |= HideFlags.HideAndDontSave;
				mInstance = go.AddComponent<CoroutineManager>();
				 
				// DontDestroyOnLoad works only in play mode; it keeps this single shared instance
				// across scene loads.
				if (Application.isPlaying)
					DontDestroyOnLoad(go);
			}

			return mInstance.StartCoroutine(coroutine);
		}
    }
}

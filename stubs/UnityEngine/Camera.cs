// Stand-in for the Unity engine: Camera, an orthographic view of a fixed 1024x768 screen.
namespace UnityEngine
{
    // Looks straight down the z axis from its transform's position (its rotation is not used).
    public class Camera : Behaviour
    {
        public float orthographicSize = 384;
        public RenderTexture targetTexture;

        public int pixelWidth => 1024;
        public int pixelHeight => 768;
        public float aspect => pixelWidth / (float)pixelHeight;

        // The first enabled camera on an active object in the scene.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects(true))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(0.5f + d.x / (2 * orthographicSize * aspect), 0.5f + d.y / (2 * orthographicSize), d.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
        }
    }
}

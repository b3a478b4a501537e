using UnityEngine;

/// <summary>
/// The run's shared state on the game camera: whether the run may end, the rift level, the screen
/// orientation, and particle bursts spawned at an object.
/// </summary>
public class GameHelper : MonoBehaviour {
    public static GameHelper instance;
    public Camera camera;
    public bool canFinish = true;
    public bool reverseScreen;
    public int riftLevel;

    public float generalSpeed { get { return MainChar.instance.generalSpeed; } }

    void Awake() {
        instance = this;
        camera = GetComponent<Camera>();
    }

    /// <summary>
    /// Bursts the particle prefab at path from at's position plus the offset, pushed by the force,
    /// plus the hero's speed when withSpeed.
    /// </summary>
    public GameObject spawnParticles(Component at, string path, float offsetX = 0, float offsetY = 0, float forceX = 0, float forceY = 0, bool withSpeed = true, float offsetZ = 0) {
        Vector3 position = at.transform.position + new Vector3(offsetX, offsetY, offsetZ);
        GameObject go = Puppet.instantiate(path, position);
        NormalParticleExplosion explosion = go.GetComponent<NormalParticleExplosion>();
        explosion.explosionXForce = forceX + (withSpeed ? generalSpeed : 0);
        explosion.explosionYForce = forceY;
        explosion.explode(position);
        return go;
    }
}

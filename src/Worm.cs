/*
 * Makes a chain of parts trail a followed transform and places a sprite between two markers. Awake
 * stores neighbour rest distances and picks the sprite from MainChar's form flags. Each LateUpdate
 * moves the head onto toFollow, drags every later part to its rest distance behind its
 * predecessor, then centres and turns toMove between front and back. Explode creates a splurt at
 * every part and pools the worm.
 */
using UnityEngine;
using DG.Tweening;
public class Worm : Base 
{
	
	// The IK points.
	[SerializeField] Transform[] allParts;
	[SerializeField] Color[] allColors;
	// The distances between each part.
	float[] allDistances;


	public Transform toFollow;
	public Vector3 diff;

	
	void Awake() 
	{
		// Initializes the array.
		allDistances = new float[allParts.Length - 1];
		
		// Calculates the start distances.
		for (int i = allDistances.Length-1; i > -1 ; i--)
		{
			// Entry i is the local distance between parts i and i+1, which LateUpdate reads as
			// allDistances[i-1] for part i. An empty allParts makes the array length -1, which
			// throws.
			allDistances[i] = (allParts[i + 1].localPosition - allParts[i].localPosition).magnitude;
		}

    tk2dSprite toChange = toMove.GetComponent<tk2dSprite>();
    if (MainChar.instance.isPollo)toChange.SetSprite("pollo_worm");
    else if (MainChar.instance.isPineapple)toChange.SetSprite("pineapple_worm");
    else if (MainChar.instance.isBeast)toChange.SetSprite("beast_worm");
    else toChange.SetSprite("burrito_worm");
	}
  public Transform front,back;
  public Transform toMove;
  /// <summary>
  /// Normalised in 3D before z is dropped, and it needs at least five parts.
  /// </summary>
  public Vector2 mountAngle{get{
    return (allParts [1].position - allParts [4].position).normalized;
  }}
  void LateUpdate ()
	{
		for(int i=-1,l=allParts.Length;++i<l;)
		{
			Transform cur = allParts[i];
			
			// Head, yo!
			if (i == 0) 
			{
        if(toFollow!=null){
  				
        Vector2 dir = (toFollow.position-cur.position);
  				float angleOfCircleInDegree = Mathf.Atan2(dir.normalized.y, dir.normalized.x) * Mathf.Rad2Deg;
  				
  				// The head turns by only half the angle to its target, easing 20% of the way each
  				// frame, and then jumps onto toFollow.
  				cur.rotation = Quaternion.Lerp(cur.rotation, Quaternion.AngleAxis(angleOfCircleInDegree*0.5f, Vector3.forward), 0.2f);
  				cur.position = toFollow.position;
        }
			}
			
			// From now on: (i > 0)
			else
			{
				Transform par = allParts[i - 1];


        // Each part first slides 30 units back along its own x axis. It is then pulled to exactly
        // its rest distance from its predecessor along the line between them, keeping its own z.
        cur.Translate(new Vector3(-30,0,0));

        Vector2 dir = (par.position-cur.position);
        Vector2 normalDir=dir.normalized;
        Vector3 target = par.position-((Vector3)normalDir)*allDistances[i-1];
        target.z = cur.position.z;
        cur.position=target;

        float angleOfCircleInDegree = Mathf.Atan2(dir.normalized.y, dir.normalized.x) * Mathf.Rad2Deg;

        cur.rotation = Quaternion.AngleAxis(angleOfCircleInDegree*0.5f, Vector3.forward);
			}
		}
    {
      float z = toMove.position.z;
      Vector3 pos = (front.position+back.position)*0.5f;
      pos.z=z;
      Vector3 normal =( back.position-front.position).normalized;
      float angle =  Mathf.Atan2(normal.y, normal.normalized.x) * Mathf.Rad2Deg+180;
      toMove.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
      toMove.position = pos;
    }
	}
  internal void Explode()
  {
    for(int i=allParts.Length;i-->0;)
    {
      ParticleSystem ps = Puppet.instantiate("MainCharEffects/EnemyExplosionSplurt",allParts[i].position).GetComponent<ParticleSystem>();
      ps.startColor=allColors[i]*new Color(1,1,1,0.8f);
      ps.GetComponent<EnemySplurt>().isImportant=true;
    }
    var allShadows = this.GetComponentsInChildren<ShadowCaster>();
    for(int i=allShadows.Length;i-->0;)
    {
      allShadows[i].OnPool();
    }
    pup.Pool();
  }
}

/*
 * Controls all child particle systems. OnInstantiate restarts each from time 0 with collision
 * planes taken from UnityParticleExplosion.allColliders. Disabling pauses them and records whether
 * they were playing, and enabling resumes them only if so. After overridePlay, that recorded state
 * comes from overridePlay and overrideStop rather than from the systems.
 */
using UnityEngine;

public class UnityParticleController : MonoBehaviour
{

	protected ParticleSystem[] parts;
	bool particlesWerePlaying;

	
	protected Transform myTrans;
	
	protected virtual void Awake()
	{
		myTrans = transform;

		parts = GetComponentsInChildren<ParticleSystem>();
	}

	void OnInstantiate()
	{
		particlesWerePlaying = true;
		for(int i = parts.Length;i-->0;)
		{
			var p = parts[i];
			p.time = 0;
			p.Play();
			
			for(int j = UnityParticleExplosion.allColliders.Count;j-->0;)
				p.collision.SetPlane(j,UnityParticleExplosion.allColliders[j]);
		}
	}

	void OnDisable()
	{
		
		for(int i = parts.Length;i-->0;)
		{
			var p = parts[i];
			if(overrideMe)
			{
				// One flag serves every system and is overwritten on each pass. With no override,
				// the last system checked, parts[0], decides whether all of them resume.
				particlesWerePlaying = isPlaying;
			}
			else
				particlesWerePlaying = p.isPlaying;
			p.Pause();
		}
	}

	void OnEnable()
	{
		for(int i = parts.Length;i-->0;)
		{
			var p = parts[i];
			if(particlesWerePlaying)
				p.Play();
		}
	}
	bool overrideMe;
	bool isPlaying;

	internal void overrideStop()
	{
		for(int i = parts.Length;i-->0;)
		{
			var p = parts[i];
			p.Stop();
			isPlaying = false;
		}
	}

	internal void overridePlay()
	{
		for(int i = parts.Length;i-->0;)
		{
			var p = parts[i];
			overrideMe = true;
			isPlaying = true;
			p.Play();
		}
	}
}

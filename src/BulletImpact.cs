/*
 * Plays an impact sound and starts a particle effect when this object collides with anything
 * tagged Alien, and does nothing for any other collision.
 */
using UnityEngine;
using System; 

[System.Serializable]
public class BulletImpact : MonoBehaviour
{
	public ParticleSystem bulletImpact;
	
	public AudioClip bulletImpactSound;
	
	public virtual void  Update()
	{
	}
	
	public virtual void  OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Alien") 
		{
			GetComponent<AudioSource>().PlayOneShot(bulletImpactSound);
			bulletImpact.Play();
		}
	}
	
	
	public virtual void  Main()
	{
		GetComponent<AudioSource>().clip = bulletImpactSound;
	}
}

/*
 * Carries one enemy through damage, falling and respawn. ApplyDamage subtracts health. When it
 * reaches zero, Update turns on gravity and plays the death sound. On touching anything not tagged
 * Alien, OnCollisionEnter plays a splash, adds 500 to the ScoreText label and moves the enemy to a
 * fixed point. There removePhysicsForFalling freezes it and resets health to 15.
 */
using UnityEngine;
using System; 
using UnityEngine.UI; 
using UnityScript.Lang; 

[System.Serializable]
public class EnemyDamage3 : MonoBehaviour
{
	
	public Transform Alien;
	public int health;
	public Transform bigSplash;
	public AudioClip splashClip;
	public AudioClip dieClip;
	public GameObject textObject;
	
	public EnemyDamage3()
	{
		health = 15;
	}
	
	public virtual void  Start()
	{
		// The label found here is the only place the score is kept, so ScoreText with a Text
		// component must exist before any collision.
		textObject = GameObject.Find("ScoreText"); 
	}
	
	
	public virtual void  Update()
	{
		// Checked every frame: at exactly 0, while not yet falling, gravity comes on and the death
		// sound plays once.
		if (health == 0 && !gameObject.GetComponent<Rigidbody>().useGravity) 
		{
			addPhysicsForFalling();
			playDeathNoise();
		}
	}
	
	
	public virtual void  ApplyDamage(int TheDamage)
	{
		// Health has no floor: 15 minus 10 and 10 leaves -5.
		health -= TheDamage;
	}
	
	
	public virtual void  addPhysicsForFalling()
	{
		gameObject.GetComponent<Rigidbody>().useGravity = true;
	}
	
	
	public virtual void  removePhysicsForFalling()
	{
		gameObject.GetComponent<Rigidbody>().useGravity = false;
		// Both velocities are cleared so the enemy does not keep falling or spinning at its
		// respawn point.
		gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		health = 15;
	}
	
	public virtual void  OnCollisionEnter(Collision other)
	{
		// Only Alien-tagged colliders are ignored. Any other contact scores and respawns,
		// regardless of current health.
		if (other.collider.gameObject.tag == "Alien") 
		{
			return;
		}
		
		ContactPoint contact = other.contacts[0];
		AudioSource.PlayClipAtPoint(splashClip, contact.point);
		
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		Instantiate(bigSplash, contact.point, rotation);
		
		// Example: "1000" on the label becomes "1500".
		int ScoreAmount = UnityBuiltins.parseInt(((Text)textObject.GetComponent(typeof(Text))).text);
		((Text)textObject.GetComponent(typeof(Text))).text = "" + (ScoreAmount + 500);
		
		transform.position = new Vector3(126.7f, 112.9f, -13.5f);
		
		removePhysicsForFalling();
	}
	
	
	public virtual void  playDeathNoise()
	{
		AudioSource.PlayClipAtPoint(dieClip, gameObject.transform.position, 0.4f);
	}
	
	public virtual void  Main()
	{
		GetComponent<AudioSource>().clip = splashClip;
		GetComponent<AudioSource>().clip = dieClip;
	}
}

/*
 * Tracks an alien's health through ApplyDamage messages from the shooting scripts. When health
 * reaches exactly zero, Update turns on gravity and plays a death sound. A collision with any
 * object not tagged Alien adds a splash at the first contact, adds 50 to the score label, and
 * returns the body to a fixed point with motion stopped and health back at 15.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class EnemyDamage9 : MonoBehaviour
{
    public Transform Alien;
    public int health;
    public Transform bigSplash;
    public AudioClip splashClip;
    public AudioClip dieClip;
    public GameObject textObject;

    public EnemyDamage9()
    {
        this.health = 15;
    }

    public void Start()
    {
        this.textObject = GameObject.Find("ScoreText");
    }

    public void Update()
    {
        // useGravity is part of the test so the death sound plays once per fall rather than every
        // frame; it stays true until removePhysicsForFalling runs.
        if (health == 0 && !this.gameObject.GetComponent<Rigidbody>().useGravity)
        {
            addPhysicsForFalling();
            playDeathNoise();
        }
    }

    public void ApplyDamage(int TheDamage)
    {
        health -= TheDamage;
    }

    public void addPhysicsForFalling()
    {
        this.gameObject.GetComponent<Rigidbody>().useGravity = true;
    }

    public void removePhysicsForFalling()
    {
        this.gameObject.GetComponent<Rigidbody>().useGravity = false;
        this.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        this.gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        health = 15;
    }

    public void OnCollisionEnter(Collision other)
    {
        // Alien-on-alien contacts return early and leave the score and position untouched.
        if (other.collider.gameObject.tag == "Alien")
            return;
        ContactPoint contact = other.contacts[0];
        AudioSource.PlayClipAtPoint(this.splashClip, contact.point);
        Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
        Instantiate(this.bigSplash, contact.point, rotation);
        // The score exists only as label text: "1200" is parsed, increased by 50, and written back
        // as "1250".
        int scoreInt = UnityBuiltins.parseInt(((Text)this.textObject.GetComponent(typeof(Text))).text);
        ((Text)this.textObject.GetComponent(typeof(Text))).text = "" + (scoreInt + 50);
        this.transform.position = new Vector3(-36.5f, 328.3f, 145.2f);
        // Resetting velocities and health here makes the alien reusable instead of destroyed.
        removePhysicsForFalling();
    }

    public void playDeathNoise()
    {
        AudioSource.PlayClipAtPoint(this.dieClip, this.gameObject.transform.position, 0.4f);
    }

    public void Main()
    {
        GetComponent<AudioSource>().clip = this.splashClip;
        // The second assignment overwrites the first, so the source ends with dieClip.
        GetComponent<AudioSource>().clip = this.dieClip;
    }
}

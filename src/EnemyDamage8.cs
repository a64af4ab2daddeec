/*
 * Tracks an alien's health, which shooting scripts lower by sending ApplyDamage messages. When
 * health reaches exactly zero, Update turns gravity on so the body falls, and plays a death sound.
 * Any collision with an object not tagged Alien spawns a splash at the first contact point, adds
 * 500 to the on-screen score, and moves the body back to a fixed point with its physics and health
 * reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class EnemyDamage8 : MonoBehaviour
{
    public Transform Alien;
    public int health;
    public Transform bigSplash;
    public AudioClip splashClip;
    public AudioClip dieClip;
    public GameObject textObject;

    public EnemyDamage8()
    {
        this.health = 15;
    }

    public void Start()
    {
        this.textObject = GameObject.Find("ScoreText");
    }

    public void Update()
    {
        // Checking useGravity makes this branch run once per fall, because addPhysicsForFalling
        // sets it and only removePhysicsForFalling clears it. With 1 damage per hit, 15 hits take
        // health from 15 to 0.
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
        // Contacts with other aliens are ignored, so two aliens touching neither score nor reset.
        if (other.collider.gameObject.tag == "Alien")
            return;
        ContactPoint contact = other.contacts[0];
        AudioSource.PlayClipAtPoint(this.splashClip, contact.point);
        Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
        Instantiate(this.bigSplash, contact.point, rotation);
        // The score is kept only as the UI label's text, so it is parsed, raised and written back;
        // for example "1200" becomes "1700".
        int scoreInt = UnityBuiltins.parseInt(((Text)this.textObject.GetComponent(typeof(Text))).text);
        ((Text)this.textObject.GetComponent(typeof(Text))).text = "" + (scoreInt + 500);
        this.transform.position = new Vector3(-89.5f, 160.9f, 95.6f);
        // Clearing velocities and restoring health to 15 readies the body to be shot down again
        // from its new position.
        removePhysicsForFalling();
    }

    public void playDeathNoise()
    {
        AudioSource.PlayClipAtPoint(this.dieClip, this.gameObject.transform.position, 0.4f);
    }

    public void Main()
    {
        // Each assignment replaces the previous one, leaving dieClip as the source's clip.
        GetComponent<AudioSource>().clip = this.splashClip;
        GetComponent<AudioSource>().clip = this.dieClip;
    }
}

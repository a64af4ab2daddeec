/*
 * Fires one shot for each left-button press that lands on this object's collider, using a ray
 * through the screen centre that Update refreshes every frame. A shot plays particles and a sound,
 * spawns an impact effect chosen by the hit object's tag, adds 1 to the score label for Alien
 * hits, and sends ApplyDamage to whatever the ray struck.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class ShootFromButton : MonoBehaviour
{
    public AudioClip soundClip;
    private Vector3 lineTransform;
    private Vector3 startTransform;
    private float nextFire;
    public float fireRate;
    public ParticleSystem myParticles;
    public ParticleSystem mySmoke;
    public Transform par;
    public Transform par2;
    public Transform par3;
    public int TheDamage;
    public int score;
    public Ray ray;
    public RaycastHit hit;
    public GameObject textObject;

    public ShootFromButton()
    {
        fireRate = 0.1f;
        TheDamage = 1;
    }

    public void Start()
    {
        score = 0;
        textObject = GameObject.Find("ScoreText");
    }

    public void Update()
    {
        // Rebuilding the ray every frame keeps it current for the next OnMouseDown, which reads
        // this field rather than building its own ray.
        ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
        Vector3 forward = this.transform.TransformDirection(Vector3.forward) * 10;
        Debug.DrawRay(this.transform.position, forward, Color.green);
    }

    public void OnMouseDown()
    {
        // Unity calls OnMouseDown once as a press begins over this collider; the fireRate check
        // also rejects a press within 0.1 s of the last shot.
        if (Input.GetMouseButton(0) && Time.time > nextFire)
        {
            myParticles.Play();
            mySmoke.Play();
            GetComponent<AudioSource>().PlayOneShot(soundClip);
            nextFire = Time.time + fireRate;
            if (Physics.Raycast(ray, out hit, 1000))
            {
                if (hit.transform.gameObject.tag == "Alien")
                {
                    Transform particleSpawn = Instantiate(this.par, hit.point, Quaternion.LookRotation(hit.normal));
                    Destroy(particleSpawn.gameObject, 0.2f);
                    // The score is held only as label text, so "45" is parsed and rewritten as
                    // "46".
                    int scoreInt = UnityBuiltins.parseInt(((Text)this.textObject.GetComponent(typeof(Text))).text);
                    ((Text)this.textObject.GetComponent(typeof(Text))).text = "" + (scoreInt + 1);
                }
                if (hit.transform.gameObject.tag == "Land")
                {
                    Transform particleSpawn2 = Instantiate(this.par2, hit.point, Quaternion.LookRotation(hit.normal));
                    Destroy(particleSpawn2.gameObject, 0.2f);
                }
                if (hit.transform.gameObject.tag == "Water")
                {
                    Transform particleSpawn3 = Instantiate(this.par3, hit.point, Quaternion.LookRotation(hit.normal));
                    // Water impacts linger 0.4 s, twice as long as the alien and land effects.
                    Destroy(particleSpawn3.gameObject, 0.4f);
                }
                // DontRequireReceiver lets the message reach objects without ApplyDamage, such as
                // terrain, without an error.
                hit.transform.SendMessage("ApplyDamage", this.TheDamage, SendMessageOptions.DontRequireReceiver);
                lineTransform = hit.point;
            }
        }
    }

    public void Main()
    {
        GetComponent<AudioSource>().clip = this.soundClip;
    }
}

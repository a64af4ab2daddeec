/*
 * Runs the main shooting round. A three-second start countdown on a big label comes first, then a
 * round timer kept in a seconds label, ending by saving scores to PlayerPrefs and loading scene2.
 * Firing happens in Update while the shooting flag, toggled by shootAliens and dontShootAliens, is
 * set. Each shot casts a ray through the screen centre, spawns an impact effect chosen by tag,
 * adds 10 to the score for Alien hits and sends ApplyDamage to the hit object. Start must run
 * first, since it finds the UI objects that the other methods write to.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class Shoot : MonoBehaviour
{
    public AudioClip soundClip;
    public AudioClip impactClip;
    public AudioClip smallBell;
    public AudioClip largeBell;
    public ParticleSystem myParticles;
    public ParticleSystem mySmoke;
    public Transform par;
    public Transform par2;
    public Transform par3;
    public int TheDamage;
    public int score;
    public int seconds;
    public int seconds2;
    private Vector3 lineTransform;
    private Vector3 startTransform;
    private float nextFire;
    public float fireRate;
    public GameObject textObject;
    public GameObject secondsText;
    public GameObject BigSecondsText;
    public GameObject BigSecondsBacking;
    public Ray ray;
    public RaycastHit hit;
    public bool shooting;

    public Shoot()
    {
        TheDamage = 1;
        fireRate = 0.1f;
    }

    public IEnumerator Start()
    {
        ((Camera)GameObject.Find("FirstPersonCharacter").GetComponent(typeof(Camera))).enabled = false;
        BigSecondsText = GameObject.Find("BigSecondsText");
        BigSecondsBacking = GameObject.Find("BigSecondsBacking");
        secondsText = GameObject.Find("SecondsText");
        textObject = GameObject.Find("ScoreText");
        score = 0;
        // BigCountdown ticks at 1, 2 and 3 seconds; waiting 3 seconds before scheduling Countdown
        // puts its first tick near 4 seconds, after the start countdown from 3 has finished.
        InvokeRepeating("BigCountdown", 1, 1);
        yield return new WaitForSeconds(3f);
        InvokeRepeating("Countdown", 1, 1);
    }

    public void Update()
    {
        ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
        Vector3 forward = this.transform.TransformDirection(Vector3.forward) * 10;
        Debug.DrawRay(this.transform.position, forward, Color.green);
        if (shooting && Time.time > nextFire)
        {
            myParticles.Play();
            mySmoke.Play();
            GetComponent<AudioSource>().PlayOneShot(soundClip);
            // A shot at 2.00 s with fireRate 0.1 blocks firing until Time.time exceeds 2.10 s;
            // particles and sound play even when the ray then hits nothing.
            nextFire = Time.time + fireRate;
            if (Physics.Raycast(ray, out hit, 1000))
            {
                if (hit.transform.gameObject.tag == "Alien")
                {
                    Transform particleSpawn = Instantiate(this.par, hit.point, Quaternion.LookRotation(hit.normal));
                    Destroy(particleSpawn.gameObject, 0.2f);
                    int scoreInt = UnityBuiltins.parseInt(((Text)this.textObject.GetComponent(typeof(Text))).text);
                    ((Text)this.textObject.GetComponent(typeof(Text))).text = "" + (scoreInt + 10);
                }
                if (hit.transform.gameObject.tag == "Land")
                {
                    Transform particleSpawn2 = Instantiate(this.par2, hit.point, Quaternion.LookRotation(hit.normal));
                    Destroy(particleSpawn2.gameObject, 0.2f);
                }
                if (hit.transform.gameObject.tag == "Water")
                {
                    Transform particleSpawn3 = Instantiate(this.par3, hit.point, Quaternion.LookRotation(hit.normal));
                    Destroy(particleSpawn3.gameObject, 0.4f);
                }
                // Sent to every object hit whatever its tag; DontRequireReceiver keeps objects
                // without an ApplyDamage method, such as land or water, from raising an error.
                hit.transform.SendMessage("ApplyDamage", this.TheDamage, SendMessageOptions.DontRequireReceiver);
                lineTransform = hit.point;
            }
        }
    }

    public void Countdown()
    {
        // The timer value lives in the label text, so each tick reads it, subtracts one and writes
        // it back.
        seconds = UnityBuiltins.parseInt(((Text)this.secondsText.GetComponent(typeof(Text))).text);
        seconds--;
        ((Text)this.secondsText.GetComponent(typeof(Text))).text = seconds.ToString();
        // The small bell rings on every tick from 5 down to 0.
        if (seconds <= 5)
            GetComponent<AudioSource>().PlayOneShot(smallBell);
        if (seconds == 0)
        {
            CancelInvoke("Countdown");
            // PlayerPrefs.GetInt gives 0 for a missing key, so on a first round any positive score
            // becomes the best. For example, with a stored best of 120, a score of 150 writes 150
            // to both keys, while 90 writes only CurrentScore and leaves 120.
            if (PlayerPrefs.GetInt("Score") < UnityBuiltins.parseInt(((Text)this.textObject.GetComponent(typeof(Text))).text))
            {
                PlayerPrefs.SetInt("Score", UnityBuiltins.parseInt(((Text)this.textObject.GetComponent(typeof(Text))).text));
                PlayerPrefs.SetInt("CurrentScore", UnityBuiltins.parseInt(((Text)this.textObject.GetComponent(typeof(Text))).text));
            }
            else
                PlayerPrefs.SetInt("CurrentScore", UnityBuiltins.parseInt(((Text)this.textObject.GetComponent(typeof(Text))).text));
            Application.LoadLevel("scene2");
        }
    }

    public void BigCountdown()
    {
        // Decrementing before display means a start of 3 shows 2, then 1, and the 0 is cleared
        // straight away below.
        seconds2--;
        GetComponent<AudioSource>().PlayOneShot(smallBell);
        ((Text)this.BigSecondsText.GetComponent(typeof(Text))).text = seconds2.ToString();
        if (seconds2 == 0)
        {
            CancelInvoke("BigCountdown");
            ((Text)this.BigSecondsText.GetComponent(typeof(Text))).text = string.Empty;
            // Reaching zero hides the countdown overlay and hands the view from the countdown
            // camera to the player camera that Start disabled.
            BigSecondsBacking.SetActive(false);
            ((Camera)GameObject.Find("FirstPersonCharacter").GetComponent(typeof(Camera))).enabled = true;
            Destroy(GameObject.Find("321Camera"));
            GetComponent<AudioSource>().PlayOneShot(largeBell);
        }
    }

    public void shootAliens()
    {
        shooting = true;
    }

    public void dontShootAliens()
    {
        shooting = false;
    }

    public void Main()
    {
        GetComponent<AudioSource>().clip = this.soundClip;
        GetComponent<AudioSource>().clip = this.impactClip;
        GetComponent<AudioSource>().clip = this.smallBell;
        GetComponent<AudioSource>().clip = this.largeBell;
        // seconds2 is the start value BigCountdown counts down from; the clip assignments
        // overwrite each other, leaving largeBell.
        seconds2 = 3;
    }
}

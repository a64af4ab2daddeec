/*
 * Menu button handlers. Each one loads a scene or shows or hides the Leaderboard object, and plays
 * soundClip once through this object's AudioSource.
 */
using UnityEngine;
using System; 

[System.Serializable]
public class BeginButtonPress : MonoBehaviour
{
	public GameObject Leaderboard;
	public AudioClip soundClip;
	
	public virtual void  Start()
	{
	}
	
	
	public virtual void  Update()
	{
	}
	
	
	public virtual void  gotoScene1()
	{
		Application.LoadLevel("scene1");
		
		// Sets the stored running score back to 0 for a new game. FinalScore later reads this same
		// CurrentScore key for its final-score label.
		PlayerPrefs.SetInt("CurrentScore", 0);
		
        GetComponent<AudioSource>().PlayOneShot(soundClip);
        
		
	}
	
	
	public virtual void  gotoScene0()
	{
		Application.LoadLevel("scene0");
		GetComponent<AudioSource>().PlayOneShot(soundClip);
		
	}
	
	
	public virtual void  gotoScene3()
	{
		Application.LoadLevel("scene3");
		GetComponent<AudioSource>().PlayOneShot(soundClip);
	}
	
	
	public virtual void  showShareMenu()
	{
	Leaderboard.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(soundClip);
		
	}
	
	
	public virtual void  closeShareMenu()
	{
		Leaderboard.SetActive(false);
		GetComponent<AudioSource>().PlayOneShot(soundClip);
		
	}
	
	public virtual void  Main()
	{
		GetComponent<AudioSource>().clip = soundClip;
	}
}

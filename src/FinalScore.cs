/*
 * On start, fills the FinalScoreText and HighestScoreText labels from the stored CurrentScore and
 * Score values.
 */
using UnityEngine;
using UnityEngine.UI; 

[System.Serializable]
public class FinalScore : MonoBehaviour
{
	public GameObject FinalScoreText;
	public GameObject HighestScoreText;
	
	public virtual void  Start()
	{
		FinalScoreText = GameObject.Find("FinalScoreText");
		// PlayerPrefs.GetInt returns 0 for a key that was never set, so both labels read 0 before
		// any score has been saved.
		int FinalScore =   PlayerPrefs.GetInt("CurrentScore");
		
		HighestScoreText = GameObject.Find("HighestScoreText"); 
		int HighestScore = PlayerPrefs.GetInt("Score");
		
		((Text)FinalScoreText.GetComponent(typeof(Text))).text = "" + FinalScore;
		((Text)HighestScoreText.GetComponent(typeof(Text))).text = "" + HighestScore;
		
	}
	
	
	public virtual void  Update()
	{
	}
	
	public virtual void  Main()
	{
	}
	
}

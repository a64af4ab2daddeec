using UnityEngine;
using System; 
using Boo.Lang; 
using UnityScript.Lang; 

[System.Serializable]
public class LeaderBoard : MonoBehaviour
{

	public virtual void  Start()
	{
		// Opens the platform leaderboard as soon as this object starts.
		Social.ShowLeaderboardUI();
		
	}
	
	public virtual void  Main()
	{
	}
}

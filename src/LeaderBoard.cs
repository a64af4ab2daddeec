/*
 * Opens the platform's leaderboard UI as soon as this object starts.
 */
using UnityEngine;
using System; 

[System.Serializable]
public class LeaderBoard : MonoBehaviour
{

	public virtual void  Start()
	{
		Social.ShowLeaderboardUI();
		
	}
	
	public virtual void  Main()
	{
	}
}

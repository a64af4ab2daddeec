/*
 * Asks Unity's Social API to authenticate the local user when the scene starts; the callback loads
 * scene0 on success and on failure only logs a message, leaving the scene in place.
 */
using UnityEngine;

[System.Serializable]
public class StartSocial : MonoBehaviour
{
    public void Start()
    {
        Authentication();
    }

    public void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("Authenticated, checking achievements");
            Application.LoadLevel("scene0");
        }
        else
            Debug.Log("Failed to authenticate");
    }

    public void Authentication()
    {
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    public void Main()
    {
    }
}

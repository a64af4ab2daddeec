/*
 * Holds a reference to a home button transform; its Update and Main bodies are empty.
 */
using UnityEngine;

[System.Serializable]
public class YourScoreButtonSlower : MonoBehaviour
{
    public Transform homeButton;

    public void Update()
    {
    }

    public void Main()
    {
    }
}

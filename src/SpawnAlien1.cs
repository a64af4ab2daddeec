/*
 * Declares empty Start, Update and Main methods, so it adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class SpawnAlien1 : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}

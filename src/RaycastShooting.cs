/*
 * Holds a damage value of 100 and records its starting position in Start; its Update and Main
 * bodies are empty.
 */
using UnityEngine;

[System.Serializable]
public class RaycastShooting : MonoBehaviour
{
    public Transform par;
    public int TheDamage;
    private Vector3 lineTransform;
    private Vector3 startTransform;

    public RaycastShooting()
    {
        TheDamage = 100;
    }

    public void Start()
    {
        lineTransform = this.transform.position;
        startTransform = this.transform.position;
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}

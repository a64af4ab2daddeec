using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
[System.Serializable]
public class SpawnAlien1 : MonoBehaviour
{
    public SpawnAlien1()
    {
    }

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

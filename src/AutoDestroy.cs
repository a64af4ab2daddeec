/*
 * Counts time down each frame and destroys its GameObject below zero.
 */
using UnityEngine;

[System.Serializable]
public class AutoDestroy : MonoBehaviour
{
    public float time;

    public void Update()
    {
        time -= Time.deltaTime;
        if (time < 0)
            Destroy(this.gameObject);
    }
}

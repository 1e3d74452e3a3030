/*
 * Destroys its game object 0.8 seconds after Start via a named Invoke.
 */
using UnityEngine;

public class LiZiDestory : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        this.Invoke("doDestroy", 0.8f);
    }

    void doDestroy()
    {
        Destroy(this.gameObject);
    }
}

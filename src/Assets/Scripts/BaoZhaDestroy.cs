/*
 * Destroys its own game object half a second after it starts, through a coroutine started by name.
 */
using UnityEngine;
using System.Collections;

public class BaoZhaDestroy : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("DestroyZha");
    }

    IEnumerator DestroyZha()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}

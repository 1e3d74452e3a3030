/*
 * Shakes its object by up to 1.5 units in x and y for 0.3 s, ignoring the time scale, then passes
 * the flag given to Shake to ShakeOkAction when the tween completes.
 */
using Assets.Scripts.Helpers;
using UnityEngine;
using System.Collections;
using System;

public class ShakeObj : MonoBehaviour
{

    bool defBombPos = false;

    public Action<bool> ShakeOkAction;

    private void ShakeOver()
    {
        if ( ShakeOkAction != null )
        {
            ShakeOkAction(defBombPos);
        }
    }

    public void Shake(bool isDefBomb)
    {
        // Kept so ShakeOver can return it; a second Shake before completion overwrites it.
        defBombPos = isDefBomb;

        Hashtable ht = new Hashtable();
        ht.Add("ignoretimescale", true);
        ht.Add("time", 0.3f);
        ht.Add("amount", new Vector3(1.5f, 1.5f, 0));
        ht.Add("islocal", true);
        ht.Add("oncomplete", "ShakeOver");
        iTween.ShakePosition(gameObject, ht);
    }
}

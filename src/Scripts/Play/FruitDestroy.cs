/*
 * Spins a piece and cleans it up. CHELIZI mode names spin on all three axes, others only around z.
 * Once the piece has been above -10 screen y, it is destroyed 0.1 seconds after dropping below
 * -20.
 */
using System;
using UnityEngine;
using Assets.Scripts.Helpers;

public class FruitDestroy : MonoBehaviour
{
    private Vector3 _screen;
    private float _rotDir = 12;
    private bool _isBeDead;
    private string modeName;

    // Use this for initialization
    void Start()
    {
        modeName = GameHelper.Current.GetModeName(gameObject);
        // Overwrites the global gravity for the whole scene.
        Physics.gravity = GlobalContext.Current.FruitGravity;
    }



    void Update()
    {
        _screen = Camera.main.WorldToScreenPoint(transform.position);
        if (modeName.ToUpper().Contains(Config.CHELIZI.Name.ToUpper()))
        {
            transform.Rotate(new Vector3(_rotDir, _rotDir, _rotDir) * 10 * Time.deltaTime);
        }
        else
        {
            transform.Rotate(new Vector3(0, 0, _rotDir) * 5 * Time.deltaTime);
        }
        if (_isBeDead && _screen.y < -20)
        {
            Destroy(gameObject, 0.1f);
            
        }
        else if (_isBeDead == false && _screen.y > -10)
        {
            _isBeDead = true;
        }
    }
}

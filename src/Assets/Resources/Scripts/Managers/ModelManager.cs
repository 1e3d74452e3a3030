/*
 * Unity component whose Start and Update hooks run no code.
 */
using UnityEngine;
using Assets.Scripts.Helpers;
using Newtonsoft.Json;

public class ModelManager : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

}

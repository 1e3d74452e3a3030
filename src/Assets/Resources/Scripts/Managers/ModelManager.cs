using UnityEngine;
using Assets.Scripts.Helpers;
using Newtonsoft.Json;
using Assets.Scripts.Bean;

public class ModelManager : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

}

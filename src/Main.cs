/*
 * On every scene load, shows the main camera's MainWeather child only when the loaded scene is
 * OutClinic.
 */
using UnityEngine;


public class Main : MonoBehaviour
{
    [HideInInspector]
    public GameObject bgWeather;

    private void Start()
    {
        bgWeather = Camera.main.transform.Find("MainWeather").gameObject;

        MonoSingleton<MyEvent>.Instance.LoadSceneDone += (nameType) =>
        {
            bgWeather.SetActive(nameType == SceneNameType.OutClinic);
        };

    }
}

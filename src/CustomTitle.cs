/*
 * Unity component that holds one public title string, which the Inspector can edit.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomTitle : MonoBehaviour
{
    public string thisTitle = default;
}

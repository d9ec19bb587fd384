/*
 * Hides the language child that does not match the system language, so any Chinese variant keeps
 * zh. A click opens this app's store review page through a market: URI.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUs : MonoBehaviour
{
    void Start()
    {
        if (Application.systemLanguage.ToString().Contains("Chinese"))
        {
            transform.Find("lang/en").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("lang/zh").gameObject.SetActive(false);
        }
        GetComponent<Button>().onClick.AddListener(() =>
        {
            Application.OpenURL("market://details?id=" + Application.identifier + "&showAllReviews=true");
        });
    }
}

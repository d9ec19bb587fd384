using UnityEngine;

public class Translate : MonoBehaviour
{
    public GameObject G;
    private float t;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        t = 3;
        G.transform.Rotate(new Vector3(0, 0, t));
    }
}

/*
 * A MyCollButton whose click opens the rating prompt through GetHighPraise.HighPraise.
 */
using UnityEngine;

public class HaoPingBtn : MyCollButton
{
    void Start()
    {
        OnMouseClick.AddListener(() =>
       {
           GetHighPraise.HighPraise();
       });
    }

}

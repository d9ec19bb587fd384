using UnityEngine;

/// <summary>
/// 马桶，能否打开盖子
/// </summary>
public class ToiletChair : MonoBehaviour, ICharaBackBan_LoadScene_Vessel
{
    private void Start()
    {
        // The lid can only be toggled while nothing is placed on it.
        GetComponent<MyTitle>().onChildAdded.AddListener((tran) =>
        {
            GetComponentInParent<MyCollButton>().canClick = false;
        });
        GetComponent<MyTitle>().onChildRemoved.AddListener((tran) =>
        {
            GetComponentInParent<MyCollButton>().canClick = true;
        });
    }

    /// <summary>
    /// A sitter put back in the panel frees the lid as when it gets up.
    /// </summary>
    public void ResetChara(Character chara) => GetComponent<MyTitle>().onChildRemoved.Invoke(chara);
}

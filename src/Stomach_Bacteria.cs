/*
 * Lets the player pull a physics-driven bacterium toward the cursor while the character's eyes
 * follow it. Touching the trigger named EndColl plays a sound, removes the Rigidbody2D and glides
 * the bacterium onto that trigger. StomachGlobal then counts the kill and the bacterium is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Stomach_Bacteria : MonoBehaviour
{
    public float moveMult = 3;

    Rigidbody2D rig;
    public List<Stomach_CharaEye> charaEyes = new List<Stomach_CharaEye>();

    bool canAddForce = true;

    private void Start()
    {
        rig = GetComponent<Rigidbody2D>();
    }

    private void OnMouseDrag()
    {
        Vector3 mousePos_W = MonoSingleton<ClinicGameGlobal>.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);

        if (canAddForce)
        {
            Vector2 dir = new Vector2(mousePos_W.x - transform.position.x,mousePos_W.y - transform.position.y);
            // Caps the pull at 3 units. With moveMult 3, the force per drag frame is at most 9,
            // however far away the cursor is.
            if (dir.magnitude > 3)
            {
                dir = dir.normalized * 3;
            }
            rig.AddForce(dir * moveMult);
        }

        for (int i = 0; i < charaEyes.Count; i++)
        {
            charaEyes[i].EyeLookUp(transform.position);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "EndColl")
        {
            MonoSingleton<AudioManager>.Instance.PlaySound((SoundType)System.Enum.Parse(typeof(SoundType), "killBug" + Random.Range(1, 3)));

            // Cleared before the Rigidbody2D is destroyed, so later drag frames skip AddForce.
            canAddForce = false;
            Destroy(rig);
            transform.DOMove(new Vector3(collision.transform.position.x, collision.transform.position.y, transform.position.z), 1).OnComplete(() =>
            {
                MonoSingleton<StomachGlobal>.Instance.KillABacteria();
                gameObject.SetActive(false);
            });
        }
    }
}

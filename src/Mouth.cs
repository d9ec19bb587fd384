/*
 * When MyTitle's eat event fires, plays an eat sound, runs a timed face sequence on the parent
 * Character and spawns a pooled smoke effect at the mouth collider's center.
 */
using UnityEngine;

[RequireComponent(typeof(MyTitle)), RequireComponent(typeof(CantEatTitle))]
public class Mouth : MonoBehaviour
{
	Character character;
	void Start()
	{
		character = transform.GetComponentInParent<Character>();
		// Without a parent Character nothing is subscribed, so eating has no effect here.
		if (character)
		{
			GetComponent<MyTitle>().onEatFood.AddListener(() =>
			{
				// Random.Range(0, 2) on ints yields 0 or 1, so eat1 or the SoundType after it
				// plays.
				MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.eat1 + Random.Range(0, 2));
				// While the face is shuijiao the face stays; otherwise it shows chi for 1, then
				// xiao for 0.6, then moren.
				if (character.GetNowFace() != CharacterFace.shuijiao)
				{
					character.ChangeFaceAMinites(CharacterFace.chi, 1, new CallBack(() =>
					{
						character.ChangeFaceAMinites(CharacterFace.xiao, .6f, new CallBack(() =>
						{
							character.ChangeFace(CharacterFace.moren);
						}));
					}));
				}
                MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<MyGlobal>.Instance.Smoke_Food.name, MonoSingleton<MyGlobal>.Instance.Smoke_Food,
                    GetComponent<Collider>().bounds.center, Quaternion.identity, MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
            });
		}
	}
}

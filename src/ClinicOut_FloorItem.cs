/*
 * A floor button in the clinic overview that unlocks with coin or a purchase, opens its scene once
 * unlocked, and shows a saved thumbnail of that scene. Start wires the press-scale tweens and the
 * click handler and subscribes to global events for saving thumbnails, loading thumbnails and
 * purchases. It then restores the lock state from saved data and hides the lock overlay if the
 * floor is unlocked. Thumbnails are keyed by ID: the image saved for nextSceneName is read back
 * when the OutClinic scene finishes loading.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClinicOut_FloorItem : MyCollButton
{
    public int ID;

    public FloorLockType lockType;

    public int price;

    public SpriteRenderer floorThumbSR;

    [HideInInspector]
    public GameObject lock_Obj;

    [HideInInspector]
    public TextMeshPro tmPro;

    public SceneNameType nextSceneName;

    private Tweener scaleTween;

    private Texture2D texture;

    private void Start()
    {
        OnMouseDown_.AddListener(delegate
        {
            // Each press or release kills the running scale tween first, so a quick tap cannot
            // leave the 0.95 shrink finishing after the release.
            scaleTween?.Kill();
            scaleTween = base.transform.DOScale(0.95f, 0.1f);
        });
        OnMouseUp_.AddListener(delegate
        {
            scaleTween?.Kill();
            scaleTween = base.transform.DOScale(1f, 0.1f);
        });
        OnMouseClick.AddListener(delegate
        {
            if (lockType == FloorLockType.lockByCoin)
            {
                // Nothing is charged until the confirm callback runs. There the ID is added to
                // unlockFloorID and saved, and the switch at the end of Start reads that list on
                // later loads.
                if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.coin >= price)
                {
                    MonoSingleton<BuyFurniturePanel>.Instance.ShowConfimPanel(delegate
                    {
                        MyFlurry.LogEvent("花费金币：" + price);
                        lockType = FloorLockType.unlock;
                        MonoSingleton<SaveReadInfo>.Instance.DataInfo.unlockFloorID.Add(ID);
                        MonoSingleton<SaveReadInfo>.Instance.DataInfo.coin -= price;
                        MonoSingleton<SaveReadInfo>.Instance.CreateJson();
                        UnlockThis();
                        MonoSingleton<Banshi_Furniture>.Instance.UpdateCoin(true);
                    });
                }
                else
                {
                    MonoSingleton<CoinNotEnoughPanel>.Instance.ShowConfimPanel();
                }
            }
            else if (lockType == FloorLockType.unlock)
            {
                MonoSingleton<DontDestory>.Instance.LoadSceneFakeAsync(nextSceneName, true);
            }
            // This check sits outside the chain above. During a coin purchase lockType stays
            // lockByCoin until the confirm callback runs, so this check does not match then.
            if (lockType == FloorLockType.lockByPay)
            {
                MonoSingleton<Game>.Instance.ShowHideObj(MonoSingleton<Game>.Instance.buy_Panel, true);
            }
        });
        MonoSingleton<ClinicOutGlobal>.Instance.onUpdateFloorThumb += delegate(SceneNameType sceneType)
        {
            if (sceneType == nextSceneName)
            {
                // Only the item whose nextSceneName equals the reported scene saves. The path is
                // MyPath._MyPath followed by the ID, so ID 3 gives a path ending in 3.mpng.
                MonoSingleton<PicSaveRead>.Instance.SavePic(MyPath._MyPath + ID + ".mpng");
            }
        };
        MonoSingleton<MyEvent>.Instance.LoadSceneDone += delegate(SceneNameType sceneType)
        {
            if (sceneType == SceneNameType.OutClinic)
            {
                // The previous texture is destroyed before the new read, so repeated returns to
                // OutClinic do not pile up textures; the callback then replaces the field.
                Object.Destroy(texture);
                MonoSingleton<PicSaveRead>.Instance.ReadPic(texture, MyPath._MyPath + ID + ".mpng", delegate(Texture2D textureTemp)
                {
                    texture = textureTemp;
                    if (texture)
                    {
                        // The sprite covers the whole texture with a centred pivot and is assigned
                        // only if the renderer still exists.
                        Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                        if (floorThumbSR && sprite != null)
                        {
                            floorThumbSR.sprite = sprite;
                        }
                    }
                });
            }
        };
        // A paid state or a full-version purchase unlocks this item whatever its lock type, coin
        // locks included.
        MonoSingleton<MyEvent>.Instance.InitPayed += delegate(bool isPayed)
        {
            if (isPayed)
            {
                lockType = FloorLockType.unlock;
                lock_Obj?.SetActive(false);
            }
        };
        MonoSingleton<MyEvent>.Instance.BuyFullVersion += delegate
        {
            lockType = FloorLockType.unlock;
            lock_Obj?.SetActive(false);
        };
        // Saved data is checked once at start: coin-locked floors open if their ID was recorded,
        // and pay-locked floors open if isPayed is set.
        switch (lockType)
        {
            case FloorLockType.lockByCoin:
                if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.unlockFloorID.Contains(ID))
                {
                    lockType = FloorLockType.unlock;
                }
                break;
            case FloorLockType.lockByPay:
                if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.isPayed)
                {
                    lockType = FloorLockType.unlock;
                }
                break;
        }
        if (lockType == FloorLockType.unlock)
        {
            lock_Obj?.SetActive(false);
        }
    }

    private void UnlockThis()
    {
        lock_Obj.SetActive(false);
        MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<ClinicOutGlobal>.Instance.unlockStar_Effect, lock_Obj.transform.position, base.transform);
    }

    private void Reset()
    {
        // The editor Reset looks up the Lock child and its RoomPrice text, so the prefab needs
        // both names.
        lock_Obj = FindHelper.FindChild(base.transform, "Lock").gameObject;
        tmPro = FindHelper.FindChild<TextMeshPro>(lock_Obj.transform, "RoomPrice");
    }
}

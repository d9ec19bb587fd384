/*
 * Drives a draggable character that sits either in a scrolling side panel (the FitScroll under
 * BanShi's "Ban" collider) or in the active scene. Touches flow through MouseDown, OnTouchDrag and
 * MouseUp, all overridden from Goods. An upward drag pulls a character out of the panel, and
 * dragging swings its limbs. On release it is either filed back into the panel by PutInBanShi or
 * dropped onto a vessel by HitVessel. Scene events from MyEvent save its scene state into a
 * CharacterPoint snapshot (PutBackBan) and restore it from that snapshot after loading
 * (PutBackScene).
 */
using DG.Tweening;
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(DragMoveCam))]
[RequireComponent(typeof(SetClothes))]
public class Character : Goods
{
    /// <summary>
    /// World position at the previous drag step; OnTouchDrag subtracts it from the current position
    /// to get the per-step movement that sets the limb swing.
    /// </summary>
    private Vector2 last_V3;
    public CharacterHand lArm_Hand;
    public CharacterHand rArm_Hand;
    public MyTitle head_MyTitle;
    Transform LLeg_Tf;
    Transform RLeg_Tf;
    /// <summary>
    /// The last rotation tween of each limb is kept so a new swing or a reset can Kill it first;
    /// otherwise two tweens would drive the same rotation at once.
    /// </summary>
    [HideInInspector]
    public Tweener lArm_Tween;
    [HideInInspector]
    public Tweener rArm_Tween;
    [HideInInspector]
    public Tweener LLeg_Tween;
    [HideInInspector]
    public Tweener RLeg_Tween;
    /// <summary>
    /// Collider of the "Ban" child under BanShi. MouseUp tests overlap with it to decide whether a
    /// release files the character into the panel, and its subtree holds the ScrollRange and RenWu
    /// objects looked up elsewhere.
    /// </summary>
    Collider ban_Coll;
    Collider body_Coll;
    bool isDragOut;
    public bool clothesHitBody = false;
    GameObject characterPoint;
    Coroutine changeFace_Coro;
    UnityArmatureComponent face_UAC;
    public bool isThroughDoor;
    GameObject banshiChair;
    /// <summary>
    /// Handle of the name sound played on pull-out, kept so a repeated pull-out stops the previous
    /// sound before starting a new one.
    /// </summary>
    AudioSourceItem nameSourceItem;

    protected override void Awake()
    {
        base.Awake();
        ban_Coll = FindHelper.FindChild<Collider>(MonoSingleton<BanShi>.Instance.transform, "Ban");
        // After a scene loads, a character flagged isThroughDoor is placed at the matching door
        // point of the new scene. Otherwise, a character with a saved CharacterPoint in that scene
        // is restored from it.
        MonoSingleton<MyEvent>.Instance.LoadSceneDone += (nameType) =>
        {
            if (isThroughDoor)
            {
                isThroughDoor = false;
                // If the flag is set but the new scene has no door point, the flag is only
                // cleared; nothing else happens, not even the snapshot restore below.
                if (FindObjectOfType<CharacterThroughDoorPoint>())
                {
                    // Any snapshot saved for this character in the loaded scene is dropped because
                    // the door placement replaces it, and the count of its parent MyTitle is
                    // lowered to match.
                    foreach (CharacterPoint point in MonoSingleton<MyGlobal>.Instance.characterPoints[nameType])
                    {
                        if (point.characterName == gameObject.name)
                        {
                            point.characterName = null;
                            point.gameObject.SetActive(false);
                            MyTitle nowParentMyTitle = point.transform.parent.GetComponent<MyTitle>();
                            if (nowParentMyTitle)
                            {
                                nowParentMyTitle.itemCount--;
                            }
                        }
                    }
                    SetChildCanDrag(true);
                    Transform scrollRange = FindHelper.FindChild(ban_Coll.transform, "ScrollRange");
                    if (transform.parent == scrollRange)
                    {
                        transform.parent.GetComponent<FitScroll>().RemoveCharacter(transform);
                    }
                    // Out of the panel as PutBackScene takes it: off its panel seat, and movable.
                    banshiChair.SetActive(false);
                    canMove = dragMoveCam.canMove = true;
                    KillThisTween();
                    // Every door point whose lastSceneName contains the scene just left moves the
                    // character; if several match, the last one found wins.
                    foreach (var item in FindObjectsOfType<CharacterThroughDoorPoint>())
                    {
                        if (item.lastSceneName.Contains(MonoSingleton<DontDestory>.Instance.lastSceneName))
                        {
                            print(item.transform.parent);
                            transform.SetParent(item.transform.parent);
                            transform.position = item.transform.position;
                            transform.localScale = Vector3.one;
                            ThisSortingOrder = item.sortingOrder;
                        }
                    }
                    return;
                }
            }
            else
            {
                // Points are matched by GameObject name, so the first point recorded under this
                // name is the one restored.
                foreach (CharacterPoint point in MonoSingleton<MyGlobal>.Instance.characterPoints[nameType])
                {
                    if (point.characterName == gameObject.name)
                    {
                        PutBackScene(point);
                        return;
                    }
                }
            }
        };
        // A drag still held when loading starts is ended through DropDown_Force, so MouseUp's
        // placement runs in the scene being left.
        MonoSingleton<MyEvent>.Instance.startLoadingScene += () =>
        {
            DropDown_Force();
        };
        // On GetMyData, each character out in a scene is snapshotted and sent back to the panel by
        // PutBackBan; characters already under ScrollRange are left alone.
        MonoSingleton<MyEvent>.Instance.GetMyData += () =>
        {
            if (transform.parent.name != "ScrollRange")
            {
                PutBackBan();
            }
        };
    }

    /// <summary>
    /// Ends a drag from code. A non-negative FingerID means a finger holds this item, so it is
    /// cleared to -1 and MouseUp then runs as if the finger were lifted. Does nothing when no
    /// finger holds it.
    /// </summary>
    public void DropDown_Force()
    {
        if (FingerID >= 0)
        {
            FingerID = -1;
            MouseUp();
        }
    }

    /// <summary>
    /// Registers the colliders of each active child MyTitle and FoodTitle in DontDestory's shared
    /// lookups, keyed by title and by food type. A list is created for each new key, and colliders
    /// already listed are skipped, so re-enabling adds no duplicates.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        foreach (MyTitle item in transform.GetComponentsInChildren<MyTitle>())
        {
            if (!DontDestory.AllTitleColl.ContainsKey(item.Mytitle))
            {
                DontDestory.AllTitleColl.Add(item.Mytitle, new List<Collider>());
            }
            foreach (var item2 in item.GetComponents<Collider>())
            {
                if (!DontDestory.AllTitleColl[item.Mytitle].Contains(item2))
                {
                    DontDestory.AllTitleColl[item.Mytitle].Add(item2);
                }
            }
        }
        foreach (FoodTitle item in transform.GetComponentsInChildren<FoodTitle>())
        {
            if (!DontDestory.AllFoodTitleColl.ContainsKey(item.foodType))
            {
                DontDestory.AllFoodTitleColl.Add(item.foodType, new List<Collider>());
            }
            foreach (var item2 in item.GetComponents<Collider>())
            {
                if (!DontDestory.AllFoodTitleColl[item.foodType].Contains(item2))
                {
                    DontDestory.AllFoodTitleColl[item.foodType].Add(item2);
                }
            }
        }
    }

    /// <summary>
    /// Removes the same children's colliders from those lookups; the keys and their lists stay in
    /// place even when emptied.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        foreach (MyTitle item in transform.GetComponentsInChildren<MyTitle>())
        {
            foreach (var item2 in item.GetComponents<Collider>())
            {
                DontDestory.AllTitleColl[item.Mytitle].Remove(item2);
            }
        }
        foreach (FoodTitle item in transform.GetComponentsInChildren<FoodTitle>())
        {
            foreach (var item2 in item.GetComponents<Collider>())
            {
                DontDestory.AllFoodTitleColl[item.foodType].Remove(item2);
            }
        }
    }

    protected override void Start()
    {
        base.Start();
        lArm_Hand = FindHelper.FindChild<CharacterHand>(transform, "LArm");
        rArm_Hand = FindHelper.FindChild<CharacterHand>(transform, "RArm");
        LLeg_Tf = FindHelper.FindChild(transform, "LLeg");
        RLeg_Tf = FindHelper.FindChild(transform, "RLeg");
        face_UAC = transform.Find("Head").GetComponentInChildren<UnityArmatureComponent>();
        banshiChair = FindHelper.FindChild(transform, "Sit_Banshi").gameObject;
        body_Coll = transform.Find("Body").GetComponent<Collider>();
        endPos = GetComponent<RectTransform>().anchoredPosition;
        SetClothes setClothes = GetComponent<SetClothes>();
        setClothes.forHitColl = transform.Find("Body").GetComponent<Collider>();
        // The clothes name is the sprite name up to its first underscore; for example, a sprite
        // named "abc_body" gives "abc".
        setClothes.clothesName = transform.Find("Body/CBody").GetComponent<SpriteRenderer>().sprite.name.Split('_')[0];
        setClothes.undressClothes += () =>
        {
            // Walks BodyEnum by integer index from 0 to count-1, which only covers every value if
            // they are numbered from zero without gaps; each value's name is also the name of a
            // child SpriteRenderer.
            for (int i = 0; i < System.Enum.GetNames(typeof(BodyEnum)).Length; i++)
            {
                FindHelper.FindChild<SpriteRenderer>(transform, ((BodyEnum)i).ToString()).sprite = null;
            }
        };
        setClothes.changeClothes += (clothesName) =>
        {
            for (int i = 0; i < System.Enum.GetNames(typeof(BodyEnum)).Length; i++)
            {
                ClothesPiese clo = MonoSingleton<ClothesSavePos>.Instance.DataInfo.AllClothesPos[clothesName][(BodyEnum)i];
                SpriteRenderer body = FindHelper.FindChild<SpriteRenderer>(transform, ((BodyEnum)i).ToString());
                // A part with an empty sprite name keeps the sprite it already shows, but its
                // position is always moved to the saved one.
                if (!string.IsNullOrEmpty(clo.sprName))
                {
                    body.sprite = MonoSingleton<MyGlobal>.Instance.allClothes_Spr[clothesName][clo.sprName];
                }
                body.transform.localPosition = clo.clothesPos;
            }
            // The change effect comes from the pool and is parented to the character, so it
            // follows it.
            MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<MyGlobal>.Instance.ChangeClothes_Effect.name, MonoSingleton<MyGlobal>.Instance.ChangeClothes_Effect, transform.position, Quaternion.identity, transform);
        };
        ChangeFace(CharacterFace.moren);
        foreach (var item in transform.GetComponentsInChildren<MyTitle>())
        {
            // While the character sits in the panel, anything put into one of its containers has
            // its collider switched off and BanShi's CloseBanshi_Coro is called; taking an item
            // out always switches its collider back on.
            item.onChildAdded.AddListener((Goods inGoods) =>
            {
                if (transform.parent.name == "ScrollRange")
                {
                    inGoods.GetComponent<Collider>().enabled = false;
                    MonoSingleton<BanShi>.Instance.CloseBanshi_Coro();
                }
            });
            item.onChildRemoved.AddListener((Goods outGoods) =>
            {
                outGoods.GetComponent<Collider>().enabled = true;
            });
        }
        head_MyTitle = FindHelper.FindChild<MyTitle>(transform, "Head");
        head_MyTitle.onChildAdded.AddListener(PutSthInHead);
        head_MyTitle.onChildRemoved.AddListener(PutSthOutHead);
        // Prefab for the snapshot objects that PutBackBan leaves in the scene.
        characterPoint = Resources.Load<GameObject>("CharacterPoint");
    }

    /// <summary>
    /// Starts a touch by stopping and resetting the limb tweens. In the panel, this re-enables the
    /// panel's ScrollRect; a movable character is instead lifted to the drag parent at the drag Z
    /// depth. In both cases it is enlarged, brought to the front and given the smiling face.
    /// </summary>
    internal override void MouseDown()
    {
        KillThisTween();
        ResetLimbsRotate();
        if (transform.parent.name == "ScrollRange")
        {
            MonoSingleton<BanShi>.Instance.CloseBanshi_Coro();
            transform.parent.GetComponentInParent<ScrollRect>().enabled = true;
            transform.DOScale(MyConst.dragScale, 0.1f);
            ChangeFace(CharacterFace.xiao);
            transform.DORotate(Vector3.zero, 0.2f);
        }
        else if (canMove)
        {
            transform.SetParent(MonoSingleton<MyGlobal>.Instance.ondragParent);
            transform.position = new Vector3(transform.position.x, transform.position.y, MonoSingleton<MyGlobal>.Instance.ondragZPos);
        }
        // Seeded here so the first OnTouchDrag measures movement from the press point rather than
        // from an old position.
        last_V3 = transform.position;
        if (canMove || transform.parent.name == "ScrollRange")
        {
            ThisSortingOrder = MyConst.DragAddSorting;
            transform.DOScale(MyConst.dragScale, 0.1f);
            ChangeFace(CharacterFace.xiao);
            transform.DORotate(Vector3.zero, 0.2f);
        }
    }

    public override void OnTouchDrag()
    {
        // Inside the panel the character stays put until the touch has risen at least one world
        // unit above its start, so sideways motion is left to the scroll view. The call that
        // crosses this threshold only unlocks movement; the next call performs the pull-out below.
        if (transform.parent.name == "ScrollRange")
        {
            if (!canMove)
            {
                if (touchPos_W.y - startTouchPos_W.y < 1)
                {
                    return;
                }
                canMove = true;
                dragMoveCam.canMove = true;
            }
            else
            {
                //角色从班师中被拉出来，声音播放，从列表中移除
                ignoreUI = false;
                if (nameSourceItem)
                {
                    MonoSingleton<AudioManager>.Instance.StopSound(nameSourceItem);
                }
                // The sound is chosen by the lower-cased GameObject name, which must match a
                // SoundType member name or Enum.Parse throws.
                nameSourceItem = MonoSingleton<AudioManager>.Instance.PlaySound((SoundType)System.Enum.Parse(typeof(SoundType), gameObject.name.ToLower()));
                banshiChair.SetActive(false);
                FitScroll fitScroll = transform.parent.GetComponent<FitScroll>();
                transform.SetParent(MonoSingleton<MyGlobal>.Instance.ondragParent);
                KillThisTween();
                ResetLimbsRotate();
                // Removed from the FitScroll only after being reparented, and the panel's
                // ScrollRect is turned off, so the rest of the drag moves only the character.
                fitScroll.RemoveCharacter(transform);
                fitScroll.GetComponentInParent<ScrollRect>().enabled = false;
                transform.position = new Vector3(transform.position.x, transform.position.y, MonoSingleton<MyGlobal>.Instance.ondragZPos);
                GetComponent<Image>().enabled = false;
            }
        }

        if (canMove)
        {
            // Sets the limb swing from the movement since the last step. For example, a step of x
            // 0, y 0.3 gives the left arm 200·0.3 = 60°, clamped to 45°, and the right arm -60°,
            // clamped to -45°. Arms holding something are not swung, and each 0.2 s tween replaces
            // the previous one for that limb.
            float xMove = transform.position.x - last_V3.x;
            float yMove = transform.position.y - last_V3.y;
            if (!lArm_Hand.isHold)
            {
                Vector3 lArmChuiRotate = new Vector3
                    (0, 0, Mathf.Clamp(
                    -100 * xMove + 200 * yMove
                    , -90, 45));
                lArm_Tween.Kill();
                lArm_Tween = lArm_Hand.transform.DOLocalRotate(lArmChuiRotate, 0.2f);
            }
            if (!rArm_Hand.isHold)
            {
                Vector3 rArmChuiRotate = new Vector3
                    (0, 0, Mathf.Clamp(
                    -100 * xMove + -200 * yMove
                    , -45, 90));
                rArm_Tween.Kill();
                rArm_Tween = rArm_Hand.transform.DOLocalRotate(rArmChuiRotate, 0.2f);
            }
            // Legs use smaller gains and a symmetric ±80° clamp; the y term has opposite signs, so
            // vertical motion turns the two legs in opposite directions.
            Vector3 LLegChuiRotate = new Vector3
                   (0, 0, Mathf.Clamp(
                    -80 * xMove + 130 * yMove
                   , -80, 80));

            LLeg_Tween.Kill();
            LLeg_Tween = LLeg_Tf.DOLocalRotate(LLegChuiRotate, 0.2f);

            Vector3 RLegChuiRotate = new Vector3
                   (0, 0, Mathf.Clamp(
                    -80 * xMove + -130 * yMove
                   , -80, 80));
            RLeg_Tween.Kill();
            RLeg_Tween = RLeg_Tf.DOLocalRotate(RLegChuiRotate, 0.2f);
        }
        last_V3 = transform.position;
    }

    /// <summary>
    /// Ends a touch. A character still locked in the panel (canMove false) only loses its drag look
    /// and stays there. A free one released over the Ban collider is filed into the panel; released
    /// anywhere else, it goes under the active scene's root and HitVessel picks where it lands.
    /// </summary>
    internal override void MouseUp()
    {
        KillThisTween();
        ResetLimbsRotate();
        // The RenWu scroll view is re-enabled only once no fingers remain on the screen.
        if (MonoSingleton<TouchFrame>.Instance.fingerCount <= 0)
        {
            FindHelper.FindChild<ScrollRect>(ban_Coll.transform, "RenWu").enabled = true;
        }

        last_V3 = Camera.main.ScreenToWorldPoint(endPos);
        if (canMove || transform.parent.name == "ScrollRange")
        {
            ResetLimbsRotate();
            ThisSortingOrder = 0;
            transform.DOScale(1, 0.1f);
            ChangeFace(CharacterFace.moren);
        }
        if (!canMove)
        {
            return;
        }
        //触屏后开始滑动就会进班师，将角色加载到班师
        if (ban_Coll.bounds.Intersects(this_Coll.bounds))
        {
            MonoSingleton<BanShi>.Instance.CloseBanshi_Coro();
            // A character already under ScrollRange is left where it is; only one coming from the
            // scene has its children made undraggable and is placed in the panel.
            if (transform.parent.name != "ScrollRange")
            {
                SetChildCanDrag(false);
                Transform banScrollRange = MonoSingleton<BanShi>.Instance.fitScroll.transform;
                ignoreUI = true;
                PutInBanShi();
            }
            return;
        }
        // Items on the character become draggable again once it is back in a scene.
        SetChildCanDrag(true);
        transform.SetParent(MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
        HitVessel();
    }

    public void KillThisTween()
    {
        KillTweens();
    }
    /// <summary>
    /// Kills the running limb tweens and turns both legs, and each arm not holding something, back
    /// to zero rotation over 0.5 s.
    /// </summary>
    public void ResetLimbsRotate()
    {
        ResetArmRotate();
        LLeg_Tween.Kill();
        RLeg_Tween.Kill();
        LLeg_Tween = LLeg_Tf.DOLocalRotate(Vector3.zero, 0.5f);
        RLeg_Tween = RLeg_Tf.DOLocalRotate(Vector3.zero, 0.5f);
    }
    private void ResetArmRotate()
    {
        lArm_Tween.Kill();
        rArm_Tween.Kill();
        if (!lArm_Hand.isHold)
        {
            lArm_Tween = lArm_Hand.transform.DOLocalRotate(Vector3.zero, 0.5f);
        }
        if (!rArm_Hand.isHold)
        {
            rArm_Tween = rArm_Hand.transform.DOLocalRotate(Vector3.zero, 0.5f);
        }
    }
    /// <summary>
    /// Toggles dragging on every TouchItem below the character but not on its own object, which
    /// GetComponentsInChildren also returns.
    /// </summary>
    public void SetChildCanDrag(bool canDrag)
    {
        foreach (var item in transform.GetComponentsInChildren<TouchItem>())
        {
            if (item.gameObject != gameObject)
            {
                item.SetCanDrag(canDrag);
            }
        }
    }
    /// <summary>
    /// Saves the character's scene state into a new CharacterPoint left at its place under its
    /// current parent, registers that point for the active scene, then sends the character to the
    /// panel. Each value is copied into the point before the character's own copy is reset, so the
    /// point keeps the scene values: sorting order, parent vessel, face, body collider state and
    /// rotations.
    /// </summary>
    public void PutBackBan()
    {
        print(transform.parent.name + "***" + gameObject.name);
        // The enclosing container, if it implements ICharaBackBan_LoadScene_Vessel, is asked first
        // to release the character.
        GetComponentInParent<ICharaBackBan_LoadScene_Vessel>()?.ResetChara(this);
        SetCanDrag(true);
        KillThisTween();
        ResetLimbsRotate();
        GameObject go = Instantiate(characterPoint, transform.position, Quaternion.identity, transform.parent);
        CharacterPoint point = go.GetComponent<CharacterPoint>();
        MonoSingleton<MyGlobal>.Instance.characterPoints[MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum].Add(point);
        point.characterName = gameObject.name;
        point.sortingOrder = ThisSortingOrder;
        ThisSortingOrder = 0;
        point.parentVessel = parentVessel;
        parentVessel = null;
        wasInVessels.Clear();
        go.transform.localRotation = transform.localRotation;
        go.transform.localScale = transform.localScale;
        // The face is read back from the armature's last animation name, which must be a
        // CharacterFace member name or Enum.Parse throws.
        point.face = (CharacterFace)System.Enum.Parse(typeof(CharacterFace), face_UAC.animation.lastAnimationName);
        ChangeFace(CharacterFace.moren);
        SetChildCanDrag(false);
        point.bodyVessel_Coll = body_Coll.enabled;
        SetBodyVesselCanUse(true);
        point.body_Rotate = transform.localRotation;
        point.LArm_Rotate = lArm_Hand.transform.localRotation;
        point.RArm_Rotate = rArm_Hand.transform.localRotation;
        point.LLeg_Rotate = LLeg_Tf.localRotation;
        point.RLeg_Rotate = RLeg_Tf.localRotation;

        Transform banScrollRange = MonoSingleton<BanShi>.Instance.fitScroll.transform;
        PutInBanShi();
    }
    /// <summary>
    /// Restores a character from a snapshot saved by PutBackBan. It leaves the panel, takes the
    /// point's parent and placement, gets back its vessel, sorting, face, body collider state and
    /// limb rotations, and the point is destroyed. The vessel's colliders go into wasInVessels, so
    /// a later HitVessel from this spot skips the vessel the character already sits in.
    /// </summary>
    public void PutBackScene(CharacterPoint point)
    {
        // The point is unregistered from the active scene's list first, so it cannot be matched
        // again.
        point.characterName = null;
        MonoSingleton<MyGlobal>.Instance.characterPoints[MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum].Remove(point);
        banshiChair.SetActive(false);
        canMove = true;
        dragMoveCam.canMove = true;
        KillThisTween();
        Transform scrollRange = FindHelper.FindChild(ban_Coll.transform, "ScrollRange");
        if (transform.parent == scrollRange)
        {
            transform.parent.GetComponent<FitScroll>().RemoveCharacter(transform);
        }
        transform.SetParent(point.transform.parent);
        transform.position = point.transform.position;
        transform.localScale = point.transform.localScale;
        transform.localRotation = point.transform.localRotation;
        //p_21，重载角色位置、大小和旋转
        parentVessel = point.parentVessel;
        if (point.parentVessel)
        {
            wasInVessels.AddRange(point.parentVessel.GetComponents<Collider2D>());
        }
        ThisSortingOrder = point.sortingOrder;
        ChangeFace(point.face);
        SetChildCanDrag(true);
        ignoreUI = false;
        SetBodyVesselCanUse(point.bodyVessel_Coll);
        transform.localRotation = point.body_Rotate;
        lArm_Hand.transform.localRotation = point.LArm_Rotate;
        rArm_Hand.transform.localRotation = point.RArm_Rotate;
        LLeg_Tf.localRotation = point.LLeg_Rotate;
        RLeg_Tf.localRotation = point.RLeg_Rotate;
        // The vessel takes the character again as when it was first put in: PutBackBan had it
        // undo that (a bed wakes its sleeper, a chair stands its sitter up).
        if (parentVessel)
        {
            parentVessel.onChildAdded.Invoke(this);
        }
        Destroy(point.gameObject);
    }
    /// <summary>
    /// Locks the character into the panel's scroll content: untinted, not movable, seated, upright
    /// and at scale one. Its slot comes from its world x among the other entries. endPos is set
    /// beside the neighbour's endPos and becomes the anchored position the entry takes.
    /// </summary>
    public void PutInBanShi()
    {
        Transform banScrollRange = MonoSingleton<BanShi>.Instance.fitScroll.transform;
        JianYing(false);
        ignoreUI = true;
        canMove = false;
        dragMoveCam.canMove = false;
        banshiChair.SetActive(true);
        transform.localRotation = Quaternion.identity;
        transform.SetParent(banScrollRange);
        transform.localScale = Vector3.one;
        // SetParent makes the character the last child, so a count of one means the panel was
        // empty and the character takes the origin.
        if (banScrollRange.childCount <= 1)
        {
            transform.localPosition = Vector2.zero;
            endPos = GetComponent<RectTransform>().anchoredPosition;
            GetComponent<Image>().enabled = true;
        }
        else if (transform.position.x > banScrollRange.GetChild(banScrollRange.childCount - 2).position.x)
        {
            // Right of the last other entry (index count-2, since this character is last), it is
            // appended after that entry. With isSizeDeltaDis the gap adds half that entry's width;
            // for example, endPos.x 300, width 200 and spacing 50 give 300 + 100 + 50 = 450, or
            // 350 without it.
            Goods goods = banScrollRange.GetChild(banScrollRange.childCount - 2).GetComponent<Goods>();
            transform.SetAsLastSibling();
            if (MonoSingleton<BanShi>.Instance.isSizeDeltaDis)
            {
                endPos = new Vector2(goods.endPos.x + goods.GetComponent<RectTransform>().sizeDelta.x / 2 + MonoSingleton<BanShi>.Instance.characterSpacingInBanshi, goods.endPos.y);
            }
            else
            {
                endPos = new Vector2(goods.endPos.x + MonoSingleton<BanShi>.Instance.characterSpacingInBanshi, goods.endPos.y);
            }
            transform.GetComponent<RectTransform>().anchoredPosition = endPos;
            GetComponent<Image>().enabled = true;
        }
        else
        {
            // Otherwise the first child at or to the right of the character's x is found, and the
            // character takes that child's sibling index and an endPos to its left by the same
            // gap.
            for (int i = 0; i < banScrollRange.childCount; i++)
            {
                if (transform.position.x <= banScrollRange.GetChild(i).position.x)
                {
                    Goods goods = banScrollRange.GetChild(i).GetComponent<Goods>();
                    transform.SetSiblingIndex(i);
                    if (MonoSingleton<BanShi>.Instance.isSizeDeltaDis)
                    {
                        endPos = new Vector2(goods.endPos.x - goods.GetComponent<RectTransform>().sizeDelta.x / 2 - MonoSingleton<BanShi>.Instance.characterSpacingInBanshi, goods.endPos.y);
                    }
                    else
                    {
                        endPos = new Vector2(goods.endPos.x - MonoSingleton<BanShi>.Instance.characterSpacingInBanshi, goods.endPos.y);
                    }
                    transform.GetComponent<RectTransform>().anchoredPosition = endPos;
                    GetComponent<Image>().enabled = true;
                    break;
                }
            }
        }
        // FitScroll registers the entry only after its slot and endPos are set.
        banScrollRange.GetComponent<FitScroll>().AddCharacter(transform);
    }
    /// <summary>
    /// Passing true turns every child sprite and the face material black, giving a silhouette;
    /// false restores white.
    /// </summary>
    public void JianYing(bool isJianying)
    {
        foreach (var item in GetComponentsInChildren<SpriteRenderer>())
        {
            if (isJianying)
            {
                item.color = Color.black;
            }
            else
            {
                item.color = Color.white;
            }
        }
        // The face armature is tinted through its first texture atlas material rather than through
        // a SpriteRenderer.
        face_UAC.unityData.textureAtlas[0].material.SetColor("_Color", isJianying ? Color.black : Color.white);
    }

    /// <summary>
    /// Reads the face from the last played animation name and falls back to moren when that name is
    /// not a CharacterFace member.
    /// </summary>
    public CharacterFace GetNowFace()
    {
        CharacterFace lastFace;
        if (System.Enum.TryParse(face_UAC.animation.lastAnimationName, out lastFace))
        {
            return lastFace;
        }
        return CharacterFace.moren;
    }

    /// <summary>
    /// Stopping the pending timed-face coroutine keeps its callback from firing later over the new
    /// face.
    /// </summary>
    public void ChangeFace(CharacterFace face)
    {
        if (changeFace_Coro != null)
        {
            StopCoroutine(changeFace_Coro);
        }
        face_UAC.animation.Play(face.ToString());
    }

    /// <summary>
    /// Shows a face, then invokes endOfChange after a delay; it does not switch the face back
    /// itself. A negative delay, such as the default -2, means a random 2–4 seconds. A new call
    /// cancels the earlier timer, so only the last callback fires.
    /// </summary>
    public void ChangeFaceAMinites(CharacterFace face, float delayTime = -2, CallBack endOfChange = null)
    {
        if (changeFace_Coro != null)
        {
            StopCoroutine(changeFace_Coro);
        }
        ChangeFace(face);
        if (delayTime < 0)
        {
            delayTime = Random.Range(2f, 4f);
        }
        changeFace_Coro = StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            endOfChange?.Invoke();
        }, delayTime));
    }

    /// <summary>
    /// Switches the first Collider of each child MyTitle on or off, which decides whether its
    /// containers can take items.
    /// </summary>
    public void SetBodyVesselCanUse(bool canUse)
    {
        foreach (var item in GetComponentsInChildren<MyTitle>())
        {
            item.GetComponent<Collider>().enabled = canUse;
        }
    }
    void PutSthInHead(Goods inGoods)
    {
        // Only an item named exactly "huazhuang" triggers the make-up sound and the smoke at the
        // Mouth child.
        if (inGoods.name == "huazhuang")
        {
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.huaZhuang);
            MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<MyGlobal>.Instance.Smoke_Food.name, MonoSingleton<MyGlobal>.Instance.Smoke_Food, transform.Find("Mouth").position);
        }
        TouShi touShi = inGoods.GetComponent<TouShi>();
        if (touShi)
        {
            touShi.EnableColl(true);
        }
    }
    void PutSthOutHead(Goods outGoods)
    {
        // If the nearest Vessel on or above the character is full (maxCount above zero and
        // itemCount at or above it), that vessel's 2D colliders go into the removed item's
        // wasInVessels, the list this class's HitVessel uses to skip colliders.
        Vessel nowHitVessel = transform.GetComponentInParent<Vessel>();
        if (nowHitVessel && nowHitVessel.maxCount > 0 && nowHitVessel.itemCount >= nowHitVessel.maxCount)
        {
            outGoods.wasInVessels.AddRange(nowHitVessel.GetComponents<Collider2D>());
        }
        TouShi touShi = outGoods.GetComponent<TouShi>();
        if (touShi)
        {
            touShi.EnableColl(false);
        }
    }

    /// <summary>
    /// Leaves the face material untinted when the application quits.
    /// </summary>
    private void OnApplicationQuit()
    {
        JianYing(false);
    }

    /// <summary>
    /// Unity's Reset callback sets the default titles of the vessels this character may land in, in
    /// the order HitVessel tries them.
    /// </summary>
    public override void Reset()
    {
        hitTitles = new List<_MyTitleEnum>() { _MyTitleEnum.ground, _MyTitleEnum.groundVessel, _MyTitleEnum.rock,
                _MyTitleEnum.chair, _MyTitleEnum.justCharacter };
        ignoreUI = true;
    }

    /// <summary>
    /// Finds where a released character lands by casting a ray straight down from rayOrigin after
    /// Fit_InScreen adjusts it. Vessels hit at near-zero distance with a title at or after rock
    /// take it directly, in hitTitles order. Otherwise, ground candidates hit before the GroundLine
    /// are tried, and if none accepts, MyGroundLine.DropDown places the character.
    /// </summary>
    public override void HitVessel(Vector2 rayOrigin)
    {
        rayOrigin = MonoSingleton<MyGlobal>.Instance.Fit_InScreen(Coll, rayOrigin);
        List<Vessel> hitVessels = new List<Vessel>();
        List<Vessel> hitGroundVessels = new List<Vessel>();
        RaycastHit2D[] hits = Physics2D.RaycastAll(rayOrigin, Vector2.down);
        // Stays -1 until the GroundLine is met. RaycastAll returns hits in order of distance, so
        // vessels met after the GroundLine are kept only when the ray starts inside them.
        float hitGroundDis = -1;
        List<RaycastHit2D> listHits = new List<RaycastHit2D>();
        listHits.AddRange(hits);
        foreach (var item in listHits)
        {
            Vessel vessel = item.collider.GetComponent<Vessel>();
            if (item.collider.gameObject.name == "GroundLine")
            {
                hitGroundDis = item.distance;
            }
            // Colliders listed in wasInVessels are skipped.
            if (vessel != null && (wasInVessels == null || !wasInVessels.Contains(item.collider)))
            {
                if (vessel.enabled)
                {
                    //p_24，判断容器是否限宽高
                    if (vessel.limitWidth)
                    {
                        // Sizes are compared with the character's collider divided by dragScale;
                        // for example, with dragScale 1.2, a collider 2.4 wide needs a vessel at
                        // least 2 wide.
                        if (item.collider.GetComponent<Collider2D>().bounds.size.x < this_Coll.bounds.size.x / MyConst.dragScale)
                        {
                            continue;
                        }
                    }
                    if (vessel.limitHeight)
                    {
                        if (item.collider.GetComponent<Collider2D>().bounds.size.y < this_Coll.bounds.size.y / MyConst.dragScale)
                        {
                            continue;
                        }
                    }
                    if (hitTitles.Contains(vessel.Mytitle))
                    {
                        //去掉碰到自己的声明
                        bool isSelfVessel = false;
                        foreach (var item2 in GetComponentsInChildren<Vessel>())
                        {
                            if (item2 == vessel)
                            {
                                isSelfVessel = true;
                                break;
                            }
                        }
                        if (isSelfVessel)
                        {
                            continue;
                        }
                        // A distance under 0.01 means the ray started on or in the collider. Only
                        // such hits with titles of rock or later count as direct vessels; every
                        // other hit before the GroundLine becomes a ground candidate.
                        if (hitGroundDis < 0 || item.distance < 0.01f)
                        {
                            if (item.distance < 0.01f && vessel.Mytitle >= _MyTitleEnum.rock)
                            {
                                hitVessels.Add(vessel);
                            }
                            else
                            {
                                hitGroundVessels.Add(vessel);
                            }
                        }
                    }
                }
            }
        }
        if (hitVessels.Count <= 0 && hitGroundVessels.Count > 0)
        {
            // Ground candidates are reordered: titles at or after rock (reversed), then titles
            // before rock other than ground (reversed), then ground. For example, hits [ground A,
            // groundVessel B, rock C] become C, B, A. The first candidate that is not onlyInclude,
            // or whose maxCount is zero, takes the character.
            List<Vessel> tempMiddleVessels = new List<Vessel>();
            List<Vessel> tempBackVessels = new List<Vessel>();
            List<Vessel> tempFrontVessels = new List<Vessel>();
            for (int i = 0; i < hitGroundVessels.Count; i++)
            {
                if (hitGroundVessels[i].Mytitle == _MyTitleEnum.ground)
                {
                    tempFrontVessels.Add(hitGroundVessels[i]);
                }
                else if (hitGroundVessels[i].Mytitle < _MyTitleEnum.rock)
                {
                    tempMiddleVessels.Add(hitGroundVessels[i]);
                }
                else
                {
                    tempBackVessels.Add(hitGroundVessels[i]);
                }
            }
            tempMiddleVessels.Reverse();
            tempMiddleVessels.AddRange(tempFrontVessels);
            tempFrontVessels.Clear();
            tempBackVessels.Reverse();
            hitGroundVessels.Clear();
            hitGroundVessels.AddRange(tempBackVessels);
            hitGroundVessels.AddRange(tempMiddleVessels);
            for (int i = 0; i < hitGroundVessels.Count; i++)
            {
                if (!hitGroundVessels[i].onlyInclude || hitGroundVessels[i].maxCount == 0)
                {
                    hitGroundVessels[i].GetComponent<Vessel>().InVessel(transform, rayOrigin);
                    return;
                }
            }
        }
        // Reversing the copy and then looping from its last index visits hitTitles in its original
        // order, so with the default list a rock wins over a chair and a chair over justCharacter.
        // Vessels with maxCount zero are passed over here.
        List<_MyTitleEnum> hitTitlesShunXu = new List<_MyTitleEnum>(hitTitles.ToArray());
        hitTitlesShunXu.Reverse();
        for (int i = hitTitlesShunXu.Count - 1; i >= 0; i--)
        {
            for (int k = 0; k < hitVessels.Count; k++)
            {
                if (hitVessels[k].Mytitle == hitTitlesShunXu[i] && hitVessels[k].maxCount != 0)
                {
                    hitVessels[k].GetComponent<Vessel>().InVessel(transform, rayOrigin);
                    return;
                }
            }
        }
        // Reached when no vessel accepts the character, including when ground candidates existed
        // but all were refused.
        MonoSingleton<MyGroundLine>.Instance.DropDown(transform, rayOrigin);
    }
}

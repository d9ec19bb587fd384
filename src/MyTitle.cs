/*
 * A container that adopts Goods as children and counts them against an optional maximum. When it
 * is over capacity, one child is moved back to the active scene. Listeners are told of each added
 * or removed item through UnityEvents. Most of the inspector fields are not read in this class;
 * only maxCount and itemCount drive its behaviour here.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class MyTitle : MonoBehaviour
{
	public _MyTitleEnum Mytitle = _MyTitleEnum.rock;

	[Tooltip("可放置最大东西数 -1为无限 【不包含定位的子物体】")]
	public int maxCount = -1;
	[Tooltip("当前东西数 【不包含定位的子物体】")]
	public int itemCount;
	[Tooltip("有几个子物体点确定X【可填0、1、2、大于2的数】")]
	public int pointCount;

	[Tooltip("放入的DoTween函数")]
	public Ease putInEase = Ease.OutBounce;
	[Tooltip("容器满了之后超出的物品移动的目标位置（世界坐标）【0的话是根据落地脚本算】")]
	public Vector3 endPos;
	[Tooltip("容器满了后怎么办【0:不动 1:落地 2:去endPos】")]
	public SetFull howDoWenSetFull = SetFull.toOtherBox;
	[Tooltip("是否确保物体全都在容器里")]
	public bool ObjInVessel = true;
	[Tooltip("限制宽高")]
	public bool limitWidth;
	public bool limitHeight;

	[Tooltip("仅当在容器碰撞盒里才能进")]
	public bool onlyInclude;

	public OnChildAdded onChildAdded = new OnChildAdded();
	public OnChildRemoved onChildRemoved = new OnChildRemoved();

	public OnVesselFull onVesselFull = new OnVesselFull();

	public InVesselZBaseType zBaseType;
	public InVesselXType getXType;

	public UnityEvent onEatFood = new UnityEvent();

	protected virtual void Start()
	{
	}

	/// <summary>
	/// 放东西
	/// </summary>
	/// <returns>如果有放不下而返回之前的东西</returns>
	public virtual Transform PutInSth(Goods inGoods)
	{
		// The count rises before the capacity check, so with maxCount 3 the fourth item makes
		// itemCount 4 and forces an eviction.
		itemCount++;
		inGoods.transform.SetParent(transform);

		Transform outVesselTf = null;
		if (maxCount != -1 && itemCount > maxCount)
		{
			// The new child was appended last, so the index childCount - itemCount counts back
			// from the end: with 5 children and itemCount 4, child 1 leaves.
			outVesselTf = transform.GetChild(transform.childCount - itemCount);
			Goods outGoods = outVesselTf.GetComponent<Goods>();
			outVesselTf.SetParent(MyGlobal.Instance.ActiveScene_Tf);
			itemCount--;
			itemCount = itemCount < 0 ? 0 : itemCount;
			outVesselTf.GetComponent<Goods>().ThisSortingOrder = 0;

			onChildRemoved.Invoke(outGoods);
			outGoods.parentVessel = null;
		}

		inGoods.parentVessel = this; 
		onChildAdded?.Invoke(inGoods);
		return outVesselTf;
	}
}


public class OnChildAdded : UnityEvent<Goods> { }
public class OnChildRemoved : UnityEvent<Goods> { }

public class OnVesselFull : UnityEvent<Transform> { }

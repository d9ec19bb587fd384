/*
 * Finds the ground height under a point from a downward 2D raycast that hits a collider named
 * GroundLine. It then tweens a Goods object onto that height: the object is moved to the active
 * scene, its rotation is reset, and it either bounces down or makes a short hop.
 */
using DG.Tweening;
using UnityEngine;

public class MyGroundLine : MonoSingleton<MyGroundLine>
{
	public float PointFromGround(Vector3 worldPos)
	{
		// The first hit named GroundLine gives the ground y; with no such hit, the point's own y
		// is returned.
		foreach (RaycastHit2D rch in Physics2D.RaycastAll(worldPos, Vector2.down))
		{
			if (rch.collider.name == "GroundLine")
			{
				return rch.point.y;
			}
		}
		return worldPos.y;
	}

	public void DropDown(Transform this_Tf)
	{
		DropDown(this_Tf, this_Tf.position);
	}
	public void DropDown(Transform this_Tf, Vector3 dropPos)
	{
		this_Tf.SetParent(MyGlobal.Instance.ActiveScene_Tf);
		Goods this_Goods = this_Tf.GetComponent<Goods>();
		this_Goods.ThisSortingOrder = 0;

		this_Goods.rotateTween.Kill();
		this_Goods.rotateTween = this_Tf.DORotate(Vector3.zero, 0.5f);

		this_Goods.moveY_Tween.Kill();
		this_Goods.moveX_Tween.Kill();
		// The ground is never taken below the rightDownRange marker's y.
		float yGround = Mathf.Max(PointFromGround(dropPos), MyGlobal.Instance.rightDownRange.position.y);
		this_Goods.moveX_Tween = this_Tf.DOMoveX(dropPos.x, 0.2f);
		// More than 0.5 above the ground means a bounce fall: a 4-unit drop takes sqrt(4)/2 = 1 s,
		// and FallDown gets 0.3 s. The z value is set to the ground y first.
		if (this_Tf.position.y - yGround > 0.5f)
		{
			this_Tf.position = new Vector3(this_Tf.position.x, this_Tf.position.y, yGround);
			float tweenTime = Mathf.Sqrt(this_Tf.position.y - yGround) / 2f;
			this_Goods.moveY_Tween = this_Tf.DOMoveY(yGround, tweenTime).SetEase(Ease.OutBounce);
			this_Goods.FallDown(tweenTime * 0.3f);
		}
		else
		{
			this_Tf.position = new Vector3(this_Tf.position.x, this_Tf.position.y, Mathf.Min(dropPos.y, yGround));
			this_Goods.moveY_Tween = this_Tf.DOMoveY(dropPos.y + 0.5f, 0.2f).SetEase(Ease.InOutSine).OnComplete(() =>
			{
				this_Goods.moveY_Tween = this_Tf.DOMoveY(Mathf.Min(dropPos.y, yGround), 0.15f).SetEase(Ease.InCubic);
			});
		}
	}
}

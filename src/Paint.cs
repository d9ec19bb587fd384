/*
 * Paints on a RawImage with the pointer. Awake makes a clear texture the size of the
 * RectTransform. Pointer down and drag stamp filled circles of radius brushSize in choosedColor,
 * and evenly spaced stamps fill the gaps between drag events. Camera movement is off from pointer
 * down to pointer up. Transparent white counts as the eraser and plays a sound while the pointer
 * is held.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Paint : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	public bool canDraw = true;

	#region 橡皮擦临时

	private bool isStartEraser;
	private bool isEndEraser;
	public System.Action eraserStartEvent;
	public System.Action eraserEndEvent;

	#endregion

	public RawImage uiTex;
	[Header("Brush Size")]
	public int brushSize = 50;
	public float _brushLerpSize = 0.5f;
	public Color choosedColor = Color.white;

	private Texture2D MyTex;
	private int mWidth = 0, mHeight = 0;
	private AudioSourceItem sourceItem;

	private bool startDraw;
	private bool twoPoints;
	private Vector2 lastPos;

	void Awake()
	{
		int width = (int)GetComponent<RectTransform>().sizeDelta.x;
		int height = (int)GetComponent<RectTransform>().sizeDelta.y;

		// The texture size is the RectTransform's sizeDelta truncated to whole pixels.
		MyTex = new Texture2D((int)GetComponent<RectTransform>().sizeDelta.x, (int)GetComponent<RectTransform>().sizeDelta.y, TextureFormat.ARGB32, false);
		mWidth = MyTex.width;
		mHeight = MyTex.height;
		//先全部填充为空
		for (int i = 0; i < height; i++)
		{
			for (int j = 0; j < width; j++)
			{
				MyTex.SetPixel(j, i, Color.clear);
			}
		}
		MyTex.Apply();
		uiTex.texture = MyTex; //把生成的纹理作为遮罩层的显示纹理

		isEndEraser = false;
		isStartEraser = false;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Only exactly (1,1,1,0) counts as the eraser. The sound starts before the isEndEraser
		// check, so it plays even when that flag blocks drawing.
		if (canDraw && choosedColor == new Color(1, 1, 1, 0))
		{
			sourceItem = AudioManager.Instance.PlaySound(SoundType.eraser, false, true);
		}

		if (!canDraw) { return; }
		if (isEndEraser) { return; }

		MoveCam.Instance.SetCanUse(false);
		startDraw = true;
		CheckPoint(eventData.position);
	}
	public void OnDrag(PointerEventData eventData)
	{
		if (!canDraw) { return; }
		if (isEndEraser) { return; }

		// The first drag event only records lastPos; filling between points starts with the
		// second.
		if (twoPoints)
		{

			Vector2 currentPos = eventData.position;

			float distance = Vector2.Distance(lastPos, currentPos);
			CheckPoint(eventData.position);
			if (distance > _brushLerpSize)
			{
				Vector2 normalized = (currentPos - lastPos).normalized; //获取方向
				// Points 2.3 apart with a spacing of 0.5 give count 4, so stamps land at 0.5, 1.0,
				// 1.5 and 2.0 along the line; the end point was stamped just above.
				int count = (int)(distance / _brushLerpSize);
				for (int i = 0; i < count; i++) //求两点的连线 
				{
					Vector2 posTemp = lastPos + normalized * (i + 1) * _brushLerpSize;
					CheckPoint(posTemp);
				}
			}

			lastPos = currentPos;
		}
		else
		{
			twoPoints = true;
			lastPos = eventData.position;
		}
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		if (sourceItem != null)
		{
			sourceItem = AudioManager.Instance.StopSound(sourceItem);
		}

		if (!canDraw) { return; }
		if (isEndEraser) { return; }

		//关联镜头移动
		MoveCam.Instance.canUse = true;
		#region 退出的索引的改变

		startDraw = false;
		twoPoints = false;

		#endregion
	}

	/// <summary>
	/// 先将坐标转化为object的RectTransform本地坐标，再转化为图片的真实像素坐标
	/// </summary>
	private void CheckPoint(Vector3 pScreenPos)
	{
		Vector3 temp = Camera.main.ScreenToWorldPoint(pScreenPos);
		Vector3 posTemp = uiTex.gameObject.transform.InverseTransformPoint(temp);
		// The local origin is the texture's centre, so pixel x is local x + mWidth/2; only points
		// strictly inside the half-extents are painted.
		if (posTemp.x > -mWidth / 2 && posTemp.x < mWidth / 2 && posTemp.y > -mHeight / 2 && posTemp.y < mHeight / 2)
		{
			for (int i = (int)posTemp.x - brushSize; i < (int)posTemp.x + brushSize; i++)
			{
				for (int j = (int)posTemp.y - brushSize; j < (int)posTemp.y + brushSize; j++)
				{
					// Scans a square of side 2*brushSize and keeps the pixels within brushSize of
					// the centre; the checks below keep i in [-mWidth/2, mWidth/2) and j in the
					// same range for the height.
					if (Mathf.Pow(i - posTemp.x, 2) + Mathf.Pow(j - posTemp.y, 2) <= Mathf.Pow(brushSize, 2))
					{
						if ((i >= 0 || i >= -mWidth / 2) && (i <= 0 || i + mWidth / 2 < mWidth))
						{
							if ((j >= 0 || j >= -mHeight / 2) && (j <= 0 || j + mHeight / 2 < mHeight))
								MyTex.SetPixel(i + mWidth / 2, j + mHeight / 2, choosedColor);
						}
					}
				}
			}
			MyTex.Apply();
		}
	}

	private void OnDisable()
	{
		if (sourceItem != null)
		{
			sourceItem = AudioManager.Instance.StopSound(sourceItem);
		}
	}
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Links the child brush buttons to the child Paint canvas. Choosing a brush clears every
/// highlight; if painting is allowed, the chosen brush is highlighted and its size and color are
/// copied into Paint.
/// </summary>
public class MyPainter : MonoSingleton<MyPainter>
{
	private Paint _paint;
	public Paint Paint
	{
		get
		{
			if (_paint == null)
			{
				_paint = GetComponentInChildren<Paint>();
			}
			return _paint;
		}
	}

	private List<Brush> _brushes = new List<Brush>();
	public List<Brush> Brushes
	{
		get
		{
			// Filled on the first read; if there are no child brushes, the search runs again on
			// every read.
			if (_brushes.Count <= 0)
			{
				_brushes.AddRange(GetComponentsInChildren<Brush>());
			}
			return _brushes;
		}
	}

	public void ChooseBrush(Brush choosedBrush, bool canPaint)
	{
		for (int i = 0; i < Brushes.Count; i++)
		{
			Brushes[i].SetChoose(false);
		}

		Paint.canDraw = canPaint;
		if (canPaint)
		{
			//如果是选择了笔刷的话
			choosedBrush.SetChoose(true);
			Paint.brushSize = choosedBrush.brushSize;
			Paint.choosedColor = choosedBrush.color;
		}
	}
}

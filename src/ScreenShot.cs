using UnityEngine;
using UnityEngine.UI;

public class ScreenShot : MonoBehaviour
{
	//截取相机区域 如何实现：截取相机中的图像，相当于拍摄出来的物体，存储在Texture2D中，转化为Sprite
	public Texture2D CaptureCamera(Camera camera, Rect rect)
	{
		//创建一个不带深度缓冲区的RenderTexture。  
		// The camera's whole view, so that rect is read where it lies in it.
		RenderTexture rt = new RenderTexture(camera.pixelWidth, camera.pixelHeight, 0);

		//将target变量设置为新的RenderTexture。
		camera.targetTexture = rt;

		//手动渲染相机。如果相机的targetTexture不为null，它会被渲染到targetTexture指向的图像中。
		camera.Render();

		// 将当前激活的渲染纹理设置为给定值。
		RenderTexture.active = rt;

		//创建一个新的2D纹理RGB24格式。  
		Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);

		//从当前激活的渲染纹理读取像素矩形区到一个纹理。  
		screenShot.ReadPixels(rect, 0, 0);

		//提交一组像素到纹理中  
		screenShot.Apply();

		//好了，校正user相机的一些值  
		camera.targetTexture = null; //还原相机的渲染目标纹理  
		// Target and active texture are reset before the RenderTexture is destroyed.
		RenderTexture.active = null;//取消激活的渲染纹理  
		Destroy(rt);

		// The caller owns the returned texture.
		return screenShot;
	}
}

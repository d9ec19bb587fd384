/*
 * Saves the assigned RenderTexture to a PNG file, and reads an image file back into a Texture2D
 * through a coroutine that reports the result to a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
/// <summary>
/// 提供了获取屏幕画面或者Rendertexture并另存为图片的功能
/// </summary>
public class PicSaveRead : MonoSingleton<PicSaveRead>
{
    //通过该函数保存图片到本地  
    public RenderTexture renderTexture;
    public void SavePic(string path)
    {
        // ReadPixels copies from the active render texture, so it is set first and reset to null
        // at the end.
        RenderTexture.active = renderTexture;

        // Same size as the render texture, ARGB32, without mipmaps.
        Texture2D output = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.ARGB32, false);

        Rect rect = new Rect(0f, 0f, renderTexture.width, renderTexture.height);

        output.ReadPixels(rect, 0, 0);

        byte[] pngData = output.EncodeToPNG();

        // FileMode.Create overwrites any existing file at path.
        FileStream file = File.Open(path, FileMode.Create);
        file.Write(pngData, 0, pngData.Length);
        file.Flush();
        file.Close();
        // The temporary texture is freed once its PNG bytes are written.
        Destroy(output);
        RenderTexture.active = null;
    }



    /// <summary>
    /// 获取图片
    /// </summary>
    /// <param name="texture">可以用来初始化纹理变量</param>
    /// <param name="path"></param>
    /// <param name="readFinished"></param>
    public void ReadPic(Texture2D texture, string path, Action<Texture2D> readFinished)
    {
        // When the file is missing, the coroutine calls readFinished before ReadPic returns, since
        // it runs up to its first yield at once.
        StartCoroutine(Load(texture, path, readFinished));
    }
    IEnumerator Load(Texture2D texture, string path, Action<Texture2D> readFinished)
    {
        if (!File.Exists(path))
        {
            readFinished?.Invoke(texture);
        }
        else
        {
            using (WWW www = new WWW("file:///" + path))
            {
                yield return www;
                if (www != null && string.IsNullOrEmpty(www.error))
                {
                    // Only the local variable is replaced: the callback gets a new texture named
                    // after path, and the caller's texture object is not filled in.
                    texture = www.texture;
                    texture.name = path;
                    readFinished?.Invoke(texture);
                }
                else
                {
                    // A load error returns the passed-in texture unchanged, as a missing file does.
                    readFinished?.Invoke(texture);
                }
                www?.Dispose();
            }
        }
    }
}

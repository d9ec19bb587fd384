/*
 * Static helpers for Unity scenes: a click test for a sprite, a column test of a point against a
 * sprite, scene loading by name or index, and a check of the system language. Start and Update are
 * empty, so the component adds no per-frame work.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Util
{
    public class CommonUtil : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// sprite按钮
        /// </summary>
        public static bool SpriteBtn( SpriteRenderer sr)
        {
            // True only on the frame the left button goes down over the sprite, not while it is
            // held.
            if (Input.GetMouseButtonDown(0))
            {
                if (sr != null)
                {
                    Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // The z is replaced by the sprite's own z, so the bounds test depends only on
                    // the mouse x and y.
                    Vector3 pos1 = new Vector3(pos.x, pos.y, sr.transform.position.z);
                    if (sr.bounds.Contains(pos1))
                    {
                        return true;
                    }
                }
                else
                    Debug.LogError("你调用了精灵按钮，但是精灵参数为空，请检查，你是否传进了一个空的SpriteRender组件");

            }
            return false;
        }

        public static void ToScene(string SceneName)
        {
            SceneManager.LoadScene(SceneName);
        }
        public static void ToScene(int SceneIndex)
        {
            SceneManager.LoadScene(SceneIndex);
        }
        public static bool IsChinese()
        {
            var sLanguage = Application.systemLanguage.ToString();
            // Compares the SystemLanguage enum name, so any of the three Chinese values returns
            // true.
            if (sLanguage.CompareTo("ChineseSimplified") == 0 || sLanguage.CompareTo("ChineseTraditional") == 0 || sLanguage.CompareTo("Chinese") == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 一个是精灵，一个是三维世界某一点
        /// </summary>
        public static bool PointBoxSameColumn( SpriteRenderer SR,Vector3 Point)
        {
            // Takes the point's x with the sprite's y and z, so the result is true when the x lies
            // within the sprite's horizontal extent, whatever the point's y and z.
            Vector3 pos1 = new Vector3(Point.x, SR.transform.position.y, SR.transform.position.z);
            if (SR.bounds.Contains(pos1))
            {
                return true;
            }
            return false;
        }
        
    }
}

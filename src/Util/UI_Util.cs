/*
 * Static movement helpers meant to be called every frame; steps are scaled by Time.deltaTime, so
 * Speed is in world units per second. Start and Update are empty.
 */
using UnityEngine;

namespace Util
{
    public class UI_Util : MonoBehaviour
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
        /// 让某个物体以某个速度按某个方向匀速移动 持续型
        /// </summary>
        public static void Move(Transform Tf, float Speed, Direction direction)
        {
            // Translate defaults to the object's local space, so a rotated object moves along its
            // own axes.
            switch (direction)
            {
                case Direction.up:
                    Tf.Translate(Vector3.up * Speed * Time.deltaTime);
                    break;
                case Direction.down:
                    Tf.Translate(Vector3.down * Speed * Time.deltaTime);
                    break;
                case Direction.left:
                    Tf.Translate(Vector3.left * Speed * Time.deltaTime);
                    break;
                case Direction.right:
                    Tf.Translate(Vector3.right * Speed * Time.deltaTime);
                    break;

            }
        }

        /// <summary>
        /// 让某个物体沿着某个方向移动多少个距离
        /// </summary>
        public static void MoveOfDistance()
        {

        }
        /// <summary>
        /// 让某个物体以某个速度到某个指定点 浮动性 临界点
        /// </summary>
        public static void MoveToPiont(Transform Tf, Vector3 Pos, float Speed)
        {
            // MoveTowards never overshoots: at distance 0.5 with Speed 10 and a 0.1 s frame the
            // step is 1, so the object lands exactly on Pos.
            Tf.position = Vector3.MoveTowards(Tf.position, Pos, Speed * Time.deltaTime);
        }
    }
}

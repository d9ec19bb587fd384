/*
 * Lets the mouse drag a sprite: a left press inside its bounds starts a drag, each frame of the
 * drag places the object at the mouse world point plus offset, and release ends it.
 */
using UnityEngine;

namespace Util
{
    public class SpriteDrag : MonoBehaviour
    {
        private SpriteRenderer SR;
        public bool isDrag;
        
        public Vector2 offset;
        // Start is called before the first frame update
        void Start()
        {
            SR = GetComponent<SpriteRenderer>();
        }
    
        // Update is called once per frame
        void Update()
        {
            Vector2 mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                print(mPos);
                if(SR.bounds.Contains(new Vector3(mPos.x, mPos.y, transform.position.z)))
                {
                    isDrag = true;
                }
            }

            if (isDrag)
            {
                // The sum is a Vector2, so assigning it sets the object's z to 0.
                transform.position = mPos + offset;
            }
            if (Input.GetMouseButtonUp(0))
            {
                isDrag = false;
            }
        
        }
    }
}

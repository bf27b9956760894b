/*
 * Offers the same float properties as GoAdaptor, but as a component on the GameObject it controls,
 * so it is added to an object rather than built around one. Position and scale setters copy one
 * vector, edit one component and write it back. Rotation is read from the transform once and then
 * cached. Alpha goes through a UIWidget when there is one.
 */
using UnityEngine;

namespace DraraLio
{
    class GoAdaptorEx : MonoBehaviour
    {
        /// <summary>
        /// Boxed as object so that null can mean the rotation has not been read from the transform
        /// yet.
        /// </summary>
        private object m_rotation;
        
        public GoAdaptorEx()
        {
            
        }
        
        // Use this for initialization
        private void Start() 
        {
        
        }
        
        public float x{
            get{
                return gameObject.transform.localPosition.x;
            }
            set{
                Vector3 pos = gameObject.transform.localPosition;
                pos.x = value;
                gameObject.transform.localPosition = pos;
            }
        }
        
        public float y{
            get{
                return gameObject.transform.localPosition.y;
            }
            set{
                Vector3 pos = gameObject.transform.localPosition;
                pos.y = value;
                gameObject.transform.localPosition = pos;
            }
        }
        
        public float z{
            get{
                return gameObject.transform.localPosition.z;
            }
            set{
                Vector3 pos = gameObject.transform.localPosition;
                pos.z = value;
                gameObject.transform.localPosition = pos;
            }
        }

        public float scaleX
        {
            get
            {
                return gameObject.transform.localScale.x;
            }
            set
            {
                Vector3 newscale = gameObject.transform.localScale;
                newscale.x = value;
                gameObject.transform.localScale = newscale;
            }
        }

        public float scaleY
        {
            get
            {
                return gameObject.transform.localScale.y;
            }
            set
            {
                Vector3 newscale = gameObject.transform.localScale;
                newscale.y = value;
                gameObject.transform.localScale = newscale;
            }
        }

        /// <summary>
        /// Like GoAdaptor.scale, this sets X and Y only and reads back X.
        /// </summary>
        public float scale
        {
            get
            {
                return gameObject.transform.localScale.x;
            }
            set
            {
                Vector3 newscale = gameObject.transform.localScale;
                newscale.x = value;
                newscale.y = value;
                gameObject.transform.localScale = newscale;
            }
        }
        
        public float rotation
        {
            get
            {
                // The first read takes the transform's Z angle and caches it. Later reads return
                // the cache even if something else rotates the transform.
                if(m_rotation == null)
                {
                    float eulerZ = gameObject.transform.localEulerAngles.z;
					// localEulerAngles reports values from 0 to 360, so angles above 180 become
					// negative; for example, 270 reads as -90.
					if(eulerZ > 180f)
					{
						eulerZ -= 360f;
					}
                    m_rotation = eulerZ;
                }
                
                return (float)m_rotation;
            }
            set
            {
                m_rotation = value;

                // Only the Z Euler angle changes and X and Y are kept, unlike GoAdaptor.rotation,
                // which replaces the whole rotation.
                Vector3 newEuler = gameObject.transform.localEulerAngles;
                newEuler.z = value;
                gameObject.transform.localEulerAngles = newEuler;
            }
        }
        
        public float alpha
        {
            get
            {
                // With no UIWidget the getter returns 1 and the setter does nothing.
                UIWidget w = gameObject.GetComponent<UIWidget>();
                if(w != null)
                {
                    return w.alpha;
                }
                else
                {
                    return 1;
                }
            }
            set
            {
                UIWidget w = gameObject.GetComponent<UIWidget>();
                if(w != null)
                {
                    w.alpha = value;
                }
            }
        }
    }
}

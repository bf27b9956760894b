/*
 * Wraps a GameObject so its local position, scale, Z rotation and widget alpha can be read and
 * written as single float properties. Each position or scale setter copies the Vector3, changes
 * one component and assigns it back, because localPosition and localScale return copies. Rotation
 * is kept in a field and only written to the transform. Alpha goes through a UIWidget component
 * when there is one.
 */
using UnityEngine;

namespace DraraLio
{
    class GoAdaptor
    {
        private GameObject m_go;
        private float m_rotation;
        
        public GoAdaptor(GameObject go)
        {
            // A null GameObject fails here at construction rather than on the first property
            // access.
            if(go == null)
            {
                throw new System.Exception("goAdaptor src go is null!");
            }
            
            m_go = go;
            m_rotation = 0f;
        }

        public GameObject gameObject
        {
            get
            {
                return m_go;
            }
        }

        public float x
        {
            get
            {
                return m_go.transform.localPosition.x;
            }
            set
            {
                Vector3 pos = m_go.transform.localPosition;
                pos.x = value;
                m_go.transform.localPosition = pos;
            }
        }

        public float y
        {
            get
            {
                return m_go.transform.localPosition.y;
            }
            set
            {
                Vector3 pos = m_go.transform.localPosition;
                pos.y = value;
                m_go.transform.localPosition = pos;
            }
        }

        public float z
        {
            get
            {
                return m_go.transform.localPosition.z;
            }
            set
            {
                Vector3 pos = m_go.transform.localPosition;
                pos.z = value;
                m_go.transform.localPosition = pos;
            }
        }

        public float scaleX
        {
            get
            {
                return m_go.transform.localScale.x;
            }
            set
            {
                Vector3 newscale = m_go.transform.localScale;
                newscale.x = value;
                m_go.transform.localScale = newscale;
            }
        }

        public float scaleY
        {
            get
            {
                return m_go.transform.localScale.y;
            }
            set
            {
                Vector3 newscale = m_go.transform.localScale;
                newscale.y = value;
                m_go.transform.localScale = newscale;
            }
        }

        /// <summary>
        /// Sets X and Y to the same value and leaves Z unchanged. The getter reports only X, so a
        /// non-uniform scale reads as its X value.
        /// </summary>
        public float scale
        {
            get
            {
                return m_go.transform.localScale.x;
            }
            set
            {
                Vector3 newscale = m_go.transform.localScale;
                newscale.x = value;
                newscale.y = value;
                m_go.transform.localScale = newscale;
            }
        }

        /// <summary>
        /// The getter returns the last value set, starting at 0, not the transform's actual
        /// rotation.
        /// </summary>
        public float rotation
        {
            get
            {
                return m_rotation;
            }
            set
            {
                m_rotation = value;
                // Replaces the whole local rotation with a Z-only one, so any X or Y rotation on
                // the transform is cleared.
                Quaternion qua = Quaternion.Euler(0 , 0 ,m_rotation);
                m_go.transform.localRotation = qua;
            }
        }

        /// <summary>
        /// With no UIWidget on the object the getter returns 1 and the setter does nothing, so
        /// alpha still reads 1 after being set.
        /// </summary>
        public float alpha
        {
            get
            {
                UIWidget w = m_go.GetComponent<UIWidget>();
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
                UIWidget w = m_go.GetComponent<UIWidget>();
                if(w != null)
                {
                    w.alpha = value;
                }
            }
        }
    }
}

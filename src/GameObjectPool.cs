/*
 * Pre-builds m_quantity inactive clones of m_prefab in Start and lends them out. GetInstance takes
 * from the front of m_available, while ReturnInstance and ReturnAll put clones back and deactivate
 * them. m_all keeps every clone, so only objects this pool made can be returned.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectPool : MonoBehaviour
{
    public GameObject m_prefab = null;
    public bool m_isDeleteOriginalPrefab = false;
    public int m_quantity = 10;

    public List<GameObject> m_available = new List<GameObject>();
    public List<GameObject> m_all = new List<GameObject>();

    public bool IsInUse(GameObject obj)
    {
        return m_available.Contains(obj);
    }
    #region MonoBehaviour implementation
    void Start()
    {
        for (int index = 0; index < m_quantity; index++)
        {
            GameObject instance = Instantiate(m_prefab);
            instance.transform.parent = this.gameObject.transform;
            instance.AddComponent<PooledGameObject>().m_pool = this;
            instance.SetActive(false);
            m_available.Add(instance);
            m_all.Add(instance);
        }
        if (m_isDeleteOriginalPrefab)
        {
            Destroy(m_prefab);
            m_prefab = null;
        }
    }

    #endregion // MonoBehaviour implementation

    public GameObject GetInstance()
    {
        // With nothing free this returns null, since the pool never grows, and the clone comes out
        // still inactive.
        if (m_available.Count > 0)
        {            
            GameObject instance = m_available[0];
            m_available.RemoveAt(0);
            return instance;
        }
        return null;
    }

    public void ReturnInstance(GameObject instance)
    {
        if (m_all.Contains(instance) && !m_available.Contains(instance))
        {
            // Adding before deactivating means an OnDisable handler that calls back in here finds
            // the object already available and adds nothing twice.
            m_available.Add(instance);            
            instance.SetActive(false);
        }
    }

    public void ReturnAll()
    {
        foreach (GameObject obj in m_all)
        {
            ReturnInstance(obj);
        }
    }

    #region MonoBehaviour implementation
    void Update()
    {

    }

    #endregion // MonoBehaviour implementation
}

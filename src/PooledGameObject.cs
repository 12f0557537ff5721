/*
 * Lets a pooled clone hand itself back to the pool that made it; ReturnToPool returns false when
 * no pool was assigned.
 */
using UnityEngine;

public class PooledGameObject : MonoBehaviour
{
    public GameObjectPool m_pool = null;

    public bool ReturnToPool()
    {
        if (m_pool == null)
        {
            return false;
        }
        m_pool.ReturnInstance(this.gameObject);
        return true;
    }
    #region MonoBehaviour implementation
    void Start()
    {

    }
    void Update()
    {

    }

    #endregion // MonoBehaviour implementation
}

/*
 * Sends its object back to its pool whenever the object is disabled, and does nothing if the
 * object has no PooledGameObject component.
 */
using UnityEngine;

public class ReturnToPoolOnDisable : MonoBehaviour
{
    #region MonoBehaviour implementation
    public void OnDisable()
    {
        PooledGameObject pooledGameObject = this.gameObject.GetComponent<PooledGameObject>();
        if (pooledGameObject != null)
        {
            pooledGameObject.ReturnToPool();
        }
    }

    void Start()
    {

    }
    void Update()
    {

    }

    #endregion // MonoBehaviour implementation
}

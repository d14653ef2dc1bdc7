using System.Collections.Generic;
using DrabeNex;

using UnityEngine;


/*!
 * \class ScrollCotentsPoolMgr
 *
 * \brief GameObject를 생성하고 재사용 관리.
 *
 */
[AddComponentMenu("")]
[DisallowMultipleComponent]
public class ScrollCotentsPoolMgr : MonoBehaviour
{
    /// <summary>
    /// Keyed by prefab name. The prefabs are children of this object.
    /// </summary>
    private Dictionary<string, Pool> poolDict = new Dictionary<string, Pool>();

    /*!
     * 
     * \brief poolName은 prefab의 이름. size는 pool의 초기 크기.
     *
     *
     * 
     * \return
     */
    public void InitPool(string poolName, int size, PoolInflationType type = PoolInflationType.DOUBLE)
    {
        // A repeated init for the same name is ignored, keeping the first size and inflation type.
        if (poolDict.ContainsKey(poolName))
        {
            return;
        }

        Transform prefabTransform = transform.Find(poolName);
        GameObject prefab = prefabTransform != null ? prefabTransform.gameObject : null;

        if (prefab == null)
        {
            Debug.LogError("[ResourceManager] Invalide prefab name for pooling :" + poolName);
            return;
        }

        poolDict[poolName] = new Pool(poolName, prefab, this.gameObject, size, type);

        return;
    }

    /*!
     * 
     * \brief poolName에 해당하는 pool에서 객체를 가져온다.
     *          pool의 크기가 모자를 경우 autoInit의 수만 큼 새로 생성한다.
     *
     * 
     * \returns
     */
    public GameObject GetObjectFromPool(string poolName, bool autoActive = true, int autoCreate = 0)
    {
        GameObject go = null;

        // 인스펙터상에서 생성되지 않은 pool이라면 생성한다.
        if (!poolDict.ContainsKey(poolName) && autoCreate > 0)
        {
            // An unknown pool is created only when autoCreate is positive, and it then grows by
            // increment. Otherwise null is returned.
            InitPool(poolName, autoCreate, PoolInflationType.INCREMENT);
        }

        if (poolDict.ContainsKey(poolName))
        {
            Pool pool = poolDict[poolName];

            go = pool.NextAvailableObject(autoActive);
        }

        return go;
    }

    /*!
     * 
     * \brief go에 PoolObject가 없거나 대응되는 pool이 없으면 아무것도 하지 않는다.
     *
     * 
     * \returns
     */
    public void ReturnObjectToPool(GameObject go)
    {
        PoolObject po = go.GetComponent<PoolObject>();

        if (po == null)
        {
        }
        else
        {
            Pool pool = null;

            if (poolDict.TryGetValue(po.poolName, out pool))
            {
                pool.ReturnObjectToPool(po);
            }
        }

        return;
    }

    public void ReturnTransformToPool(Transform t)
    {
        if (t == null)
        {
            return;
        }

        // Deactivated and detached before being returned, so a pooled object never stays under its
        // old parent.
        t.gameObject.SetActive(false);
        t.SetParent(null, false);

        ReturnObjectToPool(t.gameObject);
    }
}

/*
 * Keeps reusable copies of one prefab, inactive under a root object. The constructor makes
 * initialCount copies; NextAvailableObject pops the most recently returned copy, growing the pool
 * first when none is free, and ReturnObjectToPool deactivates a copy, reparents it to the root and
 * pushes it again. Each copy carries a PoolObject tagged with the pool name and an isPooled flag,
 * and totalCount counts every copy ever made and never falls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DrabeNex
{
    /// <summary>
    /// Inactive copies of one prefab kept under a root. When none is left the pool grows by one
    /// (INCREMENT) or by its whole size (DOUBLE).
    /// </summary>
    public class Pool
    {
        private string poolName;
        private GameObject prefab;
        private GameObject root;
        private PoolInflationType inflationType;
        private int totalCount;

        private Stack<PoolObject> availableObjects = new Stack<PoolObject>();

        public Pool(string poolName, GameObject prefab, GameObject root, int initialCount, PoolInflationType type)
        {
            this.poolName = poolName;
            this.prefab = prefab;
            this.root = root;
            this.inflationType = type;

            AddObjectsToPool(initialCount);
        }

        private void AddObjectsToPool(int count)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject go = Object.Instantiate(prefab, root.transform);
                PoolObject po = go.GetComponent<PoolObject>();
                if (po == null)
                {
                    po = go.AddComponent<PoolObject>();
                }
                po.poolName = poolName;
                AddObjectToPool(po);
                totalCount++;
            }
        }

        private void AddObjectToPool(PoolObject po)
        {
            po.gameObject.SetActive(false);
            po.transform.SetParent(root.transform, false);
            po.isPooled = true;
            availableObjects.Push(po);
        }

        public GameObject NextAvailableObject(bool autoActive)
        {
            if (availableObjects.Count == 0)
            {
                // DOUBLE adds as many as already exist: a pool of 4 with none free grows to 8; a
                // pool built with 0 adds 1, because adding none would leave Pop with an empty
                // stack.
                AddObjectsToPool(inflationType == PoolInflationType.INCREMENT || totalCount == 0 ? 1 : totalCount);
            }

            PoolObject po = availableObjects.Pop();
            po.isPooled = false;
            if (autoActive)
            {
                po.gameObject.SetActive(true);
            }
            return po.gameObject;
        }

        public void ReturnObjectToPool(PoolObject po)
        {
            // A second return of the same copy is refused, so it cannot sit in the stack twice and
            // be handed to two callers.
            if (po.isPooled)
            {
                Debug.LogWarning(po.gameObject.name + " is already in pool " + poolName);
                return;
            }
            AddObjectToPool(po);
        }
    }
}

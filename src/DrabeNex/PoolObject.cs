/*
 * Tags a GameObject with a pool name and an isPooled flag.
 */
using UnityEngine;

namespace DrabeNex
{
    public class PoolObject : MonoBehaviour
    {
        public string poolName;
        public bool isPooled;
    }
}

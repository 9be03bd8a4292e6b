// Stand-in for the MoreMountains tools package (Asset Store): the singleton and the object pool.
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.Tools
{
    // Instance finds the live one, or makes a new object that carries it.
    public class PersistentSingleton<T> : MonoBehaviour where T : Component
    {
        static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null) _instance = FindObjectOfType<T>();
                if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return _instance;
            }
        }
    }

    // Hands out inactive copies of GameObjectToPool, making more when all are in use.
    public class SimpleObjectPooler : MonoBehaviour
    {
        [HideInInspector]
        public GameObject GameObjectToPool;
        List<GameObject> pool = new List<GameObject>();

        public void Init() { Clean(); }

        public GameObject GetPooledGameObject()
        {
            foreach (var g in pool)
            {
                if (g && !g.activeSelf) return g;
            }
            var copy = Instantiate(GameObjectToPool);
            copy.SetActive(false);
            pool.Add(copy);
            return copy;
        }

        public void Clean()
        {
            foreach (var g in pool) Destroy(g);
            pool.Clear();
        }
    }
}

namespace MoreMountains.MiniJam
{
    // The namespace only: the game imports it.
    public static class MiniJam { }
}

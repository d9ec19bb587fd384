/*
 * Reuses GameObjects instead of making new ones. MyDestory deactivates an object and files it in a
 * list under its key. CreateObject takes the oldest idle object with that key, or instantiates the
 * prefab if there is none. The keys map remembers each object's key, so an object goes back to the
 * list it came from.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按名字（或给定的key）存放用完的物体，下次创建时先拿闲置的
/// </summary>
public class GameObjectPool : MonoSingleton<GameObjectPool>
{
    private Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// A clone is named after its prefab with (Clone) added. Without this map, a pooled clone of
    /// prefab Ball would go back under Ball(Clone) and never be reused for Ball.
    /// </summary>
    private Dictionary<GameObject, string> keys = new Dictionary<GameObject, string>();

    public GameObject CreateObject(GameObject prefab, Vector3 pos, Transform parent = null)
    {
        return CreateObject(prefab.name, prefab, pos, Quaternion.identity, parent);
    }

    public GameObject CreateObject(string key, GameObject prefab, Vector3 pos)
    {
        return CreateObject(key, prefab, pos, Quaternion.identity);
    }

    public GameObject CreateObject(string key, GameObject prefab, Vector3 pos, Quaternion rotation, Transform parent = null)
    {
        GameObject obj = null;
        if (pool.TryGetValue(key, out var idle))
        {
            // Objects destroyed while they waited in the pool are dropped.
            idle.RemoveAll(item => item == null);
            if (idle.Count > 0)
            {
                obj = idle[0];
                idle.RemoveAt(0);
            }
        }
        if (obj == null)
        {
            obj = Instantiate(prefab);
            keys[obj] = key;
        }
        obj.transform.SetParent(parent);
        obj.transform.position = pos;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// 回收：隐藏并留着下次用
    /// </summary>
    public void MyDestory(GameObject obj)
    {
        if (!keys.TryGetValue(obj, out var key))
        {
            // An object this pool never created is filed under its current name.
            key = obj.name;
            keys[obj] = key;
        }
        if (!pool.ContainsKey(key))
        {
            pool.Add(key, new List<GameObject>());
        }
        obj.SetActive(false);
        // If the same object is recycled twice, it keeps a single entry, so it can't be handed out
        // twice.
        if (!pool[key].Contains(obj))
        {
            pool[key].Add(obj);
        }
    }
}

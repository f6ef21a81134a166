/*
 * Spawn instantiates a new copy at the given pose and activates it, even if the prefab was saved
 * inactive.
 */
using UnityEngine;

public static class ObjectPool
{
    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject obj = Object.Instantiate(prefab, position, rotation);
        obj.SetActive(true);
        return obj;
    }
}

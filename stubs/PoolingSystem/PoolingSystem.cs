// Stand-in for the Advanced Pooling System's PoolingSystem component: a real pool of prefab copies found by the prefab's name.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PoolingSystem : MonoBehaviour
{
    [Serializable]
    public class PoolingItems
    {
        public GameObject prefab;
        public int amount;
    }

    public static PoolingSystem Instance;
    public PoolingItems[] poolingItems = new PoolingItems[0];

    readonly Dictionary<string, List<GameObject>> pooled = new Dictionary<string, List<GameObject>>();

    static PoolingSystem() => Host.HostReset += () => Instance = null;

    void Awake()
    {
        Instance = this;
        foreach (var item in poolingItems)
        {
            if (item?.prefab == null) continue;
            for (int i = 0; i < item.amount; i++)
            {
                var copy = Copy(item.prefab, transform.position, Quaternion.identity, transform);
                copy.SetActive(false);
            }
        }
    }

    GameObject Copy(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent)
    {
        var copy = parent != null ? Instantiate(prefab, position, rotation, parent) : Instantiate(prefab, position, rotation);
        if (!pooled.TryGetValue(prefab.name, out var list)) pooled[prefab.name] = list = new List<GameObject>();
        list.Add(copy);
        return copy;
    }

    public GameObject InstantiateAPS(string itemName, Vector3 itemPosition, Quaternion itemRotation, GameObject myParent = null)
    {
        if (pooled.TryGetValue(itemName, out var list))
        {
            list.RemoveAll(o => o == null);
            var free = list.Find(o => !o.activeSelf);
            if (free != null)
            {
                free.transform.SetParent(myParent != null ? myParent.transform : null);
                free.transform.position = itemPosition;
                free.transform.rotation = itemRotation;
                free.SetActive(true);
                return free;
            }
        }
        var item = Array.Find(poolingItems, i => i?.prefab != null && i.prefab.name == itemName);
        if (item == null) { Debug.LogWarning("PoolingSystem: there is no pooling item named " + itemName); return null; }
        return Copy(item.prefab, itemPosition, itemRotation, myParent != null ? myParent.transform : null);
    }

    public static void DestroyAPS(GameObject myObject)
    {
        if (myObject != null) myObject.SetActive(false);
    }

    public static void PlayEffect(GameObject particleEffect, int particlesAmount)
    {
        var ps = particleEffect != null ? particleEffect.GetComponent<ParticleSystem>() : null;
        if (ps != null) ps.Emit(particlesAmount);
    }

    public static void PlaySound(GameObject soundSource)
    {
        var source = soundSource != null ? soundSource.GetComponent<AudioSource>() : null;
        if (source != null) source.Play();
    }
}

using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoSingleton<ObjectPool>
{
    private Dictionary<string, Queue<GameObject>> poolDic = new Dictionary<string, Queue<GameObject>>();

    /// <summary>
    /// 生成count个prefab的复制放进名为poolName的池，复制挂在名为parentName的物体下，等待时的激活状态为isActive
    /// </summary>
    public void InstantiatePool(string poolName, GameObject prefab, int count, string parentName, bool isActive)
    {
        Transform parent = new GameObject(parentName).transform;
        parent.SetParent(transform);
        Queue<GameObject> pool = new Queue<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Instantiate(prefab, parent);
            obj.SetActive(isActive);
            pool.Enqueue(obj);
        }
        poolDic.Add(poolName, pool);
    }

    public GameObject GetObjectFormPool(string poolName, Vector3 pos)
    {
        GameObject obj = poolDic[poolName].Dequeue();
        obj.transform.position = pos;
        obj.SetActive(true);
        obj.GetComponent<IReusable>().OnSpawn();
        return obj;
    }

    public void ReturnObjectToPool(string poolName, GameObject obj)
    {
        obj.SetActive(false);
        obj.GetComponent<IReusable>().OnUnSpawn();
        poolDic[poolName].Enqueue(obj);
    }
}

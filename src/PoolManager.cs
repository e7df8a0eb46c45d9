/*
 * Awake loads six item prefabs from Resources/Prefabs and creates a pool of 30 for each. Each pool
 * is keyed by the same names Item uses through itemType.
 */
using UnityEngine;

public class PoolManager : MonoSingleton<PoolManager>
{
    private GameObject PS5_prefabs;
    private GameObject Switch_prefabs;
    private GameObject FC_prefabs;
    private GameObject Milk_prefabs;
    private GameObject Bread_prefabs;
    private GameObject Beer_prefabs;

    public override void Awake()
    {
        PS5_prefabs = Resources.Load<GameObject>("Prefabs/PS5");
        Switch_prefabs = Resources.Load<GameObject>("Prefabs/Switch");
        FC_prefabs = Resources.Load<GameObject>("Prefabs/FC");
        Milk_prefabs = Resources.Load<GameObject>("Prefabs/Milk");
        Bread_prefabs = Resources.Load<GameObject>("Prefabs/Bread");
        Beer_prefabs = Resources.Load<GameObject>("Prefabs/Beer");
        // Building the pools in Awake means they exist before any scene object's Start runs. If a
        // prefab path is missing, Resources.Load returns null for that pool.
        ObjectPool.GetInstance().InstantiatePool("PS5", PS5_prefabs, 30, "PS5", false);
        ObjectPool.GetInstance().InstantiatePool("Switch", Switch_prefabs, 30, "Switch", false);
        ObjectPool.GetInstance().InstantiatePool("FC", FC_prefabs, 30, "FC", false);
        ObjectPool.GetInstance().InstantiatePool("Milk", Milk_prefabs, 30, "Milk", false);
        ObjectPool.GetInstance().InstantiatePool("Bread", Bread_prefabs, 30, "Bread", false);
        ObjectPool.GetInstance().InstantiatePool("Beer", Beer_prefabs, 30, "Beer", false);
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}

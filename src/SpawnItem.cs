/*
 * Item spawner at a spawn point. At start it collects the children of SpawnPos and puts one random
 * pooled item on each, tagging the item with this transform and counting it. The count only rises
 * here; while it is zero or below, a timer runs and after spawnNextItemTime seconds refills every
 * position. Each frame the top sprite is drawn behind or in front of the player by height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//挂在刷新点

public class SpawnItem : MonoBehaviour
{
    SpriteRenderer up_Sprite;

    List<Transform> spawnPosList = new List<Transform>();
    public int itemCurrentNum;//了解刷怪情况

    public float spawnNextItemTime;
    float spawnNextItemTimer;
    void Start()
    {
        up_Sprite = transform.Find("UpSprite").GetComponent<SpriteRenderer>();
        //从孩子节点中拿到所有的刷出点
        for(int i = 0; i < transform.Find("SpawnPos").childCount; i++)
        {
            spawnPosList.Add(transform.Find("SpawnPos").GetChild(i));
        }
        //刚开始的时候就可以刷一波怪
        SpawnItems();
    }

    public void SpawnItems()
    {
        //在所有的专门作为刷怪点的孩子的位置上刷出怪物
        for(int i=0;i< spawnPosList.Count; i++)
        {
            SpawnOneItem(spawnPosList[i].position);
        }
    }
    public void SpawnOneItem(Vector3 pos)
    {
        //要刷出的物体
        int rnd = UnityEngine.Random.Range(0, 6);
        string str = "";
        switch ((ItemType)rnd)
        {
            case ItemType.PS5:
                str = "PS5";
                break;
            case ItemType.Switch:
                str = "Switch";
                break;
            case ItemType.FC:
                str = "FC";
                break;
            case ItemType.Beer:
                str = "Beer";
                break;
            case ItemType.Bread:
                str = "Bread";
                break;
            case ItemType.Milk:
                str = "Milk";
                break;
        }
        GameObject obj = ObjectPool.GetInstance().GetObjectFormPool(str, pos);
        obj.GetComponent<Item>().father = transform;
        itemCurrentNum++;
    }

    private void Update()
    {
        Chance_UP_Renderer();
        //如果散落的物体少于等于0
        if(itemCurrentNum <= 0)
        {
            // The timer only advances while the spawner is empty and restarts from zero after each
            // refill.
            spawnNextItemTimer += Time.deltaTime;
            if (spawnNextItemTimer >= spawnNextItemTime)
            {
                SpawnItems();
                spawnNextItemTimer = 0f;
            }
        }
    }

    /// <summary>
    /// 散落的物品与玩家形成层次
    /// </summary>
    public void Chance_UP_Renderer()
    {
        if (transform.position.y >= GameManager.GetInstance().player.transform.position.y)
        {
            up_Sprite.sortingLayerName = "Back";
        }
        else
        {
            up_Sprite.sortingLayerName = "Front";
        }
    }
}

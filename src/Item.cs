/*
 * A pooled pickup. ReturnSelf sends it back to the pool named by its itemType and adds its score
 * to the player. OnUnSpawn lowers the item count on its father's SpawnItem.
 */
using UnityEngine;

public class Item : MonoBehaviour, IReusable
{
    public float weight;
    public int score;
    public ItemType itemType;
    public Transform father;

    private void Start()
    {
        
    }

    private void Update()
    {
        Chance_UP_Renderer();
    }

    public void OnSpawn()
    {

    }

    public void OnUnSpawn()
    {
        
        father.GetComponent<SpawnItem>().itemCurrentNum--;
    }

    public void ReturnSelf()
    {
        //回收  
        ObjectPool.GetInstance().ReturnObjectToPool(itemType.ToString(),this.gameObject);
        GameManager.GetInstance().player.GetItem(score);
    }

    public void Chance_UP_Renderer()
    {
        // A father at or above the player's y draws the item behind the player, and a lower one
        // draws it in front.
        if(father.transform.position.y>=GameManager.GetInstance().player.transform.position.y)
        {
            
            GetComponent<SpriteRenderer>().sortingLayerName = "ItemBack";
        }
        else
        {
            GetComponent<SpriteRenderer>().sortingLayerName = "ItemFront";
        }
    }
}

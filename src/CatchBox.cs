/*
 * Returns any collider tagged Item that enters this trigger, which also credits its score.
 */
using UnityEngine;

public class CatchBox : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag=="Item")
        {
            collision.GetComponent<Item>().ReturnSelf();
        }
    }
}

/*
 * Update reads joystick input into h and v, and FixedUpdate turns them into velocity. Items come
 * from the pickup path through GetItem. GetDamage disables the collider and starts an endless
 * coroutine that spins and pushes the player and calls GameOver once after dieTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMoveMent : MonoBehaviour
{
    private Animator anim;
    public Rigidbody2D rb;
    private SpriteRenderer sr;
    private Collider2D coll;
    public Joystick joy;
    public bool isStop;
    private bool isGameOver;

    public float speed;
    public float score;
    public Vector2 move;
    private float v;
    private float h;
    public float dieTime;
    private float dieTimer;
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        coll = GetComponentInChildren<Collider2D>();
        anim = GetComponentInChildren<Animator>();
        sr = GetComponentInChildren<SpriteRenderer>();
    }

    private void Update()
    {
        // While stopped, input is no longer read, but FixedUpdate keeps applying the last h and v.
        if(isStop)
        {
            return;
        }
        if (joy != null)
        {
            v = joy.Vertical;
            h = joy.Horizontal;
            
        }
        if(Input.GetKeyDown(KeyCode.K))
        {
            CatchItem();
        }
        AnimationSwitch();
        SwitchDir();
    }

    /// <summary>
    /// Adds the item value and refreshes GamePanel, so that panel must be open.
    /// </summary>
    public void GetItem(float fortune)
    {
        score += fortune;
        UIManager.GetInstance().GetPanel<GamePanel>("GamePanel").UpdateUI();
    }

    public void FixedUpdate()
    {
        // For example, speed 300 with fixedDeltaTime 0.02 and h 1 gives 6 units/s.
        move.x = speed*Time.fixedDeltaTime*h;
        move.y = speed*Time.fixedDeltaTime*v;
        rb.velocity=move;
    }

    public void AnimationSwitch()
    {
        if (Mathf.Abs(v) >= 0.1f || Mathf.Abs(h) >= 0.1f)
        {          
            anim.SetBool("walk", true);
        }
        else
        {
            anim.SetBool("walk", false);
        }
    }

    public void CatchItem()
    {
        anim.SetTrigger("catch");
    }

    public void GetDamage(Vector3 pos)
    {
        coll.enabled = false;
        StartCoroutine(GetDamageEffect(pos));
             
    }

    private IEnumerator GetDamageEffect(Vector3 pos)
    {
        AudioMgr.GetInstance().PlaySound("拳击音效", false);
        isStop = true;
        Vector3 dir=(this.transform.position-pos).normalized;
        sr.sortingLayerName = "BatManFront";
        // Runs until the object is gone. isGameOver makes GameOver fire once, after dieTimer
        // reaches dieTime.
        while (true)
        {
            dieTimer += Time.deltaTime;
            this.transform.Rotate(Vector3.forward, Time.deltaTime*300);
            rb.AddForce(dir*200);
            if(dieTimer>=dieTime&&!isGameOver)
            {
                GameManager.GetInstance().GameOver();
                isGameOver = true;
            }
            yield return 0;
        }
    }


    public void SwitchDir()
    {
        // Input between 0 and 0.1 keeps the current facing.
        if(h>0.1f)
        {
            sr.flipX = false;
        }
        else if(h<0)
        {
            sr.flipX = true;
        }
    }
}

/*
 * Runs the enemy's behaviour as a state machine stepped once per frame in Update. It loops Back to
 * Rest, then to Go or FakeGo, then to StandAndWatch or FakeStand, and then back again. From
 * StandAndWatch it switches to Attack if the player is moving once the reaction delay has run out.
 * Start reads the waypoints from children of the GameManager object. The isRandom flags make each
 * random target or timer be drawn once per visit, and other states clear them. Attack ends in
 * Attack(), which hurts the player and parks the machine in None, where nothing happens.
 */
using UnityEngine;

public class BatMan : MonoBehaviour
{
    private Animator anim;
    // 接近的概率
    public float goChance;
    /// <summary>
    /// Compared with Random.Range(0,100), which gives 0 to 99, using &lt;=, so 0 still passes 1
    /// roll in 100 and 99 or more always passes.
    /// </summary>
    public float fakeStandToGoChance;
    /// <summary>
    /// Counts down only while in StandAndWatch, and is reset to reactionTime in Back and after an
    /// attack starts.
    /// </summary>
    private float reactionTimer;
    /// <summary>
    /// GameManager lowers this by 0.1 at each difficulty step.
    /// </summary>
    public float reactionTime = 0.2f;
    // 速度
    public float goSpeed;
    public float backTime; //后退时间
    public float standMaxTime;//最大站的时间
    public float standMinTime; //最小站的时间
    public float restMaxTime;//最大休息时间
    public float restMinTime; //最小休息时间
    private float restTime;
    /// <summary>
    /// Shared by StandAndWatch and FakeStand. Go and Back clear isRandomStandTime so that each
    /// stand draws a new time.
    /// </summary>
    private float standTime;
    public BatManState state;
    private Vector3 targetPos;

    private Vector3 standPos;
    private Vector3 BackPos1;
    private Vector3 BackPos2;
    private Vector3 FakePos1;
    private Vector3 FakePos2;

    private bool isRandomRestTime;
    private bool isRandomStandTime;
    private bool isRandomBackPos;
    private bool isRandomFakePos;

    private void Start()
    {
        // Starting in Back makes the first frame set reactionTimer and pick a retreat point.
        state=BatManState.Back;
        anim = GetComponentInChildren<Animator>();
        // Transform.Find returns null if the child is missing, and reading .position then throws,
        // so all five points must be children of the GameManager object.
        BackPos1 = GameManager.GetInstance().transform.Find("BatManBackPos").position;
        BackPos2 = GameManager.GetInstance().transform.Find("BatManBackPos2").position;
        FakePos1 = GameManager.GetInstance().transform.Find("BatManFakePos1").position;
        FakePos2 = GameManager.GetInstance().transform.Find("BatManFakePos2").position;
        standPos = GameManager.GetInstance().transform.Find("BatManStandPos").position;
    }

    private void Update()
    {
        switch(state)
        {
            case BatManState.Go:
                // Clearing the flag here makes StandAndWatch draw a fresh stand time.
                isRandomStandTime = false;
                targetPos=standPos;                
                // The target counts as reached within 0.1 units.
                if (Vector3.Distance(this.transform.position,targetPos)>=0.1f)
                {
                    MoveToTarget();
                }
                else
                {
                    state = BatManState.StandAndWatch;//改变状态机
                }
                break;
            case BatManState.FakeGo:
                if(!isRandomFakePos)
                {
                    // Rolls 51 to 99 (49 of 100) choose FakePos1, and rolls 0 to 50 (51 of 100)
                    // choose FakePos2.
                    if(Random.Range(0,100)>50)
                    {
                        targetPos = FakePos1;
                    }
                    else
                    {
                        targetPos = FakePos2;
                    }
                    isRandomFakePos = true;
                }
                if (Vector3.Distance(this.transform.position, targetPos) >= 0.1f)
                {
                    MoveToTarget();
                }
                else
                {
                    state = BatManState.FakeStand;//改变状态机
                }
                break;
            case BatManState.StandAndWatch:
                
                anim.SetBool("walk",false);
                //等待一段时间
                if (!isRandomStandTime)
                {
                    standTime = Random.Range(standMinTime, standMaxTime);
                    isRandomStandTime = true;
                }
                // If time runs out on the same frame the attack check passes, the later assignment
                // to Attack wins over Back.
                standTime -= Time.deltaTime;
                if(standTime<=0f)
                {
                    state = BatManState.Back;
                }
                //暗中观察主角
                isRandomFakePos = false;
                //击中玩家
                reactionTimer -= Time.deltaTime;

                // Attack is only possible after reactionTimer reaches zero and only while the
                // player's Rigidbody2D moves at 0.1 units/s or more, so standing still avoids it.
                if(reactionTimer<=0f&& GameManager.GetInstance().player.GetComponent<Rigidbody2D>().velocity.magnitude >=0.1f)
                {
                    state = BatManState.Attack;
                    reactionTimer=reactionTime;
                }
                
                break;
            case BatManState.FakeStand://假
                
                anim.SetBool("walk", false);
                //等待一段时间
                if (!isRandomStandTime)
                {
                    standTime = Random.Range(standMinTime, standMaxTime);
                    isRandomStandTime = true;
                }
                standTime -= Time.deltaTime;
                if (standTime <= 0f)
                {
                    // When the fake stand ends, a roll at or under fakeStandToGoChance turns into
                    // a real approach, otherwise the enemy retreats.
                    if (Random.Range(0,100)<=fakeStandToGoChance)
                    {
                        state = BatManState.Go;
                        Debug.Log(11111111111);
                    }
                    else
                    {
                        state = BatManState.Back;
                    }
                }               
                isRandomFakePos = false;
                break;
            case BatManState.Back:               
                isRandomStandTime = false;
                reactionTimer = reactionTime;
                //回到某个地方
                if (!isRandomBackPos)
                {
                    if (Random.Range(0, 100) > 50)
                    {
                        targetPos = BackPos1;
                    }
                    else
                    {
                        targetPos = BackPos2;
                    }
                    isRandomBackPos = true;
                }
                if (Vector3.Distance(this.transform.position, targetPos) >= 0.1f)
                {

                    MoveToTarget();
                }
                else
                {
                    state = BatManState.Rest;//改变状态机
                }
                break;
            case BatManState.Rest:
               
                // Lets the next Back pick a retreat point again.
                isRandomBackPos = false;
                anim.SetBool("walk", false);
                //休息一段时间
                if (!isRandomRestTime)
                {
                    restTime = Random.Range(restMinTime, restMaxTime);
                    isRandomRestTime = true;
                }
                restTime -= Time.deltaTime;
                if (restTime<=0)
                {
                    //概率判断，要袭击还是进入伪袭击
                    if(Random.Range(0,100)<=goChance)
                    {
                        state = BatManState.Go;
                    }
                    else
                    {
                        state = BatManState.FakeGo;
                    }                  
                    // Cleared only on leaving Rest, so the rest time is drawn once per rest.
                    isRandomRestTime = false;
                }
                break;
            case BatManState.Attack:
                //往玩家方向移动
                GetComponentInChildren<SpriteRenderer>().sortingLayerName = "BatManFront";
                targetPos = GameManager.GetInstance().player.transform.position;
                // goSpeed stays 6 from now on, and GameManager's later +0.2 steps add to that.
                goSpeed = 6;
                // Stops 0.6 units from the player and plays the attack clip. Damage lands once the
                // layer 0 state named Attack has passed one full play (normalizedTime > 1).
                if (Vector3.Distance(this.transform.position, targetPos) >= 0.6f)
                {             
                    MoveToTarget();
                }
                else
                {
                    anim.SetBool("Attack", true);
                    AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);
                    if (stateInfo.normalizedTime>1f&&stateInfo.IsName("Attack"))
                    {
                        Attack();
                    }
                }                
                break;
            case BatManState.None:

                break;
        }
    }

    /// <summary>
    /// Damages the player from this position, then moves to None. Nothing here leaves None, so the
    /// enemy stops for good.
    /// </summary>
    public void Attack()
    {
        GameManager.GetInstance().player.GetDamage(this.transform.position);
        state = BatManState.None;
    }

    /// <summary>
    /// Walks goSpeed units per second toward targetPos. For example, goSpeed 2 with deltaTime 0.02
    /// gives 0.04 units per frame. The sprite is flipped when the target is to the right or at the
    /// same x.
    /// </summary>
    public void MoveToTarget()
    {
        anim.SetBool("walk",true);
        Vector3 dir = (targetPos - this.transform.position).normalized; //单位向量*速度*目标向量  
        if (targetPos.x>=this.transform.position.x)
        {
            GetComponentInChildren<SpriteRenderer>().flipX = true;
        }
        else
        {
            GetComponentInChildren<SpriteRenderer>().flipX = false;
        }
        this.transform.Translate(dir * goSpeed * Time.deltaTime);
    }
}

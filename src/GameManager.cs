/*
 * Sets up the game scene: it shows the UI panels, finds the player and the enemy, copies speed
 * from MainManager when present and starts the music. Update counts play time and raises the
 * enemy's difficulty every nextLevelTime seconds. The score is the player's item score plus
 * seconds played. GameOver freezes time and shows the over panel.
 */
using UnityEngine;

public class GameManager : MonoSingleton<GameManager>
{
    public float gameScore;
    public float gameTime;
    public PlayerMoveMent player;
    public BatMan batMan;
    public Joystick joy;
    public float nextLevelTime;
    private float nextLevelTimer;

    public bool isBeFound;//是否被發現

    private void Start()
    {
        UIManager.GetInstance().ShowPanel<JoyPanel>("JoyPanel",E_UI_Layer.Top);
        UIManager.GetInstance().ShowPanel<GamePanel>("GamePanel", E_UI_Layer.Mid);
        player=GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMoveMent>();
        // MainManager only exists when the main menu was loaded first, because it survives scene
        // loads.
        if (MainManager.GetInstance())
        {

            GameManager.GetInstance().player.speed = MainManager.GetInstance().speed;
        }
        
        batMan = FindObjectOfType<BatMan>();
        AudioMgr.GetInstance().PlayBKMusic("月の轮回-Lunzi - 8bit零元购Ngana Rindu（月の轮回-Lunzi remix）");
    }

    public float CountScore()
    {
        return player.score + gameTime;
    }
   
    public void GameOver()
    {
        
        // With timeScale 0, Time.deltaTime becomes 0, so gameTime and the level timer stop.
        Time.timeScale = 0;
        UIManager.GetInstance().ShowPanel<OverPanel>("OverPanel",E_UI_Layer.Top);
    }

    private void Update()
    {
        gameTime += Time.deltaTime;
        nextLevelTimer += Time.deltaTime;
        // Nothing clamps these changes. With reactionTime 0.2, two steps bring it to about zero,
        // and the rest times lose 0.5 each step.
        if(nextLevelTimer>=nextLevelTime)
        {
            Debug.Log("进阶一次难度");
            batMan.goSpeed += 0.2f;
            batMan.reactionTime -= 0.1f;
            batMan.restMaxTime -= 0.5f;
            batMan.restMinTime -= 0.5f;
            nextLevelTimer = 0;
        }
    }

    public void SaveRank(string name)
    {
        // Time and score are truncated to whole numbers before saving, and the rank list is then
        // reloaded.
        SaveManager.GetInstance().SavaNewData(name, (int)gameTime,(int) CountScore());
        SaveManager.GetInstance().LoadDataToRank();
    }

}

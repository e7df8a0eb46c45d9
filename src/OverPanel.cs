/*
 * Game-over panel: showing it freezes time, and hiding it restores normal speed. On start it fills
 * in the score and elapsed time from GameManager, truncated to whole numbers. Its buttons open the
 * save prompt on the system layer, return to the main menu, or reload the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OverPanel : BasePanel
{
    private void Start()
    {
        GetControl<Button>("btn_Save").onClick.AddListener(() =>
        {
            UIManager.GetInstance().ShowPanel<SavePanel>("SavePanel",E_UI_Layer.System);
        });
        GetControl<Button>("btn_Quit").onClick.AddListener(() =>
        {
            UIManager.GetInstance().HidePanel("GamePanel");
            UIManager.GetInstance().HidePanel("OverPanel");
            SceneManager.LoadScene("MainScene");//加载主菜单
        });
        GetControl<Button>("btn_ReStart").onClick.AddListener(() =>
        {
            UIManager.GetInstance().HidePanel("OverPanel");
            UIManager.GetInstance().HidePanel("JoyPanel");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);//重开关卡
        });
        // These values are read once in Start, so they reflect the moment the panel first appears.
        GetControl<Text>("txt_Score").text = "" + (int)GameManager.GetInstance().CountScore();
        GetControl<Text>("txt_Time").text = "" + (int)GameManager.GetInstance().gameTime;
    }
    private void Update()
    {
    }
    public override void ShowMe()
    {
        base.ShowMe();
        Time.timeScale = 0f;
    }
    public override void HideMe()
    {
        base.HideMe();
        Time.timeScale = 1f;
    }
}

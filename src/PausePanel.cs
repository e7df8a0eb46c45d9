/*
 * Pause overlay that sets Time.timeScale to 0 while shown and back to 1 when hidden. Its buttons
 * return to the main menu after hiding the game and pause panels, reload the active scene by build
 * index after hiding the pause and joystick panels, or simply close the pause.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PausePanel : BasePanel
{
    private void Start()
    {
        GetControl<Button>("btn_Quit").onClick.AddListener(()=> 
        {
            UIManager.GetInstance().HidePanel("GamePanel");
            UIManager.GetInstance().HidePanel("PausePanel");
            SceneManager.LoadScene("MainScene");//加载主菜单
        });
        GetControl<Button>("btn_ReStart").onClick.AddListener(() =>
        {
            UIManager.GetInstance().HidePanel("PausePanel");
            UIManager.GetInstance().HidePanel("JoyPanel");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);//重开关卡
        });
        GetControl<Button>("btn_Close").onClick.AddListener(()=> 
        {
            UIManager.GetInstance().HidePanel("PausePanel");
        });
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

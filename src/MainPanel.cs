/*
 * Main menu panel. On start it hides the joystick panel, then wires each button to load the game
 * scene, open the rank, setting, teach or buy panels, quit, or open an external page.
 * ResolutionType's member names serve as the settings dropdown labels, and their order as the
 * chosen index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public enum ResolutionType
{
    little,
    mid,
    big
}
public class MainPanel : BasePanel
{
    private void Start()
    {
        // Clears the joystick panel, which the quit paths from the pause and game-over panels do
        // not hide themselves.
        UIManager.GetInstance().HidePanel("JoyPanel");
        GetControl<Button>("btn_Start").onClick.AddListener(() =>
        {
            SceneManager.LoadScene("GameScene");//加载游戏场景
            UIManager.GetInstance().HidePanel("MainPanel");
        });
        GetControl<Button>("btn_Rank").onClick.AddListener(() =>
        {
            UIManager.GetInstance().ShowPanel<RankPanel>("RankPanel",E_UI_Layer.Top);
        });
        GetControl<Button>("btn_Setting").onClick.AddListener(() =>
        {
            UIManager.GetInstance().ShowPanel<SettingPanel>("SettingPanel", E_UI_Layer.Top);
        });
        GetControl<Button>("btn_Quit").onClick.AddListener(() =>
        {
            Application.Quit();
        });
        GetControl<Button>("btn_Go").onClick.AddListener(() =>
        {
            Application.OpenURL("https://creator.example/space");
        });
        GetControl<Button>("btn_Teach").onClick.AddListener(() =>
        {
            UIManager.GetInstance().ShowPanel<TeachPanel>("TeachPanel",E_UI_Layer.Top);
        });
        GetControl<Button>("btn_Buy").onClick.AddListener(() =>
        {
            // The buy panel opens on the middle layer, while the other panels here open on top.
            UIManager.GetInstance().ShowPanel<BuyPanel>("BuyPanel", E_UI_Layer.Mid);
        });
    }
    private void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();
    }
    public override void HideMe()
    {
        base.HideMe();
    }
}

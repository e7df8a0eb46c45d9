/*
 * In-game panel: its pause button opens the pause panel on the top layer, and UpdateUI copies the
 * player's score into the fortune text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : BasePanel
{
    private void Start()
    {
        GetControl<Button>("btn_Pause").onClick.AddListener(() =>
        {
            UIManager.GetInstance().ShowPanel<PausePanel>("PausePanel", E_UI_Layer.Top);
        });
    }
    public void UpdateUI()
    {
        GetControl<Text>("txt_Fortune").text = "" + GameManager.GetInstance().player.score;
    }
    private void Update()
    {
    }
}

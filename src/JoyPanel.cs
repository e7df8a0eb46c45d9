/*
 * On start, hands this panel's child joystick to the player, so the player reads its input from
 * this stick.
 */
using UnityEngine;

public class JoyPanel : BasePanel
{
    void Start()
    {
        Debug.Log("打开摇杆面板");
        GameManager.GetInstance().player.joy = this.transform.Find("Variable Joystick").GetComponent<VariableJoystick>();
    }
    public override void ShowMe()
    {
        base.ShowMe();
        Debug.Log("打开摇杆面板2");
    }
    void Update()
    {
        
    }
}

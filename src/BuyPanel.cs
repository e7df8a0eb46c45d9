/*
 * Panel whose like button, on first press, sets MainManager's speed to 200, marks the purchase as
 * done and plays the click animation; later presses only reveal the notice text. The close button
 * hides the panel by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPanel : BasePanel
{
    Animator anim;
    private void Start()
    {
        anim = GetComponent<Animator>();
        GetControl<Button>("btn_DianZan").onClick.AddListener(()=> 
        {
            if (MainManager.GetInstance().isBuyed)
            {
                GetControl<Text>("txt_提示").enabled = true;
            }
            else
            {
                AddMoney();
                anim.SetBool("isClick", true);
            }
        });
        GetControl<Button>("btn_Close").onClick.AddListener(() => 
        {
            UIManager.GetInstance().HidePanel("BuyPanel");
        });
    }
    public void AddMoney()
    {
        // This guard keeps the speed change one-time, even if AddMoney is called directly.
        if (!MainManager.GetInstance().isBuyed)
        {
            MainManager.GetInstance().speed = 200f;
            MainManager.GetInstance().isBuyed = true;
        }
    }
    public override void HideMe()
    {
        base.HideMe();
    }
}

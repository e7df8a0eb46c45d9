/*
 * Tutorial panel whose only behaviour is a close button that hides it by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeachPanel : BasePanel
{
    private void Start()
    {
        GetControl<Button>("btn_Close").onClick.AddListener(()=> 
        {
            UIManager.GetInstance().HidePanel("TeachPanel");
        });
    }
    private void Update()
    {
        
    }
}

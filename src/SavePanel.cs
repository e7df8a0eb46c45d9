/*
 * Save prompt: the save button passes the input field's text to GameManager.SaveRank as the name
 * and hides the panel, while the close button hides it without saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class SavePanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        GetControl<Button>("btn_Save").onClick.AddListener(()=> 
        {
            GameManager.GetInstance().SaveRank(GetControl<InputField>("InputField").text);
            UIManager.GetInstance().HidePanel("SavePanel");
        });
        GetControl<Button>("btn_Close").onClick.AddListener(()=> 
        {
            UIManager.GetInstance().HidePanel("SavePanel");
        });
    }
    private void Update()
    {
        
    }
}

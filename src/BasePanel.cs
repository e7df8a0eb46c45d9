using UnityEngine;

public class BasePanel : MonoBehaviour
{
    /// <summary>
    /// 按名字在面板的子物体中找控件
    /// </summary>
    protected T GetControl<T>(string controlName) where T : Component
    {
        foreach (T control in GetComponentsInChildren<T>())
        {
            if (control.name == controlName)
            {
                return control;
            }
        }
        return null;
    }

    public virtual void ShowMe()
    {
    }

    public virtual void HideMe()
    {
    }
}

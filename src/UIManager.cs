using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 面板从Resources/UI加载到画布的对应层级下；画布切换场景时不销毁。隐藏的面板会被销毁，再显示时重新生成。
/// </summary>
public class UIManager : SingletonBase<UIManager>
{
    private Dictionary<string, BasePanel> panelDic = new Dictionary<string, BasePanel>();
    private Transform canvas;

    public UIManager()
    {
        GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("UI/Canvas"));
        GameObject.DontDestroyOnLoad(obj);
        canvas = obj.transform;
    }

    public void ShowPanel<T>(string panelName, E_UI_Layer layer) where T : BasePanel
    {
        if (!panelDic.ContainsKey(panelName))
        {
            GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("UI/" + panelName), canvas.Find(layer.ToString()));
            panelDic.Add(panelName, obj.GetComponent<T>());
        }
        panelDic[panelName].ShowMe();
    }

    public void HidePanel(string panelName)
    {
        if (panelDic.TryGetValue(panelName, out BasePanel panel))
        {
            panel.HideMe();
            GameObject.Destroy(panel.gameObject);
            panelDic.Remove(panelName);
        }
    }

    public T GetPanel<T>(string panelName) where T : BasePanel
    {
        return panelDic.TryGetValue(panelName, out BasePanel panel) ? panel as T : null;
    }
}

using UnityEngine;

/// <summary>
/// A singleton that keeps speed and the purchase flag across scenes. Only the first instance
/// survives, and it loads the saved rankings once.
/// </summary>
public class MainManager : MonoSingleton<MainManager>
{
    public float speed;
    public bool isBuyed = false;

    public override void Awake()
    {
        // 回到主菜单时场景里又有一个：留下先前那个（带着点赞奖励），由它重新打开主面板
        if (GetInstance() != this)
        {
            Destroy(gameObject);
            // Unity calls Start only once per object, so the surviving instance's Start is called
            // directly to show the main panel again.
            GetInstance().Start();
            return;
        }
        base.Awake();
        DontDestroyOnLoad(gameObject);
        // 程序启动时读入以前保存的排行榜
        SaveManager.GetInstance().InitDatas();
    }

    private void Start()
    {
        UIManager.GetInstance().ShowPanel<MainPanel>("MainPanel", E_UI_Layer.Bot);
    }

    private void Update()
    {
       
    }
}

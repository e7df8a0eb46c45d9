using UnityEngine;

public class MainManager : MonoSingleton<MainManager>
{
    /// <summary>
    /// GameManager.Start copies this onto the player when this manager exists.
    /// </summary>
    public float speed;
    public bool isBuyed = false;

    private void Start()
    {
        UIManager.GetInstance().ShowPanel<MainPanel>("MainPanel", E_UI_Layer.Bot);
    }

    private void Update()
    {
       
    }
}

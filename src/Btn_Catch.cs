using UnityEngine;
using UnityEngine.EventSystems;

//需要挂载的物体需要拥有 碰撞器
public class Btn_Catch : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Reacts on press rather than on release, so a catch happens the moment the button is touched.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        //按下那一刹那
        GameManager.GetInstance().player.CatchItem();
    }
}

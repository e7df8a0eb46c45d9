/*
 * Shared UI layer names, plus two interfaces: spawn and unspawn hooks for reusable objects, and a
 * reaction to a bomb at a position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#region UI显示层级
public enum E_UI_Layer
{
    Bot,
    Mid,
    Top,
    System
}
#endregion

#region  重复使用的对象池和其他对象的管理接口
public interface IReusable          //可重复使用
{
    void OnSpawn();     //在生成时调用
    void OnUnSpawn();   //在未生成前调用
}

/// <summary>
/// 炸弹接口，当物体受到炸弹炸了之后应该实现的行为
/// </summary>
public interface IBeBomb
{
    void BeBomb(Vector3 pos);
}
#endregion

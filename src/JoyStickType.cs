/*
 * Enums for joystick placement mode, reported axes and item kinds.
 */
using UnityEngine;

public enum JoystickType
{
    /// <summary>该操纵杆在指定位置显示，呈固定位置状态</summary>
    Fixed = 0,
    /// <summary>显示的时候操纵杆会向触摸的位置变化，呈浮动状态</summary>
    Floating = 1,
    /// <summary>操纵杆显示的时候会起始在起点，但当触摸点超出操纵杆的范围后操纵杆就会动，松开以后回到起点</summary>
    Dynamic = 2
}
public enum AxisOptions
{
    Both,
    Horizontal,
    Vertical
}
/// <summary>
/// SpawnItem casts random values 0 to 5 to this, so member order and count matter.
/// </summary>
public enum ItemType
{
    PS5,
    Switch,
    FC,
    Beer,
    Bread,
    Milk
}

using UnityEngine;

/// <summary>
/// None means the bat is in no state.
/// </summary>
public enum BatManState
{
    Go,//前进
    FakeGo,//假装前进
    FakeStand,//假装停住
    StandAndWatch,//停住看
    Back,//往后退
    Rest,//休息
    Attack,//攻击
    None
}

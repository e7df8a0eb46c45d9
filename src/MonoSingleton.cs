using UnityEngine;

/// <summary>
/// 场景里只有一个的组件。还没Awake时也能拿到：到场景里找；场景里没有就是null。
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<T>();
        }
        return instance;
    }

    public virtual void Awake()
    {
        instance = this as T;
    }
}

/// <summary>
/// 第一次用到时生成唯一的实例
/// </summary>
public class SingletonBase<T> where T : new()
{
    private static T instance;

    public static T GetInstance()
    {
        if (instance == null)
        {
            instance = new T();
        }
        return instance;
    }
}

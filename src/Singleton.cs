/// <summary>
/// 普通のシングルトンパターン(スレッドセーフも無し)
/// </summary>
public class Singleton<T> where T : class,new()
{
    /// <summary>
    /// Built once by the type's static initialization and shared by every read of instance.
    /// </summary>
    private static readonly T singleton = new T();
    public static T instance { get { return singleton; } }
}

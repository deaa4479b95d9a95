/// <summary>
/// The same single instance kept across scene loads, read as Instance.
/// </summary>
public class MonoSingleton<T> : GlobalSingletonBehaviour<T> where T : MonoSingleton<T>
{
    public static T Instance
    {
        get { return instance; }
    }
}

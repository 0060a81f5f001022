using UnityEngine;

/// <summary>
/// Singleton over the scene's pooled bullets. Each PoolComponent is named after its pool, from
/// "bullet01" to "bullet06".
/// </summary>
public class Pool : MonoBehaviour
{
    [SerializeField]
    private PoolComponent[] objects;
    private static Pool _int;
    void Awake()
    {
        _int = this;
    }
    /// <summary>
    /// Places, turns and activates the first inactive bullet of that pool, or returns null when
    /// all of them are in flight.
    /// </summary>
    public static PoolComponent GetObject(string name, Vector3 position, Quaternion rotation)
    {
        foreach (PoolComponent obj in _int.objects)
        {
            if (obj.name == name && !obj.gameObject.activeSelf)
            {
                obj.transform.position = position;
                obj.transform.rotation = rotation;
                obj.gameObject.SetActive(true);
                return obj;
            }
        }
        return null;
    }
    public static bool CheckActiveInPool(string name)
    {
        foreach (PoolComponent obj in _int.objects)
        {
            if (obj.name == name && obj.gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }
    public static void ResetPools()
    {
        foreach (PoolComponent obj in _int.objects)
        {
            obj.gameObject.SetActive(false);
        }
    }
}

/*
 * Lazily creates one shared Singleton<T> object on the first read of Instance, and T is limited to
 * MonoBehaviour types.
 */
using UnityEngine;

public class Singleton<T> where T : MonoBehaviour
{
    private static Singleton<T> _instance;
    public static Singleton<T> Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Singleton<T>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }
}

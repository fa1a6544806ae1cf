/*
 * Provides a lazy, cached scene lookup of a single T. The first access finds an object of type T;
 * while none exists, each access searches again, logs an error and returns null.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));

                if (instance == null)
                {
                    Debug.LogError(typeof(T) + " is nothing");
                }
            }

            return instance;
        }
    }

    private static T instance;
}

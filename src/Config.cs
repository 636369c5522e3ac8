/*
 * Keeps one persistent Config object. Instance looks one up in the scene on first access if Awake
 * has not run yet, and Awake keeps the first copy across scene loads and destroys later ones.
 */
using UnityEngine;

public class Config : MonoBehaviour
{
    private static Config _instance;

    public static Config Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Config>();
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }
    }
}

// Stand-in for the game analytics service: a design event is printed, nothing is sent.
using UnityEngine;

public class GAManager : MonoBehaviour
{
    static GAManager instance;

    public static GAManager Instance
    {
        get
        {
            if (!instance) instance = FindObjectOfType<GAManager>();
            if (!instance)
            {
                instance = new GameObject("GAManager").AddComponent<GAManager>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public void LogDesignEvent(string eventName)
    {
        Debug.Log("Analytics: " + eventName);
    }
}

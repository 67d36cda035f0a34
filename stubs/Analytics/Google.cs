// Stand-in for the analytics plug-in: the component on the analytics prefab. Each hit is reported
// on standard output instead of being sent to the analytics service.
using UnityEngine;

public class Google : MonoBehaviour
{
    public static Google analytics;

    /// <summary>The game makes it once, so it stays across scene loads.</summary>
    private void Awake()
    {
        analytics = this;
        DontDestroyOnLoad(gameObject);
    }

    public void logPageView(string page)
    {
        Debug.Log("analytics page " + page);
    }

    public void logEvent(string page, string category, string action)
    {
        Debug.Log("analytics event " + page + "/" + category + "/" + action);
    }

    public void logEvent(string page, string category, string action, string label, int value)
    {
        Debug.Log("analytics event " + page + "/" + category + "/" + action + "/" + label + "/" + value);
    }
}

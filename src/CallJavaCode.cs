/*
 * Keeps its GameObject alive across scene loads by calling DontDestroyOnLoad in Awake.
 */
using UnityEngine;

public class CallJavaCode : MonoBehaviour
{
    private bool hideBanner = false;

    void Start()
    {
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}

// Stand-in for the social-network plug-ins: a post is reported, network and text, on standard
// output instead of being sent, then the caller's completion runs.
using System;
using UnityEngine;

public static class SocialPlugin
{
    public static void Post(string network, string message, Action completed)
    {
        Debug.Log(network + " post: " + message);
        completed();
    }
}

/*
 * Posts to Twitter through SocialPlugin with an empty callback. Follow only logs an analytics
 * event, and IsLogged is always false.
 */
using System;
using UnityEngine;

public class FrozenTwitter
{
	#region Properties
	public bool IsLogged { get { return false; } }
	#endregion
	
	#region Members
	bool _initialized;
	string _tempMessage;
	bool _verifyIfFollowing;
	Action _runWhenLogged;
	#endregion
	
	#region Public Methods
	public void PostMessage(string message)
	{
		SendMessage(message);
	}
	
	
	private void SendMessage(string message)
	{
		SocialPlugin.Post("Twitter", message, delegate{});
	}
	
	public void Follow()
	{
		GameManager.LogEvent("Social", "Twitter", "TryFollow");
	}
	#endregion
}

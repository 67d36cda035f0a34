/*
 * Wraps Facebook posting and liking. Posts go through SocialPlugin, and a completed dialog queues
 * a popup whose first action grants the message-sent prize; it also logs an analytics event.
 */
using System;
using UnityEngine;
using FrozenFramework;

public class FrozenFacebook
{
	#region Properties
	public bool IsLogged { get { return true; } }
	#endregion
	
	#region Members
	string _tempMessage;
	#endregion
	
	#region Unity Methods
	/// <summary>
	/// Sends a message held back until login, then clears it so it is sent only once.
	/// </summary>
	private void LoginSucceededEvent()
	{
		if (_tempMessage != null)
		{
			SendMessage(_tempMessage);
			_tempMessage = null;
		}
	}
	
	private void DialogCompletedEvent()
	{
		// The prize is added only when the popup runs this action, not at the moment the dialog
		// completes.
		Action addPrize = () =>
		{
			GameManager.Statistic.TotalScore += Constants.MessageSentPrize;
		};
		string content = string.Format(Strings.Get(StringsKeys.MessageSentContent), Constants.MessageSentPrize);
		GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.MessageSentTitle), content, StringsKeys.Ok, addPrize, () => { } ));
		GameManager.LogEvent("Social", "Facebook", "POSTED");
	}
	#endregion
	
	#region Public Methods
	public void PostMessage(string message)
	{
		SendMessage(message);
	}
	
	private void SendMessage(string message)
	{
		SocialPlugin.Post("Facebook", message, DialogCompletedEvent);
	}

	public void Like()
	{
		// Opens the page in a new browser window by running JavaScript in the hosting web page.
		Application.ExternalEval("window.open('http://www.facebook.com/ExampleStudio', '_blank');");
		GameManager.LogEvent("Social", "Facebook", "TryLike");
	}
	#endregion
}

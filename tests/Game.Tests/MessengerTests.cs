/*
 * Checks that Messenger delivers a broadcast only to the listeners whose argument signature
 * matches it, and that a listener may broadcast from inside its own call.
 */
using System.Collections.Generic;
using Xunit;

public class MessengerTests
{
	[Fact]
	public void ListenersOfOtherSignaturesAreSkippedAndBroadcastsNest()
	{
		List<string> heard = new List<string>();
		Callback jumpEnd = () => heard.Add("plain");
		Callback<bool> jumpEndWithArg = b => heard.Add("bool " + b);
		Callback<float> nested = f =>
		{
			heard.Add("float " + f);
			Messenger.Broadcast(UIEventType.EN_UI_JUMP_END);
		};
		Messenger.AddListener(jumpEnd, UIEventType.EN_UI_JUMP_END);
		Messenger.AddListener<bool>(jumpEndWithArg, UIEventType.EN_UI_JUMP_END);
		Messenger.AddListener<float>(nested, UIEventType.EN_UI_LOADING_PROGRESS_CHANGE);

		Messenger.Broadcast<bool>(UIEventType.EN_UI_JUMP_END, true);
		Messenger.Broadcast<float>(UIEventType.EN_UI_LOADING_PROGRESS_CHANGE, 0.5f);
		Messenger.Broadcast(SystemEventType.EN_ON_LOADING_COMPLETE);
		Messenger.RemoveListener(jumpEnd, UIEventType.EN_UI_JUMP_END);
		Messenger.RemoveListener<bool>(jumpEndWithArg, UIEventType.EN_UI_JUMP_END);
		Messenger.RemoveListener<float>(nested, UIEventType.EN_UI_LOADING_PROGRESS_CHANGE);
		Messenger.Broadcast(UIEventType.EN_UI_JUMP_END);

		// The bool broadcast reaches only the bool listener. The float listener's nested
		// no-argument broadcast reaches only the plain one. The broadcast with no listener and the
		// one made after removal add nothing.
		Assert.Equal(new[] { "bool True", "float 0.5", "plain" }, heard);
	}
}

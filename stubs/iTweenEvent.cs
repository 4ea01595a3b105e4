// Stand-in for iTween's iTweenEvent: the last event played on each object is remembered for the
// host to show. Nothing moves and no callbacks are sent.
using System.Collections.Generic;
using UnityEngine;

public class iTweenEvent
{
	public static Dictionary<GameObject, string> played = new Dictionary<GameObject, string>();
	GameObject target;
	string tweenName;

	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		return new iTweenEvent { target = obj, tweenName = name };
	}

	public void Play()
	{
		played[target] = tweenName;
	}

	public void Stop()
	{
		if (played.TryGetValue(target, out string last) && last == tweenName) played.Remove(target);
	}
}

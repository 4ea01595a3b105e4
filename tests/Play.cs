using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

// The tests share the engine's statics, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Ways into the game as a player takes them, through the host's commands.</summary>
static class Play
{
	/// <summary>The program started and past its splash.</summary>
	public static Session Intro()
	{
		var s = new Session();
		s.Run("wait 8.1");
		return s;
	}

	/// <summary>A level's round loaded, its target panel up, the tutorial already seen.</summary>
	public static Session Level(int level)
	{
		Session s = Intro();
		PlayerPrefs.SetInt("CR_Unlocked_" + level, 1);
		PlayerPrefs.SetInt("CR_Arcade", 1);
		s.Do("send IntroScreen ShowLevelSelect", "wait 0.1", "press Level_" + level, "wait 5.1");
		return s;
	}

	public static string Do(this Session s, params string[] commands)
	{
		return string.Concat(commands.Select(s.Run));
	}

	/// <summary>What show prints of one object.</summary>
	public static string Line(this Session s, string name)
	{
		return s.Run("show").Split(Environment.NewLine).First(l => l == name || l.StartsWith(name + " "));
	}

	public static void Shoot(this Session s)
	{
		s.Do("send UICamera ArrowPressed", "wait 0.02", "send UICamera ArrowReleased");
	}

	public static void Miss(this Session s)
	{
		s.Shoot();
		s.Run("wait 1.5");
	}

	/// <summary>Waits for a live target that fits, then shoots it.</summary>
	public static void HitTarget(this Session s, Func<Target, bool> fits)
	{
		for (int i = 0; i < 100 && !Targets().Any(fits); i++)
			s.Run("wait 0.5");
		s.Shoot();
		s.Do("hit " + Targets().First(fits).name, "wait 0.02");
	}

	public static IEnumerable<Target> Targets()
	{
		return Engine.objects.SelectMany(o => o.components.OfType<Target>());
	}

	public static void NoErrors(this Session s)
	{
		Assert.DoesNotContain("Error", s.Log.ToString());
	}
}

// Stand-in for 2D Toolkit (tk2d): sprites, text meshes, buttons, sprite animations and the UI
// progress bar, with only what the game's scripts and the host use. Nothing is drawn.
using System;
using UnityEngine;

public class tk2dSprite : Component
{
	public Color color = Color.white;
	/// <summary>The last sprite set, for the host to show.</summary>
	public string spriteName;

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

public class tk2dTextMesh : Component
{
	public string text;
	/// <summary>What Commit last made visible, for the host to show.</summary>
	public string shownText;

	public void Commit()
	{
		shownText = text;
	}
}

/// <summary>A press (from the host) sends messageName, with Argument, to targetObject while enabled.</summary>
public class tk2dButton : Behaviour
{
	public int Argument;
	public GameObject targetObject;
	public string messageName;
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

/// <summary>A clip ends by itself after half a second of scaled time.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip playing;
	float left;

	public void Play()
	{
		Play("default");
	}

	public void Play(string name)
	{
		playing = new tk2dSpriteAnimationClip { name = name };
		left = 0.5f;
	}

	void Update()
	{
		if (playing == null) return;
		left -= Time.deltaTime;
		if (left > 0) return;
		tk2dSpriteAnimationClip clip = playing;
		playing = null;
		if (AnimationCompleted != null) AnimationCompleted(this, clip);
	}
}

public class tk2dUIProgressBar : Component
{
	public float Value;
}

// Stand-in for the 2D Toolkit plug-in: a sprite animator whose clips are placeholders of a few frames without frame events, played over the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
	public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
	public string name = "";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30;

	public tk2dSpriteAnimationFrame GetFrame(int frame)
	{
		return frames[frame];
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	// Placeholder art: every clip has this many frames at this frame rate.
	const int _PLACEHOLDER_FRAMES = 6;
	const float _PLACEHOLDER_FPS = 15;

	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	readonly List<tk2dSpriteAnimationClip> _clips = new List<tk2dSpriteAnimationClip>();
	tk2dSpriteAnimationClip _playing;
	float _clipTime;

	/// <summary>The clip of that name; the real clip library is not here, so a placeholder clip is made for a new name.</summary>
	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		foreach (tk2dSpriteAnimationClip clip in _clips)
			if (clip.name == name)
				return clip;
		var made = new tk2dSpriteAnimationClip();
		made.name = name;
		made.fps = _PLACEHOLDER_FPS;
		made.frames = new tk2dSpriteAnimationFrame[_PLACEHOLDER_FRAMES];
		for (int i = 0; i < made.frames.Length; i++)
			made.frames[i] = new tk2dSpriteAnimationFrame();
		_clips.Add(made);
		return made;
	}

	/// <summary>Plays the clip from its first frame; it ends after its frames and then AnimationCompleted is called.</summary>
	public void Play(string name)
	{
		_playing = GetClipByName(name);
		_clipTime = 0;
	}

	void Update()
	{
		if (_playing == null)
			return;
		tk2dSpriteAnimationClip clip = _playing;
		_clipTime += Time.deltaTime;
		if (_clipTime >= clip.frames.Length / clip.fps)
		{
			_playing = null;
			if (AnimationCompleted != null)
				AnimationCompleted(this, clip);
		}
	}
}

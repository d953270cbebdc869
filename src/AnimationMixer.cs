/*
 * Wraps one animation mixer playable whose first input is a playable made from the stored clip,
 * and writes one weight to one of its inputs. Instantiation builds the mixer from the current
 * clip, so the clip must be set first, either by SetAnimationClip or by the clip constructor.
 * SetInput only records an index and a weight, and Update then applies them to the mixer on every
 * tick.
 */
using System;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Experimental.Director;

[Serializable]
public class AnimationMixer
{

	[SerializeField]
	private float _input;
	public float Input { get { return _input; } }

	[SerializeField]
	private int _index;

	[SerializeField]
	private AnimationClip _clip;

	public AnimationClip Clip { get { return _clip; } }

	[SerializeField]
	private AnimationMixerPlayable _playable;
	public AnimationMixerPlayable Playable { get { return _playable; } }

	public AnimationMixer()
	{

	}

	public AnimationMixer(AnimationClip clip)
	{
		Instantiation(clip);
	}

	public void Instantiation()
	{
		_playable = new AnimationMixerPlayable();	
		AddInput(new AnimationClipPlayable(Clip));
	}

	public void Instantiation(AnimationClip clip)
	{
		SetAnimationClip(clip);
		// The clip is stored before building, so the new clip playable wraps this clip and not the
		// previous one.
		Instantiation();
	}

	public void SetAnimationClip(AnimationClip clip)
	{
		_clip = clip;
	}

	public void AddInput(AnimationPlayable source)
	{
		Playable.AddInput(source);
	}

	public void SetInput(int index, float input) 
	{ 
		_input = input;
		_index = index;
	}

	public void Update()
	{
		_playable.SetInputWeight(_index, _input);
	}
}

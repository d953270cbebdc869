namespace WelbeVel.Audio
{
	/// <summary>
	/// Sound category. Each name is also the AudioMixer group and exposed volume parameter of
	/// that category; values run 0..n-1.
	/// </summary>
	public enum SoundType
	{
		FX,
		Music,
		UI
	}
}

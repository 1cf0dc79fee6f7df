/// <summary>
/// Six playback states numbered 0 to 5, with Stopped as the default.
/// </summary>
public enum MP_MusicPlaybackState
{
	Stopped,
	Playing,
	Paused,
	MPMInterrupted,
	SeekingForward,
	SeekingBackward
}

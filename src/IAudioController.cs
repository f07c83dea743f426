/// <summary>
/// Music part of GameController.
/// </summary>
public interface IAudioController
{
	void AudioControllerInit();
	void AudioStart();
	void ChangeBGM(AudioData audioData);
}

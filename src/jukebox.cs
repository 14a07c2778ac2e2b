using UnityEngine;

/// <summary>
/// Plays the game's sounds on object "SFX", kept across scenes: one-shot effects, looping music
/// and the engine loop, each through its own AudioSource.
/// </summary>
public class jukebox : MonoBehaviour {
	public audio_file[] _soundEffects;						// clips played once by name
	public audio_file[] _music;								// clips looped as background music by name
	public AudioClip _engineClip;							// the engine loop
	public AudioSource _sfxSource;
	public AudioSource _musicSource;
	public AudioSource _engineSource;

	void Awake(){
		DontDestroyOnLoad(this.gameObject);
	}

	//*** Sets the volume of every source (0 to 1)
	public void setVolume(float volume){
		_sfxSource.volume = volume;
		_musicSource.volume = volume;
		_engineSource.volume = volume;
	}

	public void playSFX(string clipName){
		AudioClip clip = findClip(_soundEffects, clipName);
		if(clip != null)	_sfxSource.PlayOneShot(clip);
	}

	public void playBG(string clipName){
		_musicSource.clip = findClip(_music, clipName);
		_musicSource.loop = true;
		_musicSource.Play();
	}

	public void startEngineFX(){
		_engineSource.clip = _engineClip;
		_engineSource.loop = true;
		_engineSource.Play();
	}

	public void stopEngineFX(){
		_engineSource.Stop();
	}

	//*** The engine loop's pitch follows the engine RPM
	public void setEngineFX(float pitch){
		_engineSource.pitch = pitch;
	}

	private AudioClip findClip(audio_file[] clips, string clipName){
		for(int i = 0; i < clips.Length; i++){
			if(clips[i].audioName == clipName)	return clips[i].audioClip;
		}
		Debug.Log("No audio clip named " + clipName);
		return null;
	}
}

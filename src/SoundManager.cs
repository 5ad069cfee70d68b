/*
 * Plays music and sound effects through three AudioSources assigned in the scene, taking clips
 * from two inspector lists by index or by BGMType or SEType value. Every play call first checks
 * the KEY_SOUND_FLG preference and does nothing when it is 0. Music loops and is not restarted
 * when the requested list clip is already set. Effects play once, and ball sounds use their own
 * source, so SEPlay does not replace them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : SingletonMono<SoundManager>
{

	public List<AudioClip> bgmClipArray;		// 再生するBGMの素材を設定
	public List<AudioClip> seClipArray;			// 再生するSEの素材を設定
	public AudioSource bgmPlay;					// 再生するAudioSourceコンポーネントを格納	
	public AudioSource sePlay;					// 再生するAudioSourceコンポーネントを格納	
	public AudioSource seballPlay;					// 再生するAudioSourceコンポーネントを格納	

	public void BGMPlay(BGMType index_){
        if (CheckBGMPlaying((int)index_))
        {
            return;
        }
        if (!CheckSOundFlg())
        {
            return;
        }

		bgmPlay.clip = bgmClipArray[(int)index_];	// 再生するAudioClipを指定する
		bgmPlay.loop = true;						// ループ再生を指定する
		bgmPlay.Play();								// 再生（ループ）開始
	}
	public void BGMPlay(int index_){
        if (CheckBGMPlaying(index_))
        {
            return;
        }
        if (!CheckSOundFlg())
        {
            return;
        }
		bgmPlay.clip = bgmClipArray[index_];	// 再生するAudioClipを指定する
		bgmPlay.loop = true;						// ループ再生を指定する
		bgmPlay.Play();								// 再生（ループ）開始
	}


	/// <summary>
	/// Plays any clip without the already-set check, so calling it again with the same clip
	/// restarts it from the start.
	/// </summary>
	public void BGMPlay(AudioClip audio_){
        if (!CheckSOundFlg())
        {
            return;
        }
		bgmPlay.clip = audio_;	// 再生するAudioClipを指定する
		bgmPlay.loop = true;						// ループ再生を指定する
		bgmPlay.Play();								// 再生（ループ）開始
	}


    public void SEBallPlay(int index_)
    {
        if (!CheckSOundFlg())
        {
            return;
        }
        seballPlay.clip = seClipArray[index_];		// 再生するAudioClipを指定する
        seballPlay.loop = false;					// ループ再生を指定する
        seballPlay.Play();							// 再生開始
    }
	public void SEPlay(int index_){
        if (!CheckSOundFlg())
        {
            return;
        }
		sePlay.clip = seClipArray[index_];		// 再生するAudioClipを指定する
		sePlay.loop = false;					// ループ再生を指定する
		sePlay.Play();							// 再生開始
	}
	public void SEPlay(SEType index_){
        if (!CheckSOundFlg())
        {
            return;
        }
		sePlay.clip = seClipArray[(int)index_];		// 再生するAudioClipを指定する
		sePlay.loop = false;					// ループ再生を指定する
		sePlay.Play();							// 再生開始
	}

	public void BGMStop(){
		bgmPlay.clip = null;
		bgmPlay.Stop();
	}

	/// <summary>
	/// Compares clips, not playback state, so a clip still assigned after playback ends counts as
	/// playing; BGMStop clears the clip so the next BGMPlay starts.
	/// </summary>
	public bool CheckBGMPlaying(int index_){
		if ( bgmPlay.clip == bgmClipArray[index_] ){
			return true;
		} else {
			return false;
		}
	}

	public bool CheckSOundFlg(){
		// A missing key reads as 0, so sound stays off until the first-run setup in PPPlayerPrefs
		// stores 1.
		if(PlayerPrefs.GetInt(Config.KEY_SOUND_FLG) == 0){
			return false;
		}else{
			return true;
		}
	}


}

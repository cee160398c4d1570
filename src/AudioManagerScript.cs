/*
 * Routes every sound request in the game through one shared instance to the ItselfAudio component
 * on the object tagged "audio", so callers never look that component up themselves.
 */
using UnityEngine;

public class AudioManagerScript {
	//单例类
	private AudioManagerScript(){
		// Runs once, from the static field below; an object tagged "audio" carrying ItselfAudio
		// must already exist when the class is first touched, or this lookup fails.
		mainAudioScript = GameObject.FindGameObjectWithTag("audio").GetComponent<ItselfAudio>();
	}
	
	private static AudioManagerScript am = new AudioManagerScript();

	public int num;

	public ItselfAudio mainAudioScript; 
	
	public static AudioManagerScript getInstance(){
		return am;
	}

	public void setBGmusic(bool b){
		mainAudioScript.receiveBG(b);
	}
	
	/// <summary>
	/// Each effect call below that plays a sound is silently dropped while Exchange.isEffect is
	/// false; bundle setup, mute and stops go through, so a sound already playing can end.
	/// </summary>
	public void playButton(){
		if(Exchange.isEffect){
			mainAudioScript.receiveButton();
		}
	}
	
	public void playChan(){
		if(Exchange.isEffect){
			mainAudioScript.playChan();
		}
	}
	
	public void playNext(){
		if(Exchange.isEffect){
			mainAudioScript.playNext();
		}
	}

	public void playScore(){
		if(Exchange.isEffect){
			mainAudioScript.playScore();
		}
	}
	
	public void playFoodPick(){
		if(Exchange.isEffect){
			mainAudioScript.playFoodPick();
		}
	}

	public void closeFoodPut(){
		mainAudioScript.closeFoodPut();
	}
	
	public void playFoodPut(){
		if(Exchange.isEffect){
			mainAudioScript.playFoodPut();
		}
	}
	
	public void playNewScore(){
		if(Exchange.isEffect){
			mainAudioScript.playNewScore();
		}
	}
	
	public void playTop(){
		if(Exchange.isEffect){
			mainAudioScript.playTop();
		}
	}
	
	public void playLu(bool isPlay){
		// A stop request (isPlay false) always passes, so a loop started before effects were
		// switched off can still be ended; with effects off, isPlay true is dropped.
		if(Exchange.isEffect||!isPlay){
			mainAudioScript.playLu(isPlay);
		}
	}
	
	public void playItem(int i){
		if(Exchange.isEffect){
			mainAudioScript.playItem(i);
		}
	}
	
	public void playLiao(bool isHold){
		// Same rule as playLu: a release (isHold false) is forwarded even when effects are
		// disabled, while a hold is dropped.
		if(Exchange.isEffect||!isHold){
			mainAudioScript.playLiao(isHold);
		}
	}
	
	public void playEffectLiao(int i){
		if(Exchange.isEffect){
			mainAudioScript.playEffectLiao(i);
		}
	}

	public void setEffectCommon(AssetBundle bundle){
		mainAudioScript.setEffectCommon(bundle);
	}

	public void playEffect(int i){
		if(Exchange.isEffect){
			mainAudioScript.playEffect(i);
		}
	}
	
	public void muteEffect(){
		mainAudioScript.muteEffect();
	}
	
	public void playHaha(){
		if(Exchange.isEffect){
			mainAudioScript.playHaha();
		}
	}
	
	public void stopHaha(){
		mainAudioScript.stopHaha();
	}
}

/*
 * Keeps one object with the game's sounds alive across scene loads and plays them on request. Held
 * sounds are started and stopped through loop on their own sources, so each can be switched alone.
 * Short sounds share effectSource through PlayOneShot, where they can overlap and muteEffect cuts
 * them together.
 */
using UnityEngine;

/// <summary>
/// On the object tagged "audio", kept across scene loads. Background music, the grill, the topping
/// shake, food put and the laugh loop on their own sources; the rest are one-shots.
/// </summary>
public class ItselfAudio : MonoBehaviour {
	public AudioSource bgSource;
	public AudioSource luSource;
	public AudioSource liaoSource;
	public AudioSource foodPutSource;
	public AudioSource hahaSource;
	public AudioSource effectSource;
	public AudioClip button;
	public AudioClip chan;
	public AudioClip next;
	public AudioClip score;
	public AudioClip foodPick;
	public AudioClip newScore;
	public AudioClip top;
	public AudioClip[] items;
	public AudioClip[] effectLiaos;
	public AudioClip[] effects;
	void Awake(){
		DontDestroyOnLoad(gameObject);
	}
	/// <summary>
	/// Calling Play on a source that is already playing starts its clip over.
	/// </summary>
	void loop(AudioSource source,bool isPlay){
		if(isPlay){
			source.Play();
		}
		else{
			source.Stop();
		}
	}
	public void receiveBG(bool b){
		loop(bgSource,b);
	}
	public void receiveButton(){
		effectSource.PlayOneShot(button);
	}
	public void playChan(){
		effectSource.PlayOneShot(chan);
	}
	public void playNext(){
		effectSource.PlayOneShot(next);
	}
	public void playScore(){
		effectSource.PlayOneShot(score);
	}
	public void playFoodPick(){
		effectSource.PlayOneShot(foodPick);
	}
	public void closeFoodPut(){
		loop(foodPutSource,false);
	}
	public void playFoodPut(){
		loop(foodPutSource,true);
	}
	public void playNewScore(){
		effectSource.PlayOneShot(newScore);
	}
	public void playTop(){
		effectSource.PlayOneShot(top);
	}
	public void playLu(bool isPlay){
		loop(luSource,isPlay);
	}
	/// <summary>
	/// Indexes are one-based: playItem(1) plays items[0], and 0 or a value past the array throws.
	/// </summary>
	public void playItem(int i){
		effectSource.PlayOneShot(items[i-1]);
	}
	public void playLiao(bool isHold){
		loop(liaoSource,isHold);
	}
	public void playEffectLiao(int i){
		effectSource.PlayOneShot(effectLiaos[i-1]);
	}
	/// <summary>
	/// The bundle's clips replace the whole array, so playEffect(i) then indexes whatever the
	/// bundle returned, in its order.
	/// </summary>
	public void setEffectCommon(AssetBundle bundle){
		effects = bundle.LoadAllAssets<AudioClip>();
	}
	public void playEffect(int i){
		effectSource.PlayOneShot(effects[i-1]);
	}
	public void muteEffect(){
		effectSource.Stop();
	}
	public void playHaha(){
		loop(hahaSource,true);
	}
	public void stopHaha(){
		loop(hahaSource,false);
	}
}

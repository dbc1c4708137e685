/*
 * Plays sounds through one GameObject per SoundID, each holding an AudioSource and looked up in
 * SoundGOs by the enum's integer value. The static methods reach the single instance through
 * s_Self. PlayDelayed queues sounds in a fixed table that Update fires against a running timer,
 * and LateUpdate keeps the engine on the main camera.
 */
using UnityEngine;

public class SoundEngine : MonoBehaviour {

	public enum SoundID{     
		SFX_RIDING,
		SFX_TURBO_ON,
		SFX_TURBO_LOOP,
		SFX_TURBO_OFF,
		SFX_IDLE_TURN,
		SFX_TURBO_TURN,
		SFX_TURN,
		SFX_NORMAL_BRAKE,
		SFX_SHOVE,
		SFX_FALL,
		SFX_FRENA_TURBO,
		SFX_HIT,
		SFX_APLAUSOS_LOSE,
		SFX_APLAUSOS_WIN,
		SFX_FEEDBACK,
		SFX_FLAG_GOOD,
		SFX_FLAG_WRONG,
		BGM_INGAME,
		BGM_INGAME_INTRO,
		SFX_RIDING_2,
		SFX_RIDING_GIRO,
		SFX_SHOVING_FALL,
		SFX_SHOVING_HIT,
		SFX_SHOVING_SHOVE,
		SFX_TOKEN,
		SFX_TURBO_FIN,
		SFX_TURBO_INICIO,
		SFX_TURBO_LOOP_2,
		SFX_321_GO,
		SFX_BUTTON_OVER,
		BGM_MUSIC_MAIN_MENU,
		SFX_PLAY,
		SFX_TRICK_GOOD,
		SFX_TRICK_BAD,
		SFX_REGAIN_BALANCE,
		SFX_BUTTON_DOWN,
		SFX_GO,
		/// <summary>
		/// MAX equals the number of ids, 37, so SoundGOs needs an entry at every index below it, in
		/// this order. Reordering the enum remaps every sound.
		/// </summary>
		MAX
	};
	
	/// <summary>
	/// One pending delayed play, where m_Time is an absolute s_Timer value.
	/// </summary>
	struct DelayedSound{
		public bool m_Active;
		public SoundID m_Slot;
		public float m_Time;
	};
	
	/// <summary>
	/// When all 16 slots are active, PlayDelayed drops the new request.
	/// </summary>
	const int MAX_DELAYED_SOUNDS = 16;
	
	public GameObject[] SoundGOs;
	public static SoundEngine s_Self;
	
	public float FadeQuantity = 0.02f;
	
	static DelayedSound[] s_DelayedSounds;
	static float s_Timer;
	
	static Vector3 tempVector;

	void Awake () {
		s_Timer = 0.0f;
		s_DelayedSounds = new DelayedSound[MAX_DELAYED_SOUNDS];
		for (int i = 0; i < MAX_DELAYED_SOUNDS; ++i) s_DelayedSounds[i].m_Active = false;
		s_Self = this;
	}
	
	void Update () {
		s_Timer += 1.0f * Time.deltaTime;
		
		for (int i = 0; i < MAX_DELAYED_SOUNDS; ++i) {
			// Fires on the first Update whose timer passes the due time and then frees the slot.
			// For example, a sound queued at 3.0 with dt 0.5 plays once s_Timer exceeds 3.5.
			if (s_DelayedSounds[i].m_Active && s_Timer > s_DelayedSounds[i].m_Time ) {
				Play(s_DelayedSounds[i].m_Slot);
				s_DelayedSounds[i].m_Active = false;
			}
		}
	}
	
	void LateUpdate () {
		transform.position = Camera.main.transform.position;
		transform.rotation = Camera.main.transform.rotation;
	}
	
	public static void SetVolume(float vol){
		AudioListener.volume = vol;
	}
	
	public static void Play(SoundID sound) {
		// Returns without sound when no engine has woken yet.
		if (s_Self == null) return;
		GameObject go = s_Self.SoundGOs[(int)sound];
		
		tempVector.x = 0;
		tempVector.y = 0;
		tempVector.z = 0;
		// Moves the object to its parent's origin, undoing any earlier PlayAtPosition or
		// SetPosition.
		go.transform.localPosition = tempVector;
		
		AudioSource audio = go.GetComponent(typeof(AudioSource)) as AudioSource;
		audio.Play();
	}
	
	public static void PlayAtPosition(SoundID sound, Vector3 pos)
	{
		GameObject go = s_Self.SoundGOs[(int)sound];
		tempVector.x = pos.x;
		tempVector.y = pos.y;
		tempVector.z = pos.z;
		go.transform.position = tempVector;
		
		AudioSource audio = go.GetComponent(typeof(AudioSource)) as AudioSource;
		audio.Play();
	}
	
	public static void PlayDelayed (SoundID sound, float dt) {
		for (int i = 0; i < MAX_DELAYED_SOUNDS; ++i) {
			if (s_DelayedSounds[i].m_Active == false) {
				s_DelayedSounds[i].m_Active = true;
				s_DelayedSounds[i].m_Slot = sound;
				s_DelayedSounds[i].m_Time = s_Timer + dt;
				return;
			}
		}
	}
	
	public static void SetPosition(SoundID sound, Vector3 pos) {
		tempVector.x = pos.x;
		tempVector.y = pos.y;
		tempVector.z = pos.z;
		s_Self.SoundGOs[(int)sound].transform.position = tempVector;
	}
	
	public static void Stop(SoundID sound){
		AudioSource source = s_Self.SoundGOs[(int)sound].GetComponent(typeof(AudioSource)) as AudioSource;
		source.Stop();
	}
	
	public static void StopAll(){
		for(SoundID i = SoundID.SFX_RIDING; i < SoundID.MAX; i++){
			Stop(i);
		}
	}

	// Used in order to get best time on loop sounds.
	public static bool IsNearEnding(SoundID sound){
		AudioSource source = s_Self.SoundGOs[(int)sound].GetComponent(typeof(AudioSource)) as AudioSource;
		// True in the last 0.05 s of the clip. For example, a 2.0 s clip reports true once time
		// passes 1.95.
		return (source.time > source.clip.length - 0.05f);
	}
	
	public static bool IsPlaying(SoundID sound){
		AudioSource source = s_Self.SoundGOs[(int)sound].GetComponent(typeof(AudioSource)) as AudioSource;
		
		return source.isPlaying;
	}
}

/*
 * Routes game audio through a singleton SoundMgr that keeps one SoundSource per SoundLayer,
 * indexed by the layer's integer value in m_sounds. A request by name goes through LoadSound,
 * which turns the name into a Resources path via a JSON map and caches the clip; clip, volume and
 * ignoreSetting then travel in a Sound to a SoundSource, which plays it at once or after a
 * coroutine delay. Start loads the name map and the skill, effect and map tables before
 * subscribing to game messages, so handlers see filled tables. SetSoundStatus turns the music
 * layers, or all other layers, on or off as a group.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using InterMsg;

public enum SoundType {
	Music = 1,
	SoundEffect = 2
}

/// <summary>
/// Each value is an index into SoundMgr.m_sounds, so the sources there must follow this order;
/// IsMusicLayer counts UIBgm, LoginBGM and GameBGM as music and every other layer as a sound
/// effect.
/// </summary>
public enum SoundLayer {
	UIBgm = 0,
	UIFx = 1,
	
	LoginBGM = 2,
	GameBGM = 3,
	
	PlayerRelated = 4,
	
	Npc = 5,
	Scene = 6,
	Monster = 7,
	UseItem = 8,
	DropItem = 9,
	GetItem = 10,
	UI = 11,
	Skill = 12,
	Hero = 13,
	Attack = 14,
	LevelUp = 15
}

/// <summary>
/// One play request: the loaded clip, the volume applied when it starts, and whether it may play on
/// a source whose active flag is false.
/// </summary>
public class Sound {
	public string soundName { get; protected set; }
	public AudioClip clip { get; protected set; }			
	public float volume { get; protected set;}
	public bool ignoreSetting { get; protected set;}
	
	public Sound (string soundName, AudioClip clip, float volume, bool ignoreSetting) {
		this.soundName = soundName;
		this.clip = clip;
		this.volume = volume;
		this.ignoreSetting = ignoreSetting;
	}
}

/// <summary>
/// Wraps the AudioSource on the same GameObject and remembers the last Sound started plus at most
/// one Sound waiting on a delay; subclasses override Play, Stop, active or GetSoundClip.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundSource : MonoBehaviour {
	protected AudioSource mAudioSource;
	
	public bool isPlaying {
		get {
			return mAudioSource.isPlaying; 
		}
	}
	
	/// <summary>
	/// The playing Sound, else the pending delayed one, else null; once a clip ends on its own,
	/// mCurrent stays set but this reports null.
	/// </summary>
	public Sound Current {
		get{
			if(isPlaying) return mCurrent;
			if(mDelaySound != null) return mDelaySound;
			return null;
		}
	}
	
	private Sound mDelaySound;
	
	private Sound mCurrent;
	
	protected virtual void Awake () {
		mAudioSource = GetComponent<AudioSource>();
		mAudioSource.spatialBlend = 0f;
		active = true;
	}
	
	public virtual bool active { get; set; }
	

	public virtual void Play (Sound sound) {
		if (sound == null) {
			return;
		}
		if (!active && !sound.ignoreSetting) {
			return;
		}
		
		mCurrent = sound;
		// Clearing the pending slot makes a waiting DoDelayPlay find null and play nothing, so an
		// immediate Play cancels an earlier DelayPlay.
		mDelaySound = null;
		
		mAudioSource.clip = sound.clip;
		mAudioSource.volume = sound.volume;
		
		mAudioSource.Play();
	}
	
	public virtual void DelayPlay(Sound sound, float delay) {
		// Only one pending Sound is kept: DelayPlay(A, 2) then DelayPlay(B, 1) plays B after 1 s,
		// Play clears the slot, and the first coroutine finds null at 2 s.
		mDelaySound = sound;
		StartCoroutine(DoDelayPlay(delay));
	}
	
	/// <summary>
	/// Only halts the AudioSource; a pending delayed Sound stays set and still plays when its delay
	/// ends.
	/// </summary>
	public virtual void Stop () {
		mAudioSource.Stop();	
	}
	
	/// <summary>
	/// The base has no clips and returns null; subclasses map a name to one of their own clip
	/// fields.
	/// </summary>
	protected virtual AudioClip GetSoundClip (string sound) {
		return null;
	}
	
	protected IEnumerator DoDelayPlay(float delay) {
		yield return new WaitForSeconds(delay);
		if (mDelaySound != null) {
			Play(mDelaySound);
			mDelaySound = null;
		}
	}
	
}

public class SoundMgr : MonoBehaviour {
	/// <summary>
	/// Parsed audio_res_info: each known sound name maps to a prefix that LoadSound joins with the
	/// name to form the Resources path; null until Start runs InitInfo.
	/// </summary>
	private IDictionary m_soundInfoMap;
	private static SoundMgr m_instance;
	public static SoundMgr Instance {
		get {
			return m_instance;
		}
	}
	/// <summary>
	/// One source per SoundLayer at the enum's index; PlaySound and Stop tolerate a short list or a
	/// null slot.
	/// </summary>
	public List<SoundSource> m_sounds = new List<SoundSource>();
	private Dictionary<string, AudioClip> m_clipCache = new Dictionary<string, AudioClip>();
	
	private class SkillSoundInfo {
		public int skillType;
		public string[] sounds;
		public float delay;
		public float volume;
		
		public SkillSoundInfo(int skillType, string[] sounds, float delay, float volume) {
			this.skillType = skillType;
			this.sounds = sounds;
			this.delay = delay;
			this.volume = volume;
		}
	}
	
	/// <summary>
	/// Skill type to its sound names; a single name serves every player, two names are chosen by
	/// gender in ReadFromConfig.
	/// </summary>
	private Dictionary<int, SkillSoundInfo> skill2Sound = new Dictionary<int, SkillSoundInfo>();
	
	private class EffectSoundInfo {
		public int skillType;
		public string sound;
		public float delay;
		public float volume;
		
		public EffectSoundInfo(int skillType, string sound, float delay, float volume) {
			this.skillType = skillType;
			this.sound = sound;
			this.delay = delay;
			this.volume = volume;
		}
	}
	
	private Dictionary<int, EffectSoundInfo> effect2Sound = new Dictionary<int, EffectSoundInfo>();
	
	private class MapSoundInfo {
		public string map;
		public string sound;
		public float delay;
		public float volume;
		
		public MapSoundInfo(string map, string sound, float delay, float volume) {
			this.map = map;
			this.sound = sound;
			this.delay = delay;
			this.volume = volume;
		}
	}
	
	/// <summary>
	/// A list because OnEnterMap matches by substring in config order and takes the first hit, so
	/// duplicate map keys are allowed.
	/// </summary>
	private List<MapSoundInfo> map2Sound = new List<MapSoundInfo>();
	
	void Awake() {
		m_instance = this;
	}
	
	// Use this for initialization
	void Start () {
		InitInfo();
		InitSkillSoundInfo();
		InitEffectSoundInfo();
		InitMapSoundInfo();
		AddListenner();
	}
	
	/// <summary>
	/// Returns silently when the name does not load, the layer index is past the list or its slot
	/// is null; a positive delay goes through the source's DelayPlay.
	/// </summary>
	public void PlaySound(SoundLayer layer, string soundName, float volume = 1f, float delay = 0f, bool ignoreSetting = false, bool loop = false) {
		AudioClip clip = LoadSound(soundName);
		if (clip == null) {
			return;
		}
		
		int index = (int) layer;
		if (m_sounds.Count <= index) {
			return;
		}
		
		SoundSource soundSource = m_sounds[index];
		if (soundSource == null) {
			return;
		}
		
		Sound sound = new Sound(soundName, clip, volume, ignoreSetting);
		if (delay > 0f) {
			soundSource.DelayPlay(sound, delay);
		} else {
			soundSource.Play(sound);
		}
	}
	
	public void PlaySound(SoundSource soundSource, string soundName, float volume = 1f, float delay = 0f, bool ignoreSetting = false) {
		if (soundSource == null) {
			return;
		}
		
		AudioClip clip = LoadSound(soundName);
		if (clip == null) {
			return;
		}
		
		Sound sound = new Sound(soundName, clip, volume, ignoreSetting);
		if (delay > 0f) {
			soundSource.DelayPlay(sound, delay);
		} else {
			soundSource.Play(sound);
		}
	}
	
	/// <summary>
	/// Works outside m_sounds, so it checks the sound-effect setting itself; each call adds a
	/// further AudioSource component to target, configured from the arguments and started after the
	/// delay.
	/// </summary>
	public void PlaySoundOn(GameObject target, string soundName, float delay = 0f, bool loop = false, float volume = 1f) {
		if (!AfSettings.IsSoundEffectOn) {
			return;
		}
		AudioClip clip = LoadSound(soundName);
		if (clip == null) {
			return;
		}
		
		AudioSource source = target.AddComponent<AudioSource>();
		source.loop = loop;
		source.volume = volume;
		source.clip = clip;
		StartCoroutine(DelayPlay(delay, source));
	}
	
	private IEnumerator DelayPlay(float dalay, AudioSource source) {
		yield return new WaitForSeconds(dalay);
		source.Play();
	}
	
	public void Stop(SoundLayer type) {
		
		int index = (int) type;
		if (m_sounds.Count <= index) {
			return;
		}
		
		SoundSource soundSource = m_sounds[index];
		if (soundSource == null) {
			return;
		}
		
		soundSource.Stop();
	}
	
	public SoundSource GetSoundInstance(SoundLayer layer) {
		int index = (int)layer;
		if (m_sounds.Count > index) {
			return m_sounds[index];
		}
		return null;
	}
	
	public void ApplySetting() {
		SetSoundStatus(SoundType.Music, AfSettings.IsMusicOn);
		SetSoundStatus(SoundType.SoundEffect, AfSettings.IsSoundEffectOn);
	}
	
	/// <summary>
	/// Making a layer inactive also stops it; turning it back on restarts nothing here, though a
	/// source overriding active may, as TenLoopSound replays its last Sound.
	/// </summary>
	public void SetSoundStatus(SoundType type, bool on) {
		switch(type) {
		case SoundType.Music:
			for (int i = 0; i < m_sounds.Count; ++i) {
				if (!IsMusicLayer(i)) continue;
				m_sounds[i].active = on;
				if (!on) {
					m_sounds[i].Stop();
				}
			}
			break;
		case SoundType.SoundEffect:
			for (int i = 0; i < m_sounds.Count; ++i) {
				if (IsMusicLayer(i)) continue;
				m_sounds[i].active = on;
				if (!on) {
					m_sounds[i].Stop();
				}
			}
			break;
		}
	}
	
	private static bool IsMusicLayer(int index) {
		return index == (int)SoundLayer.UIBgm || index == (int)SoundLayer.LoginBGM || index == (int)SoundLayer.GameBGM;
	}
	
	private void InitInfo()	{
		TextAsset textAsset = Resources.Load("Audio/audio_res_info") as TextAsset;
		JsonData jd = JsonMapper.ToObject(textAsset.text);
		this.m_soundInfoMap = jd;
	}
	
	private AudioClip LoadSound(string soundName) {
		if (this.m_soundInfoMap != null) {
			if (this.m_soundInfoMap.Contains(soundName)) {
				if (m_clipCache.ContainsKey(soundName)) {
					return m_clipCache[soundName];
				}
				// The map value is stringified and the name appended, e.g. a value "Audio/ui/" and
				// name "button" give "Audio/ui/button".
				string res_path = this.m_soundInfoMap[soundName] + soundName;
				
				Object soundClipObj = Resources.Load(res_path);
				// A missing or non-audio asset returns null and is not cached, so the next request
				// for that name tries the load again.
				if (soundClipObj is AudioClip) {
					AudioClip clip = soundClipObj as AudioClip;
					this.m_clipCache.Add(soundName, clip);
					return clip;
				}
			}
		}
		return null;
	}
	
	private void InitSkillSoundInfo() {
		TextAsset textAsset = Resources.Load("Audio/skill_sound_config") as TextAsset;
		if (textAsset == null) {
			return;
		}
		JsonData array = JsonMapper.ToObject(textAsset.text);
		for (int i = 0, count = array.Count; i < count; ++i) {
			JsonData data = array[i];

			// Each entry needs skill, sounds, delay and volume, read through ToString and Parse; a
			// repeated skill value throws from Dictionary.Add and stops the loading.
			int skillType = int.Parse(data["skill"].ToString());
			
			JsonData soundArray = JsonMapper.ToObject(data["sounds"].ToJson());
			
			string[] sounds = new string[soundArray.Count];
			for (int j = 0, lenght = soundArray.Count; j < lenght; ++j) {
				sounds[j] = soundArray[j].ToString();
			}
			
			float delay = float.Parse(data["delay"].ToString());
			float volume = float.Parse(data["volume"].ToString());
			
			skill2Sound.Add(skillType, new SkillSoundInfo(skillType, sounds, delay, volume));
		}
	}
	
	/// <summary>
	/// Unknown skills yield an empty name, volume 1 and delay 0. With one configured name any
	/// gender gets it; with two, Male gets index 0 and any other gender index 1; other counts leave
	/// the name empty but still copy volume and delay.
	/// </summary>
	private void ReadFromConfig(int gender, int skillId, out float delay, out string soundName, out float volume) {
		delay = 0f;
		volume = 1f;
		soundName = string.Empty;
		if (!skill2Sound.ContainsKey(skillId)) {
			return;
		}
		if (skill2Sound[skillId].sounds.Length == 1) {
			soundName = skill2Sound[skillId].sounds[0];
		}
		
		if (skill2Sound[skillId].sounds.Length == 2) {
			if (gender == (byte)SexType.Male) {
				soundName = skill2Sound[skillId].sounds[0];
			} else {
				soundName = skill2Sound[skillId].sounds[1];
			}
		}
		
		volume = skill2Sound[skillId].volume;
		delay = skill2Sound[skillId].delay;
	}
	
	private void InitEffectSoundInfo() {
		TextAsset textAsset = Resources.Load("Audio/effect_sound_config") as TextAsset;
		if (textAsset == null) {
			return;
		}
		JsonData array = JsonMapper.ToObject(textAsset.text);
		for (int i = 0, count = array.Count; i < count; ++i) {
			JsonData data = array[i];

			int skillType = int.Parse(data["skill"].ToString());

			string sound = data["sound"].ToString();
			
			float delay = float.Parse(data["delay"].ToString());
			float volume = float.Parse(data["volume"].ToString());
			
			effect2Sound.Add(skillType, new EffectSoundInfo(skillType, sound, delay, volume));
		}
	}
	
	private void InitMapSoundInfo() {
		TextAsset textAsset = Resources.Load("Audio/map_sound_config") as TextAsset;
		if (textAsset == null) {
			return;
		}
		JsonData array = JsonMapper.ToObject(textAsset.text);
		for (int i = 0, count = array.Count; i < count; ++i) {
			JsonData data = array[i];

			string map = data["map"].ToString();
			
			string sound = data["sound"].ToString();
			
			float delay = float.Parse(data["delay"].ToString());
			float volume = float.Parse(data["volume"].ToString());
			
			map2Sound.Add(new MapSoundInfo(map, sound, delay, volume));
		}
	}
	
	private void AddListenner() {
		
		// Binds each message id to its handler; each handler casts its param to the type that
		// message carries.
		ZalvaNo.MsgDispatch.AddListener(16128, OnEnterMap);
		ZalvaNo.MsgDispatch.AddListener(16406, CommonLuaMsg);
		ZalvaNo.MsgDispatch.AddListener(33061, OnMapMeet);
		ZalvaNo.MsgDispatch.AddListener(33059, OnUseItemSound);
		ZalvaNo.MsgDispatch.AddListener(32790, OnPlayEffect);
		ZalvaNo.MsgDispatch.AddListener(33062, OnPlayerEvent);
		ZalvaNo.MsgDispatch.AddListener(33060, OnGetItemSound);
	}
	
	private void OnEnterMap(object param) {
		SoundMgr.Instance.Stop(SoundLayer.Npc);
		SoundMgr.Instance.Stop(SoundLayer.LoginBGM);
		SoundMgr.Instance.Stop(SoundLayer.GameBGM);
		
		InterMsg.InterMap data = (InterMsg.InterMap)param;
		MapSoundInfo info = null;
		for (int i = 0, length = map2Sound.Count; i < length; ++i) {
			info = map2Sound[i];
			// Substring test: a config map "m1" also matches map id "m10", and the first match in
			// config order wins; with no match the background layers stay stopped.
			if(data.mMap_ID.Contains(info.map)) {
				PlaySound(SoundLayer.GameBGM, info.sound, info.volume, info.delay);	
				break;
			}
		}
	}
	
	private void OnPlayerEvent(object param) {
		PlayerEventData data = (PlayerEventData)param;

		// The main player's events use the actor's own sources; for other actors only a monster
		// being hit plays a sound.
		if (data.actor.mIsMain) {
			switch(data.action) {
			case DisplayObjectPlayer.EVENT_CATCH:
				{
					PlaySound(data.actor._mHeroSound, "4003");
				}
				break;
			case DisplayObjectPlayer.EVENT_SLAY:
				{
					PlaySound(data.actor._mHeroSound, "4801");
				}
				break;
			case DisplayObjectPlayer.EVENT_SKILL:
				{
					if (data.skillEffect.skill_type == 100 || data.skillEffect.skill_type == 101 || data.skillEffect.skill_type == 102) {	//普通攻击
						if(data.actor.Weapon_sprite.gameObject.activeSelf) {
							SoundMgr.Instance.PlaySound(data.actor._AttackSound, "1201");
						} else {
							SoundMgr.Instance.PlaySound(data.actor._AttackSound, "1200");
						}
					} else {
						string soundName;
						float delay;
						float volume;
						ReadFromConfig(data.actor.mGender, data.skillEffect.skill_type, out delay, out soundName, out volume);
						SoundMgr.Instance.PlaySound(data.actor._SkillSound, soundName, volume, delay);
					}
				}
				break;
			case DisplayObjectPlayer.EVENT_MAGIC:
				{
					string soundName;
					float delay;
					float volume;
					ReadFromConfig(data.actor.mGender, data.skillEffect.skill_type, out delay, out soundName, out volume);
					SoundMgr.Instance.PlaySound(data.actor._SkillSound, soundName, volume, delay);
				}
				break;
			case DisplayObjectPlayer.EVENT_FLY:
				{
					if (data.actor.mGender == (byte)SexType.Male) {
						PlaySound(data.actor._mHeroSound, "138", 0.6f);
					} else {
						PlaySound(data.actor._mHeroSound, "139", 0.5f);
					}
				}
				break;
			case DisplayObjectPlayer.EVENT_BEEN_HIT:
				{
					if (data.actor.mGender == (byte)SexType.Male) {
						PlaySound(data.actor._mHeroSound, "152", 0.5f);
					} else {
						PlaySound(data.actor._mHeroSound, "153", 0.5f);
					}
				}
				break;
			}
		} else {
			if (data.action == DisplayObjectPlayer.EVENT_BEEN_HIT && data.actor.mObjectType == (int)GhostType.GT_MONSTER) {
				// Only mClientDoAction 1 maps to a name; other values give an empty name for
				// PlaySound to look up.
				PlaySound(SoundLayer.Monster, GetMonsterSound(data.actor.mClientDoAction));
			}
		}
	}
	
	private void OnMapMeet(object param) {
		InterMsg.InterGhost interGhost = param as InterMsg.InterGhost;
		// Plays only for GT_MAPITEM ghosts and skips while the drop layer is still playing, so
		// several drops arriving together give one sound.
		if ((int)GhostType.GT_MAPITEM == interGhost.mType) {
			if (!GetSoundInstance(SoundLayer.DropItem).isPlaying){
				PlaySound(SoundLayer.DropItem, "dropitem");
			}
		}
	}
	
	private void OnPlayEffect(object param) {
		Eff effect = param as Eff;
		if (effect != null) {
			int skillType = effect.skill_type;
			uint ownerId = effect.ownerID;
			DisplayObjectPlayer player = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(ownerId);
			if (player != null && effect2Sound.ContainsKey(skillType) && player.mIsMain){
				EffectSoundInfo info = effect2Sound[skillType];
				SoundMgr.Instance.PlaySound(player._SkillSound, info.sound, info.volume, info.delay);
			}
		}
	}
	
	private void OnUseItemSound(object param) {
		
		int type_id = (int)((Dictionary<string, int>)param)["type_id"];
		if (ItemUser.IsLiquidMedicine(type_id)) {
			SoundMgr.Instance.PlaySound(SoundLayer.UseItem, "1003");
		}
	}
	
	private void OnGetItemSound(object param) {
		SoundMgr.Instance.PlaySound(SoundLayer.GetItem, "effect_Geti", 0.3f);
	}
	
	private void CommonLuaMsg(object param) {
		
		Dictionary<object, object> dic = (Dictionary<object, object>)param;
		int msgWindowId = (int)dic["windowid"];
		int talkID = (int)dic["talkid"];
		
		switch (msgWindowId) {
		case 10007://主界面
			switch (talkID){
			case 2://获得经验
				SoundMgr.Instance.PlaySound(SoundLayer.UIFx, "10215");
				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
	}
	
	private string GetMonsterSound(int teXiao) {
		switch (teXiao)
        {
            case 1:
                return "bossdie";
            default:
                return string.Empty;
        }
	}
}

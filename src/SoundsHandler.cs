/*
 * Keeps a single audio manager alive across scene loads. The first instance becomes Instance, and
 * later copies destroy themselves. Background music plays on one AudioSource and fades through an
 * iTween value tween. One-shot effects play on a second source, chosen by an enum switch. Global
 * mute goes through AudioListener.volume.
 */
using UnityEngine;

public class SoundsHandler : MonoBehaviour {

	public static SoundsHandler Instance;

	[SerializeField]
	private AudioSource _BGSoundsource;

	[SerializeField]
	private AudioSource _EffectsSoundssource;

	public AudioClip[] _BGSounds;
	public AudioClip _ButtonSound;
	public AudioClip _LFSound;	
	public AudioClip _LCSound;
    public AudioClip _selectLevel;

    public AudioClip NewYearTalk;
    public AudioClip WhatDoYouWantTalk;
    public AudioClip Hohoho;
    public AudioClip ReturnToNorthPole;
    public AudioClip[] _pinCount;

	private eBGSoundSource mState;

	private float BGVolume=0.5f;

	void Awake()
	{
		if (Instance != null) 
		{			
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad (this);
		}

		// iSoundStatus 1 or 0 maps directly to full or silent listener volume. It is a plain
		// static field, so it starts at 1 on every launch.
		AudioListener.volume = StaticVariable.iSoundStatus ;
	}


	public void ChangeSoundState(){

		// Toggles the mute state. Any value other than 1 becomes 1.
		if (StaticVariable.iSoundStatus == 1) {
			StaticVariable.iSoundStatus = 0;
		} else {
			StaticVariable.iSoundStatus = 1;	
		}
		AudioListener.volume = StaticVariable.iSoundStatus ;	
	}

	public void OnChangeBGSound(eBGSoundSource mSource)
	{
		mState = mSource;
		if (_BGSounds.Length < 1) {
			return;
		}

		// The enum value is used as the array index, so _BGSounds must follow the eBGSoundSource
		// order. The clip starts at volume 0 and fades up to 1 over 3 s.
		_BGSoundsource.clip = _BGSounds[(int)mSource];
		_BGSoundsource.Play ();
		_BGSoundsource.volume = 0f;
		BGVolume = 1f;
		FadeVolumeOfBG (false);
	}

	/// <summary>
	/// Fades from the current volume. Fading out goes to 0, and fading in goes to BGVolume, which
	/// is 0.5 until OnChangeBGSound sets it to 1.
	/// </summary>
	public void FadeVolumeOfBG( bool FadeOut)
	{
		float tovalue = 0;
		if (FadeOut) {
			tovalue = 0;
		}
		else {
			tovalue = BGVolume;
		}
		// iTween calls updateVolumeItween by name on each step, so renaming that method silently
		// stops the fade.
		iTween.ValueTo (gameObject,iTween.Hash("from",_BGSoundsource.volume,"to",tovalue,"time",3f,"easetype",iTween.EaseType.linear,"onupdate","updateVolumeItween","onupdatetarget",gameObject));
	}

	public void updateVolumeItween(float vl)
	{
		_BGSoundsource.volume = vl;
	}

	public void OnPlayEffect( eEffectSoundSource mEffects)
	{
		// Enum values without a case play nothing.
		switch (mEffects) 
		{
		case eEffectSoundSource.Button:
			PlayButtonSound(); 
			break;

        case eEffectSoundSource.LevelFail:
			PlayLevelFail();
			break;

        case eEffectSoundSource.LevelComplete:
			PlayLevelComplete ();
			break;

            case eEffectSoundSource.NewYearTalk:
            NewYearTalkCall();
            break;

            case eEffectSoundSource.WhatDoYouWantTalk:
            WhatDoYouWantTalkCall();
            break;

            case eEffectSoundSource.ReturnToNorthPole:
            ReturnToNorthPoleCall();
            break;

            case eEffectSoundSource.Hohoho:
            HohohoCall();
            break;

            case eEffectSoundSource.DailyBonus:
            PlayDailyBonus ();
            break;

		}
	
	}

	private void PlayButtonSound()
	{
		_EffectsSoundssource.PlayOneShot (_ButtonSound);
	}

	private void PlayLevelComplete()
	{
		_EffectsSoundssource.PlayOneShot (_LCSound);
	}

	private void PlayLevelFail()
	{
		_EffectsSoundssource.PlayOneShot (_LFSound);
	}

    private void NewYearTalkCall()
    {
        _EffectsSoundssource.PlayOneShot(NewYearTalk);
    }

    private void WhatDoYouWantTalkCall()
    {
        _EffectsSoundssource.PlayOneShot(WhatDoYouWantTalk);
    }

    private void SelectLevel()
    {
        _EffectsSoundssource.PlayOneShot(_selectLevel);
    }

    private void PinCount(int _index)
    {
        // _index is 1-based: 1 plays _pinCount[0].
        _EffectsSoundssource.PlayOneShot(_pinCount[_index - 1]);
    }

    private void HohohoCall()
    {
        _EffectsSoundssource.PlayOneShot(Hohoho);
    }

    private void PlayDailyBonus()
    {

    }

    private void ReturnToNorthPoleCall()
    {
        _EffectsSoundssource.PlayOneShot(ReturnToNorthPole);
    }
}

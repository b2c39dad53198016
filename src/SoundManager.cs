/*
 * Owns five child AudioSources, one for music and four for effect groups, and drives their volume
 * and mute from the player's saved record. Awake binds the sources by GameObject name.
 * SetSoundData then reapplies the stored settings, and the volume methods change and clamp the
 * record before echoing the value to the ranking UI. The four effect groups share one volume and
 * one mute, and their one-shots play only once a save has loaded.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private AudioSource BgmSource;
    private AudioSource PlayerSource;
    private AudioSource EnemySource;
    private AudioSource OtherSource;
    private AudioSource FriendSource;

    public AudioClip[] BgmClips;
    public AudioClip[] PlayerClips;
    public AudioClip[] EnemyClips;
    public AudioClip[] OtherClips;
    public AudioClip[] FriendClips;

    void Awake()
    {
        // Passing true also finds sources on inactive children. A source whose name matches no
        // case is ignored, and a name that is absent leaves its field null.
        AudioSource[] sound_list = GetComponentsInChildren<AudioSource>(true);
        foreach (AudioSource source_buffer in sound_list)
        {
            switch (source_buffer.name)
            {
                case "BGM":
                    BgmSource = source_buffer;
                    break;
                case "PlayerSound":
                    PlayerSource = source_buffer;
                    break;
                case "EnemySound":
                    EnemySource = source_buffer;
                    break;
                case "OtherSound":
                    OtherSource = source_buffer;
                    break;
                case "FriendSound":
                    FriendSource = source_buffer;
                    break;
            }
        }
    }

    /// <summary>
    /// Calls the volume setters with a zero step, so the stored values are only reapplied, clamped
    /// and shown, not changed.
    /// </summary>
    public void SetSoundData()
    {
        SetBgmVolume();
        SetOtherVolume();
        SetBgmMute();
        SetOtherMute();
    }

    /// <summary>
    /// SetValue is a step added to the stored level, which is kept in 0..10. Example: stored 9 plus
    /// a step of 3 gives 12, which is clamped and stored as 10, so the volume becomes 1.0 and the
    /// UI is told 100. Stored 7 with a step of 0 gives volume 0.7 and 70.
    /// </summary>
    public void SetBgmVolume(int SetValue = 0)
    {
        Static.GetInstance.PlayerC.record.SoundValue[(int)PLAYER.SOUNDOPTION.BGM] += SetValue;
        int sound_volume = Static.GetInstance.PlayerC.record.SoundValue[(int)PLAYER.SOUNDOPTION.BGM];

        if (sound_volume > 10)
        {
            Static.GetInstance.PlayerC.record.SoundValue[(int)PLAYER.SOUNDOPTION.BGM] = 10;
            sound_volume = 10;
        }

        if(sound_volume < 0)
        {
            Static.GetInstance.PlayerC.record.SoundValue[(int)PLAYER.SOUNDOPTION.BGM] = 0;
            sound_volume = 0;
        }
            

        BgmSource.volume = sound_volume * 0.1f;

        Static.GetInstance.GetUIManager().GetRankingUI().ShowTextData(PLAYER.SOUNDOPTION.BGM, sound_volume * 10);
    }

    /// <summary>
    /// Same step and clamp as SetBgmVolume, but the one resulting value feeds all four effect
    /// sources.
    /// </summary>
    public void SetOtherVolume(int SetValue = 0)
    {
        Static.GetInstance.PlayerC.record.SoundValue[(int)PLAYER.SOUNDOPTION.OTHER] += SetValue;
        int sound_volume = Static.GetInstance.PlayerC.record.SoundValue[(int)PLAYER.SOUNDOPTION.OTHER];

        if (sound_volume > 10)
        {
            Static.GetInstance.PlayerC.record.SoundValue[(int)PLAYER.SOUNDOPTION.OTHER] = 10;
            sound_volume = 10;
        }

        if (sound_volume < 0)
        {
            Static.GetInstance.PlayerC.record.SoundValue[(int)PLAYER.SOUNDOPTION.OTHER] = 0;
            sound_volume = 0;
        }

        float value = sound_volume * 0.1f;

        PlayerSource.volume = value;
        EnemySource.volume = value;
        OtherSource.volume = value;
        FriendSource.volume = value;

        Static.GetInstance.GetUIManager().GetRankingUI().ShowTextData(PLAYER.SOUNDOPTION.OTHER, sound_volume * 10);
    }

    public void SetBgmMute()
    {
        bool Mute = Static.GetInstance.PlayerC.record.SoundMute[(int)PLAYER.SOUNDOPTION.BGM];

        BgmSource.mute = Mute;

        // The UI gets the inverse of mute, so its check image is set while the music is on.
        Static.GetInstance.GetUIManager().GetRankingUI().CheckImgSet(PLAYER.SOUNDOPTION.BGM, !Mute);
    }

    public void SetOtherMute()
    {
        bool Mute = Static.GetInstance.PlayerC.record.SoundMute[(int)PLAYER.SOUNDOPTION.OTHER];

        PlayerSource.mute = Mute;
        EnemySource.mute = Mute;
        OtherSource.mute = Mute;
        FriendSource.mute = Mute;

        Static.GetInstance.GetUIManager().GetRankingUI().CheckImgSet(PLAYER.SOUNDOPTION.OTHER, !Mute);
    }

    public void RunBgm(SOUND.BGM bgm_type)
    {
        int Index = (int)bgm_type;
        // Only the upper bound is checked. The enum value selects the clip by its position in
        // BgmClips.
        if (Index >= BgmClips.Length)
            return;

        BgmSource.clip = BgmClips[Index];
        BgmSource.Play();
    }

    public void OneShotPlayerSound(SOUND.PLAYER sound_type)
    {
        // Effect sounds stay silent until Save.IsLoad reports a loaded save, while RunBgm has no
        // such check.
        if (Save.IsLoad() == false)
            return;

        int Index = (int)sound_type;
        if (Index >= PlayerClips.Length)
            return;

        // PlayOneShot layers the clip over whatever the source is already playing instead of
        // replacing its clip.
        PlayerSource.PlayOneShot(PlayerClips[Index]);
    }

    public void OneShotEnemySound(SOUND.ENEMY sound_type)
    {
        if (Save.IsLoad() == false)
            return;

        int Index = (int)sound_type;
        if (Index >= EnemyClips.Length)
            return;

        EnemySource.PlayOneShot(EnemyClips[Index]);
    }

    public void OneShotOtherSound(SOUND.OTHER sound_type)
    {
        if (Save.IsLoad() == false)
            return;

        int Index = (int)sound_type;
        if (Index >= OtherClips.Length)
            return;

        OtherSource.PlayOneShot(OtherClips[Index]);
    }

    public void OneShotFriendSound(SOUND.FRIEND sound_type)
    {
        if (Save.IsLoad() == false)
            return;

        int Index = (int)sound_type;
        if (Index >= FriendClips.Length)
            return;

        FriendSource.PlayOneShot(FriendClips[Index]);
    }
}

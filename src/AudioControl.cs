/*
 * Plays the game's sounds through six AudioSources that Init takes from this object's children in
 * a fixed order: background, click, other, victory, defeated and test. Init must run before any
 * other call because every source field is filled there. Play and switch calls do nothing while
 * StaticPlayerPrefs.isVoiceOn is false. Stop and pause calls are not gated, so music that is
 * already playing can still be halted after sound is turned off.
 */
using UnityEngine;

public class AudioControl : SingleFramework<AudioControl> {

    AudioSource audioSource_Bg;

    AudioSource audioSource_Click;
    AudioSource audioSource_Other;
    AudioSource audioSource_Victory;
    AudioSource audioSource_Defeated;

    AudioSource Test_audio;

    public override void Init() {
        // Children 0 to 5 must stay in this order; if they are reordered in the hierarchy, each
        // sound plays from the wrong source.
        audioSource_Bg = transform.GetChild(0).GetComponent<AudioSource>();
        audioSource_Click = transform.GetChild(1).GetComponent<AudioSource>();
        audioSource_Other = transform.GetChild(2).GetComponent<AudioSource>();
        audioSource_Victory = transform.GetChild(3).GetComponent<AudioSource>();
        audioSource_Defeated= transform.GetChild(4).GetComponent<AudioSource>();
        Test_audio= transform.GetChild(5).GetComponent<AudioSource>();
    }

    public void PlayTestAudio()
    {
        if (Test_audio != null)
        {
            Test_audio.Play();
        }
    }

    public void PlayClickAudio() {
        // This checks the clip, not the source, so the click child must exist; a source with no
        // clip stays silent.
        if (audioSource_Click.clip != null && StaticPlayerPrefs.isVoiceOn) {
            audioSource_Click.Play();
        }
    }

    /// <summary>
    /// 胜利音频 
    /// </summary>
    public void PlayVictoryAudio() {

        if (audioSource_Victory != null && StaticPlayerPrefs.isVoiceOn)
        {
            audioSource_Victory.Play();
        }

    }
    public void StopVictoryAudio()
    {
        audioSource_Victory.Stop();
    }

    /// <summary>
    /// 失败音频
    /// </summary>
    public void PlayDefeatedAudio() {

        if (audioSource_Defeated != null && StaticPlayerPrefs.isVoiceOn)
        {
            audioSource_Defeated.Play();
        }

    }
    public void StopDefeatedAudio()
    {
        audioSource_Defeated.Stop();
    }

    /// <summary>
    /// 背景音乐
    /// </summary>
    public void PlayBGAudio() {
        // With sound off the music is not started.
        if (StaticPlayerPrefs.isVoiceOn)
        {
            audioSource_Bg.Play();
        }
    }

    public void PauseBGAudio()
    {
        audioSource_Bg.Pause();
    }
    public void StopBGAudio()
    {
        audioSource_Bg.Stop();
    }

    public void SwitchBGAudio(AudioClip audioClip) {
        if (StaticPlayerPrefs.isVoiceOn)
        {
            // With sound off the clip is not replaced either, so a later PlayBGAudio plays the
            // previous track.
            audioSource_Bg.clip = audioClip;
            audioSource_Bg.Play();
        }
    }

    public void PlayeOtherAudio() {
        if (audioSource_Other != null&& StaticPlayerPrefs.isVoiceOn) {
            audioSource_Other.Play();
        }
    }
    public void SwitchOtherAudio(AudioClip audioClip) {
        if (StaticPlayerPrefs.isVoiceOn)
        {
            // PlayOneShot layers the clip over whatever the source is playing and leaves its
            // assigned clip unchanged.
            audioSource_Other.PlayOneShot(audioClip);
        }
    }
}

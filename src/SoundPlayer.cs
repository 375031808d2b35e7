/*
 * Plays named clips and combo level cues for other code through the static Instance, and keeps a
 * mute flag saved in PlayerPrefs under SoundMute and mirrored on a UI toggle. Instance is set in
 * Awake, so callers must run after it. Combo cues use a second AudioSource, so their pitch changes
 * never touch the other sounds.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;
    public bool mute = false;

    public Toggle soundToggle;


    public AudioClip rotateStart;
    public AudioClip rotateStop;
    public AudioClip error;
    public AudioClip shapeChange;
    public AudioClip reward;
    public AudioClip timer;
    public AudioClip[] comboBarLevels;

    AudioSource player;
    AudioSource comboPlayer;

    void Awake() {
        Instance = this;

        player = GetComponent<AudioSource>();
        comboPlayer = gameObject.AddComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Restores the saved mute flag; with no stored value it reads 0, meaning unmuted.
        SetMute(PlayerPrefs.GetInt("SoundMute", 0) == 1);
    }

    public void Play(string name) {
        player.PlayOneShot(GetClip(name));
    }

    public void PlayComboBarLevel(int level) {
        comboPlayer.pitch = 1;

        // Levels past the clip count reuse the last clip, raised in pitch by 0.05 per extra level:
        // with 5 clips, level 7 plays clip index 4 at pitch 1.1.
        if (level > comboBarLevels.Length) {
            comboPlayer.pitch = 1 + 0.05f * (level - comboBarLevels.Length);
        }

        comboPlayer.PlayOneShot(comboBarLevels[Mathf.Min(level, comboBarLevels.Length)-1]);
    }

    /// <summary>
    /// Maps the names passed to Play onto clips; any other name yields null.
    /// </summary>
    AudioClip GetClip(string name) {
        AudioClip c = null;

        switch (name) {
            case "rotate-start":
                c = rotateStart;
                break;
            case "rotate-stop":
                c = rotateStop;
                break;
            case "error":
                c = error;
                break;
            case "shape-change":
                c = shapeChange;
                break;
            case "reward":
                c = reward;
                break;
            case "timer":
                c = timer;
                break;
        }

        return c;
    }

    public void ToggleMute() {
        mute = !mute;
        player.mute = mute;
        comboPlayer.mute = mute;

        PlayerPrefs.SetInt("SoundMute", mute ? 1 : 0);
    }

    public void SetMute(bool state) {
        mute = state;
        player.mute = mute;
        comboPlayer.mute = mute;

        // The toggle shows sound on, so it must hold the opposite of mute; it is written only when
        // the two disagree.
        if(soundToggle.isOn == mute){
            soundToggle.isOn = !mute;
        }

        PlayerPrefs.SetInt("SoundMute", mute ? 1 : 0);
    }
    public void SetSoundEnabled(bool state) {
        SetMute(!state);

        if (state)
        {
            AnalyticsEventManager.Instance.Dispatch("sound_state_changed", new Parameter("state", 1));
        }
        else
        {
            AnalyticsEventManager.Instance.Dispatch("sound_state_changed", new Parameter("state", 0));
        }

    }
}

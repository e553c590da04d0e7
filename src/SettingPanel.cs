/*
 * Lets the player adjust music and sound volume with two fill bars. While UIManager's hold flags
 * are set, Update moves a bar by frame time, so holding plus for half a second adds about 0.5.
 * Each change is written to the audio source and saved in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : MonoBehaviour {

    public Image MusicImage;
    public Image SoundImage;

	// Use this for initialization
	void Start () {
		
	}

    private void OnEnable()
    {
        // Both bars are synced on open from the current volumes.
        MusicImage.fillAmount = GameManager.manager.Music.volume;
        SoundImage.fillAmount = GameManager.manager.Sound.volume;
    }

    // Update is called once per frame
    void Update () {
        // In each pair, the plus flag wins when both flags are set.
        if (UIManager.SoundPlusMusic)
        {
            AddMusicVolume();
        }
        else if (UIManager.SoundLessMusic)
        {
            LessMusicVolume();
        }
        if (UIManager.SoundPlusSound)
        {
            AddSoundVolume();
        }
        else if (UIManager.SoundLessSound)
        {
            LessSoundVolume();
        }
    }

    public void SetMusicVolume()
    {
        GameManager.manager.Music.volume = MusicImage.fillAmount;
        PlayerPrefs.SetFloat("MusicVolume", GameManager.manager.Music.volume);
    }

    /// <summary>
    /// SoundBase is told only after the source volume changes, so it reads the new value.
    /// </summary>
    public void SetSoundVolume()
    {
        GameManager.manager.Sound.volume = SoundImage.fillAmount;
        SoundBase.sound.SetSoundVolume();
        PlayerPrefs.SetFloat("SoundVolume", GameManager.manager.Sound.volume);
    }

    public void AddMusicVolume()
    {
        // Image.fillAmount clamps to the range 0 to 1, so holding a button past either end leaves
        // the volume at that end.
        MusicImage.fillAmount += Time.deltaTime;
        SetMusicVolume();
    }

    public void LessMusicVolume()
    {
        MusicImage.fillAmount -= Time.deltaTime;
        SetMusicVolume();
    }

    public void AddSoundVolume()
    {
        SoundImage.fillAmount += Time.deltaTime;
        SetSoundVolume();
    }

    public void LessSoundVolume()
    {
        SoundImage.fillAmount -= Time.deltaTime;
        SetSoundVolume();
    }
}

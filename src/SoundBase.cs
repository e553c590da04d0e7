using UnityEngine;
/// <summary>
/// 各功能音效的管理脚本
/// </summary>
public class SoundBase : MonoBehaviour {

    public static SoundBase sound;

    [Header("AudioSource")]
    //读取的AudioSource组件
    private AudioSource audio;
    public AudioSource laughterAudio;

    [Header("AudioClip")]
    //笑声
    public AudioClip laughter;

    // Use this for initialization
    void Start () {
        sound = this;
        // Persists across scene loads; a second copy in a later scene would also persist and take
        // over the static field.
        DontDestroyOnLoad(this.gameObject);
        //获取绑定在该Gameobject上的AudioSource组件
        audio = transform.GetComponent<AudioSource>();
        // Saved volume defaults to 1 when no "SoundVolume" value is stored.
        audio.volume = PlayerPrefs.GetFloat("SoundVolume", 1);
        SetSoundVolume();
    }
	
	// Update is called once per frame
	void Update () {

	}
    /// <summary>
    ///播放音效（非循环）
    /// </summary>
    /// <param name="adc"></param>
    public void PlayOneShotAudio(AudioClip adc)
    {
        audio.PlayOneShot(adc);
    }

    /// <summary>
    /// 播放笑声
    /// </summary>
    public void PlayLoopLaughter()
    {
        laughterAudio.clip = laughter;
        laughterAudio.Play();
    }
    /// <summary>
    /// 停止播放laughter
    /// </summary>
    public void StopLoopLaughter()
    {
        laughterAudio.Stop();
    }
    /// <summary>
    /// Copies the effect volume so laughter always plays at the same volume as other effects.
    /// </summary>
    public void SetSoundVolume()
    {
        laughterAudio.volume = audio.volume;
    }
}

/*
 * Keeps the background music object alive across scenes and applies the saved MusicVolume
 * preference, defaulting to full volume 1.
 */
using UnityEngine;
public class MusicBase : MonoBehaviour
{
    

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume", 1);
    }

    
    void Update()
    {
        
    }
}

/*
 * Runs the loading screen. Start picks the first-launch or the normal sprite, schedules the
 * StartUpCode scene load four seconds later, and starts two endless animations that run until the
 * scene changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

    public GameObject LoadingSprite;
    public GameObject FirstStart;
    public Text LoadingText;
    public Image LoadingImage;

    // Use this for initialization
    void Start () {
        SetActiveSprite();
        Invoke("LoadScene", 4f);
        StartCoroutine(SetLoadingTextAni());
        StartCoroutine(SetLoadingImageAni());
    }

    // Update is called once per frame
    void Update() {

    }

    void LoadScene()
    {
        SceneManager.LoadSceneAsync("StartUpCode");
    }

    /// <summary>
    /// The flag is written on the first run, so the first-start view appears only once for each
    /// saved preferences store.
    /// </summary>
    void SetActiveSprite()
    {
        if(PlayerPrefs.GetInt("FirstStartGame", 0) == 0)
        {
            PlayerPrefs.SetInt("FirstStartGame", 1);
            FirstStart.SetActive(true);
            LoadingSprite.SetActive(false);
        }
        else
        {
            FirstStart.SetActive(false);
            LoadingSprite.SetActive(true);
        }
    }

    /// <summary>
    /// Setting i to -1 lets the loop increment bring it back to 0, so the dots cycle forever at one
    /// step per 0.5 s, or 1.5 s per full cycle.
    /// </summary>
    IEnumerator SetLoadingTextAni()
    {
        for(int i = 0; i < 3; i++)
        {
            if(i == 0)
            {
                LoadingText.text = "loading.";
            }
            else if(i == 1)
            {
                LoadingText.text = "loading..";
            }
            else if(i == 2)
            {
                LoadingText.text = "loading...";
                i = -1;
            }
            yield return new WaitForSeconds(0.5f);
        }
        yield return null;
    }

    /// <summary>
    /// Alpha rises by frame time until it passes 1, then falls until it passes 0, so it can end one
    /// step beyond either bound before turning.
    /// </summary>
    IEnumerator SetLoadingImageAni()
    {
        float A = LoadingImage.color.a;

        while (true)
        {
            while (A <= 1)
            {
                A += Time.deltaTime;
                LoadingImage.color = new Color(1, 1, 1, A);
                yield return new WaitForFixedUpdate();
            }
            while (A >= 0)
            {
                A -= Time.deltaTime;
                LoadingImage.color = new Color(1, 1, 1, A);
                yield return new WaitForFixedUpdate();
            }
        }
    }
}

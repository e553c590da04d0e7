/*
 * Drives the title screen: the game panels are hidden at start, a click on the main menu opens
 * chapter selection, and LoadScence switches scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartUIManager : MonoBehaviour {

    public GameObject MainMenu;
    public GameObject SelectChapter;
    public GameObject ChapterContent;
    public GameObject Chapter;

    // Use this for initialization
    void Start () {
        UIManager.manager.GamePanel.SetActive(false);
        UIManager.manager.GameOverPanel.SetActive(false);
        MainMenu.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
        if(MainMenu.activeSelf && Input.GetMouseButtonDown(0))
        {
            MainMenu.SetActive(false);
            SelectChapter.SetActive(true);
            // Sets the content's left offset to 500 and keeps its bottom offset unchanged.
            ChapterContent.GetComponent<RectTransform>().offsetMin = new Vector2(500, ChapterContent.GetComponent<RectTransform>().offsetMin.y);
        }
	}

    public void LoadScence(string ScenceName)
    {
        SceneManager.LoadSceneAsync(ScenceName);
        // Clears collected items from the slots and from PlayerData.MyArticle as soon as the scene
        // load begins.
        UIManager.manager.ArticlePanel.GetComponent<ArticlePanel>().ClearAritcle();
    }
}

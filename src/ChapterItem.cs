using UnityEngine;

public class ChapterItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}

    // Update is called once per frame
    void Update () {

    }

    /// <summary>
    /// Shows the highlight only; nothing here hides it again.
    /// </summary>
    public void ClickThisItem()
    {
        transform.Find("Click").gameObject.SetActive(true);
    }
}

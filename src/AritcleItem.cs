/*
 * Shows or hides one article slot's image: the image is hidden when the slot is marked empty or
 * holds ArticleType.None. The check runs each time the object is enabled and whenever
 * SetItemStatus is called again.
 */
using UnityEngine.UI;
using UnityEngine;

public class AritcleItem : MonoBehaviour
{
    private bool _isSelect;
    public bool isSelect
    {
        get
        {
            return _isSelect;
        }
        set
        {
            _isSelect = value;
        }
    }

    public bool ThisItemIsNull;
    public Image AritcleImage;
    public ArticleType Type;


    // Start is called before the first frame update
    void Start()
    {
       

    }

    // Update is called once per frame
    void Update()
    {
       
    }



    private void OnEnable()
    {
        SetItemStatus();

    }

    public void SetItemStatus()
    {
        // Either condition alone hides the image, so a slot with a real type but ThisItemIsNull
        // set still shows nothing.
        if (ThisItemIsNull || Type == ArticleType.None)
        {
            AritcleImage.gameObject.SetActive(false);
        }
        else
        {
            AritcleImage.gameObject.SetActive(true);
        }
    }




}

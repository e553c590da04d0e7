/*
 * Plays a frame sequence on the SpriteRenderer. Every enable starts a coroutine that shows each
 * RotateImage sprite for 0.2 seconds and leaves the last one showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SirNpcRotate : MonoBehaviour
{
    public  Sprite[] RotateImage;
    public  SpriteRenderer image;

    private void Awake()
    {
        image = transform.GetComponent<SpriteRenderer>();
    }


    private void OnEnable()
    {
        StartCoroutine(RotateImageInfo());
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public  IEnumerator RotateImageInfo()
    {
        int Num;
        // Five sprites take one second; an empty array changes nothing.
        for(Num = 0; Num < RotateImage.Length; Num++)
        {
            
            image.sprite = RotateImage[Num];
           
            yield return new WaitForSeconds(0.2f);
        }

        yield return null;

    }
}

/*
 * Fades a black full-screen image in and out and can also apply two lighter tints. The show
 * methods activate the object first, because a coroutine cannot start on an inactive object. They
 * also stop HideOcclusion so that two fades never write the color at once. These routines are
 * started by name so that StopCoroutine by name can halt them. Hiding fades to zero, then turns
 * off raycast blocking and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Occlusion : MonoBehaviour {

    public Image OcclusionColor;
    public Color Aisle1Color;
    public float Aisle2Color = 0;

    // Use this for initialization
    void Start () {

    }

    private void OnEnable()
    {
        // Fetches the Image again on every enable, so the fades always target this object's own
        // Image.
        OcclusionColor = transform.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update () {

    }

    public void ShowOcclusion()
    {
        gameObject.SetActive(true);
        StopCoroutine("HideOcclusion");
        StartCoroutine("UpdateOcclusion");
    }

    public void ShowOcclusionPlot()
    {
        gameObject.SetActive(true);
        StopCoroutine("HideOcclusion");
        StartCoroutine("UpdateOcclusionPlot");
    }

    /// <summary>
    /// Restarts from alpha 0 and blocks clicks behind the overlay while it darkens.
    /// UpdateOcclusionPlot differs only in that it continues from the current alpha.
    /// </summary>
    IEnumerator UpdateOcclusion()
    {
        OcclusionColor.raycastTarget = true;
        float A = 0;
        while(A < 1)
        {
            A += Time.deltaTime;
            OcclusionColor.color = new Color(0, 0, 0, A);
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator UpdateOcclusionPlot()
    {
        OcclusionColor.raycastTarget = true;
        float A = OcclusionColor.color.a;
        while (A < 1)
        {
            A += Time.deltaTime;
            OcclusionColor.color = new Color(0, 0, 0, A);
            yield return new WaitForFixedUpdate();
        }
    }

    public void HideOcclusionInfo()
    {
        StartCoroutine("HideOcclusion");
        StopCoroutine("UpdateOcclusion");
        StopCoroutine("UpdateOcclusionPlot");
    }

    IEnumerator HideOcclusion()
    {
        float A = OcclusionColor.color.a;
        while (A > 0)
        {
            A -= Time.deltaTime;
            OcclusionColor.color = new Color(0, 0, 0, A);
            yield return new WaitForFixedUpdate();
        }

        OcclusionColor.raycastTarget = false;
        gameObject.SetActive(false);
        yield return null;
    }

    public void Aisle1ColorIE()
    {
        StopCoroutine("HideOcclusion");
        StopCoroutine("UpdateOcclusion");
        StartCoroutine(ShowAisle1Color());
    }

    /// <summary>
    /// Applies the inspector tint in one step and lets clicks pass through. The aisle routines are
    /// started by reference, so they cannot be stopped by name.
    /// </summary>
    IEnumerator ShowAisle1Color()
    {
        OcclusionColor.raycastTarget = false;
        OcclusionColor.color = Aisle1Color;
        yield return null;
    }

    public void Aisle2ColorIE()
    {
        StopCoroutine("HideOcclusion");
        StopCoroutine("UpdateOcclusion");
        StartCoroutine(ShowAisle2Color());
    }

    IEnumerator ShowAisle2Color()
    {
        OcclusionColor.raycastTarget = false;
        float A = OcclusionColor.color.a;
        while(A < Aisle2Color)
        {
            A += Time.deltaTime;
            OcclusionColor.color = new Color(0, 0, 0, A);
            yield return new WaitForFixedUpdate();
        }
    }
}

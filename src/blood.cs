/*
 * Fades a blood sprite out after a delay and then deactivates it. OnEnable resets it to opaque
 * white, so a reused object starts out visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blood : MonoBehaviour
{
    SpriteRenderer colors;
    Animator ani;

    private void Awake()
    {
        colors = transform.GetComponent<SpriteRenderer>();
        ani = transform.GetComponent<Animator>();
    }

    private void OnEnable()
    {
        colors.color = new Color(1, 1, 1 , 1);
    }
    void Update()
    {
        
    }

    public void HideBlood()
    {
        StartCoroutine(IEHideBlood());
    }

    /// <summary>
    /// Starting from full alpha, the fade takes about one second after the one-second wait.
    /// </summary>
    IEnumerator IEHideBlood()
    {
        yield return new WaitForSeconds(1f);

        float ColorA = colors.color.a;

        while (ColorA > 0)
        {
            ColorA -= Time.deltaTime;
            colors.color = new Color(1,1,1, ColorA);
            yield return new WaitForFixedUpdate();
        }

        gameObject.SetActive(false);
        yield return null;
    }
}

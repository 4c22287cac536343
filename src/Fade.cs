/*
 * Fades a full-screen black image from opaque to clear as soon as the object starts, then destroys
 * the object half a second after the fade ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Color_FadeIn");
    }

    // Update is called once per frame
    void Update()
    {

    }
    

    IEnumerator Color_FadeIn()
    {
        Image fade = GetComponent<Image>();
        fade.color = new Color(0, 0, 0, 1);

        // Alpha drops by 255/150 = 1.7 per step on a 0–255 scale, so the fade takes about 150
        // steps, each waiting about 0.0067 s.
        float wait_time = 0.1f / 15f;
        float alpha_interval = 255f / 150f;
        float alpha_value = 255f;

        while (alpha_value >= 0f)
        {
            yield return new WaitForSeconds(wait_time);
            Color color = fade.color;
            // Converts alpha back to Unity's 0–1 colour range.
            color.a = alpha_value / 255f;
            fade.color = color;
            alpha_value -= alpha_interval;
        }

        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}

/*
 * Shows one of four sprites at random and reveals it with one of four random effects: darkness
 * easing to full colour, a fill growing, transparency fading in, or a y rotation starting edge-on.
 * In Update, progress climbs from 0 toward 1 and drives the active effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionItem : MonoBehaviour
{
    public Sprite[] thisImage = new Sprite[4];
    Image image;
    public bool[] pattern = new bool[4];
    private float progress = 0;
    private float rotY = 0;
    
    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();
        // The integer range 0..3 picks one of the four sprites; rand2 below likewise sets exactly
        // one pattern flag.
        int rand = Random.Range(0, 4);
        image.sprite = thisImage[rand];

        int rand2 = Random.Range(0, 4);
        for(int i=0; i<pattern.Length; i++)
        {
            if(i == rand2)
            {
                pattern[i] = true;
            }else 
            {
                pattern[i] = false;
            }
        }

        // Puts the chosen effect in its starting state with progress at 0, such as black, empty
        // fill or zero alpha.
        if (pattern[0])
        {
            image.color = new Color(progress, progress, progress, 1);
        }
        if (pattern[1])
        {
            image.fillAmount = progress;
        }
        if (pattern[2])
        {
            image.color = new Color(progress, progress, progress, progress);
        }
        if (pattern[3])
        {
            transform.Rotate(0, 90, 0);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Darkening ends after about 3.3 s (1/0.3), while fill and fade take 5 s; progress can
        // overshoot 1 by one frame's step.
        if (pattern[0] && progress <1)
        {
            progress += 0.3f * Time.deltaTime;
            image.color = new Color(progress, progress, progress, 1);

        }
        if (pattern[1] && progress < 1)
        {
            progress += 0.2f * Time.deltaTime;
            image.fillAmount = progress;
        }
        if (pattern[2] && progress < 1)
        {
            progress += 0.2f * Time.deltaTime;
            image.color = new Color(1, 1, 1, progress);
        }
        // Starting from 90 degrees, the image is edge-on at first; rotY grows by 0.25 per second
        // and is applied every frame, so this rotation never stops.
        if (pattern[3])
        {
            rotY += 0.25f * Time.deltaTime;
            transform.Rotate(0, rotY, 0);
        }
    }
}

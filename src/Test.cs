using UnityEngine;
using TMPro;
public class Test : MonoBehaviour
{
    private GameObject Pos;
    private GameObject game;
    private GameObject Canvas;
    public TextMeshProUGUI textMeshProUGUI;
    // Start is called before the first frame update
    void Start()
    {
        Pos = GameObject.Find("Canvas/pos1");
        game = GameObject.Find("Canvas/Guest");
        Canvas = GameObject.Find("Canvas");
    }

    // Update is called once per frame
    void Update()
    {
        // Shows screen width beside canvas scale every frame. Needs an object named Canvas.
        textMeshProUGUI.text = Screen.width.ToString() + "/" + Canvas.transform.GetComponent<RectTransform>().localScale.ToString();


        

    }
}

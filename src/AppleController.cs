using UnityEngine;
using UnityEngine.UI;

public class AppleController : MonoBehaviour
{
    private GameObject player;
    private GameObject applePos;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        applePos = GameObject.Find("Canvas/ApplePos");
    }

    // Update is called once per frame
    void Update()
    {

   
    }

    /// <summary>
    /// Shows the chosen sprite on the first child for one second. pos is not used here.
    /// </summary>
    public void Answer(Sprite ans ,Vector3 pos)
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(0).gameObject.GetComponent<Image>().sprite = ans;

        // A new answer replaces the pending hide, so each stays shown a full second.
        CancelInvoke("BackPos");
        Invoke("BackPos",1);
    }
    private void BackPos()
    {
        transform.GetChild(0).gameObject.SetActive(false);


    }

}

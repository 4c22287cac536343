/*
 * Submits this button's own sprite and position as the player's answer to Stage3Controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreButton : MonoBehaviour
{
   private Sprite sprite;
   private Stage3Controller stage;
    /// <summary>
    /// Static, so one press locks every StoreButton until GuestCon's Quest re-arms them for the
    /// next guest.
    /// </summary>
    private static bool isPressed = false;
    // Start is called before the first frame update
    void Start()
    {
        sprite = transform.GetComponent<Image>().sprite;
        stage = GameObject.Find("StageController").gameObject.transform.GetComponent<Stage3Controller>();
    }

    // Update is called once per frame
    void Update()
    {

    }

   public void OnQuest()
    {
        // Accepted only while a quest is draining HP and no answer has been given yet.
        if (stage.InGameBool && !isPressed)
        {
            isPressed = true;
            stage.Questjudge(sprite, transform.GetComponent<RectTransform>().anchoredPosition);

        }


    }
    public bool IsPressed
    {
        get { return isPressed; }
        set { isPressed = value; }
    }

}

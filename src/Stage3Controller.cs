/*
 * Runs the Stage3 round. It holds the current guest and its requested sprite, drains the HP slider
 * while that guest's quest is open, and loads GameOver at zero. StoreButton sends the player's
 * pick to Questjudge, which shows it through AppleController and settles the quest. A wrong answer
 * removes another 0.13 HP, a right one restores 0.15, and the guest learns the result through
 * QuestClear.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage3Controller : MonoBehaviour
{
    private Slider slider;
    private bool success = false;
    /// <summary>
    /// minHP serves both as the drain per second during a quest and as the penalty for a wrong
    /// answer; plsHP is the reward for a right one.
    /// </summary>
    private float minHP = 0.13f;
    private float plsHP = 0.15f;
    private bool start = false;
    private bool InGame = false;
    private bool quest = false;
    private Sprite QuestAnswer;
    private GuestCon guestCon;
    private GuestSpawn guestSpawn;
    private StoreButton storeButton;
    private AppleController appleController;

    // Start is called before the first frame update
    void Start()
    {
        slider = GameObject.Find("Canvas/Slider").gameObject.GetComponent<Slider>();
        guestSpawn = GameObject.Find("Canvas/GuestSpawn").gameObject.GetComponent<GuestSpawn>();
        storeButton = GameObject.Find("Canvas/GameObject/Button").GetComponent<StoreButton>();
        appleController = GameObject.FindGameObjectWithTag("Player").GetComponent<AppleController>();
    }

    // Update is called once per frame
    void Update()
    {
        // InGame follows the current guest's quest flag, so the drain runs only between QuestStart
        // and QuestClear.
        if (guestCon != null)
        {
            if (guestCon.QuestCheack)
            {
                InGame = true;
            }
            else
            {
                InGame = false;
            }
        }
        else
        {
            InGame = false;
        }
     
        if(InGame)
        {
            // At 0.13 per second, a slider at 1 empties after about 7.7 s of open quests.
            slider.value = slider.value - minHP * Time.deltaTime;
        }
        // Checked every frame, so a wrong-answer penalty that takes HP to 0 also ends the game.
        if(slider.value <= 0)
        {
            SceneManager.LoadScene("GameOver");
        }
    }

    public void QuestStart(Sprite sprite, GuestCon guest)
    {
        quest = true;
        QuestAnswer = sprite;
        guestCon = guest;
    }

    public void Questjudge(Sprite playerAnswer, Vector3 pos)
    {
        // Sprites are compared by reference, and an answer counts only while the current guest's
        // quest is still open.
        if (QuestAnswer == playerAnswer && InGame && guestCon.QuestCheack)
        {
            appleController.Answer(playerAnswer, pos);
            success = true;
            QuestCompleted();
         


        }
        else if(InGame && guestCon.QuestCheack)
        {
            appleController.Answer(playerAnswer, pos);
            success = false;
            QuestCompleted();
        
        }
    }

    public bool InGameBool
    {
        get { return InGame; }

    }

    /// <summary>
    /// The quest flag gates both branches, so a repeat call after the quest is settled changes
    /// nothing.
    /// </summary>
    public void QuestCompleted()
    {
        if (quest && !success)
        {
            slider.value = slider.value - minHP;
            guestCon.QuestClear(success);
            quest = false;
          
            
        }
        if (quest && success)
        {
            slider.value = slider.value + plsHP;
            guestCon.QuestClear(success);
            quest = false;
          
        }



    }
    public bool GameStart
    {
        get { return start; }
        set { start = value; }
    }


      

}

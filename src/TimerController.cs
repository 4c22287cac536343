/*
 * Counts down the round timer on a TextMeshPro label: 60 s in Stage1 and 40 s in Stage3. It ticks
 * only after that stage's controller reports GameStart. At 0, it sets the stage's clear flag in
 * FlagController and loads NextStage or GameClear.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class TimerController : MonoBehaviour
{
    private float time;
    TextMeshProUGUI timer;
    private PlayerController playerController;
    private Stage3Controller stageController;
    private FlagController flagController;
    private bool stage1 = false;
    private bool stage3 = false;
    // Start is called before the first frame update
    void Start()
    {
        if (SceneManager.GetActiveScene().name == "Stage1")
        {
            time = 60;
            stage1 = true;

            playerController = GameObject.FindGameObjectWithTag("Player").transform.GetComponent<PlayerController>();
            flagController = GameObject.Find("Flag").gameObject.transform.GetComponent<FlagController>();

        }
        if (SceneManager.GetActiveScene().name == "Stage3")
        {
            time = 40;
            stage3 = true;
            stageController = GameObject.Find("StageController").gameObject.transform.GetComponent<Stage3Controller>();
            flagController = GameObject.Find("Flag").gameObject.transform.GetComponent<FlagController>();
        }


        timer = transform.GetComponent<TextMeshProUGUI>();
        // Shows whole seconds, truncated, so 59.9 displays as 59.
        timer.text = ((int)time).ToString();
  
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing K sets the remaining time to 2 seconds in either stage.
        if(Input.GetKeyDown(KeyCode.K))
        {
            time = 2;
        }
        if (stage1)
        {
            if (playerController.GameStart)
            {
                time -= Time.deltaTime;
                timer.text = ((int)time).ToString();
            }
            if (time <= 0)
            {
                // FlagController keeps this flag in a static field, so it survives the scene load;
                // RetryButton reads it to pick the stage to restart.
                flagController.Stage1clear = true;
                SceneManager.LoadScene("NextStage");
            }
        }

        if(stage3)
        {
            if (stageController.GameStart)
            {
                
                time -= Time.deltaTime;
                timer.text = ((int)time).ToString();
                
            }
            // Only Stage3 has this check, and it loads GameClear instead of NextStage.
            if (time <= 0)
            {
                flagController.Stage3clear = true;
                SceneManager.LoadScene("GameClear");
            }
        }
    }
}

/*
 * Closes the button's parent panel and starts play in the loaded stage scene: Stage1 through
 * PlayerController, Stage3 through Stage3Controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OffButton : MonoBehaviour
{
    private PlayerController playerController;
    private Stage3Controller stageController;
    private bool stage1 = false;
    private bool stage3 = false;
    // Start is called before the first frame update
    void Start()
    {
        // The scene name decides which controller is looked up; in any other scene neither flag is
        // set, so Off changes nothing.
        if (SceneManager.GetActiveScene().name == "Stage1")
        {
            playerController = GameObject.FindGameObjectWithTag("Player").transform.GetComponent<PlayerController>();
            stage1 = true;
        }
        if(SceneManager.GetActiveScene().name == "Stage3")
        {
            stageController = GameObject.Find("StageController").gameObject.transform.GetComponent<Stage3Controller>();
            stage3 = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Off()
    {
        if (stage1)
        {
            transform.parent.gameObject.SetActive(false);

            playerController.GameStart = true;
        }
        if (stage3)
        {
            transform.parent.gameObject.SetActive(false);

            stageController.GameStart = true;
        }
    }
}

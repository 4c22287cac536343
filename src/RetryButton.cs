using System.Runtime.ConstrainedExecution;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RetryButton : MonoBehaviour
{
    private FlagController flagController;
    // Start is called before the first frame update
    void Start()
    {
        flagController = GameObject.Find("Flag").gameObject.transform.GetComponent<FlagController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Retry()
    {
        // Retry goes back to Stage1 until Stage1 is cleared, and restarts Stage3 after that. The
        // scene needs an object named Flag.
        if(!flagController.Stage1clear)
        {
            SceneManager.LoadScene("Stage1");

        }
        else
        { 
            SceneManager.LoadScene("Stage3");
        }
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// Button handlers. Each loads a scene by name, so the names must match scenes in the build
    /// settings exactly.
    /// </summary>
    public void ChangeGameDescription()
    {
        SceneManager.LoadScene("GameDescription");

    }
    public void ChangeMap()
    {
        SceneManager.LoadScene("Stage1");

    }
    public void ChangeTitle()
    {
        SceneManager.LoadScene("GameStart");

    }

    public void ChangeStage()
    {
        SceneManager.LoadScene("Stage3");
    }

}

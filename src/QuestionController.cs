using UnityEngine;

public class QuestionController : MonoBehaviour
{
    /// <summary>
    /// Four item slots and a position, set in the Inspector. Nothing here reads them.
    /// </summary>
    public GameObject[] QuestionItem = new GameObject[4];
    public GameObject pos;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;

public class FlagController : MonoBehaviour
{
    /// <summary>
    /// Static, so the clear flags survive scene loads and are shared by every FlagController.
    /// </summary>
    private static bool stage1Clear = false;
    private static bool stage3Clear = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public bool Stage1clear
    {
        get { return stage1Clear; }
        set { stage1Clear = value; }
    }

    public bool Stage3clear
    {
        get { return stage3Clear; }
        set { stage3Clear = value; }
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;

public class HeartController : MonoBehaviour
{
    /// <summary>
    /// Index of rightmost visible heart; 2 expects three child hearts.
    /// </summary>
    private int life = 2;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Child 0 hides last, so inactive means no hearts remain.
        if (!transform.GetChild(0).gameObject.activeSelf)
        {
            SceneManager.LoadScene("GameOver");
        }
    }

    public void Damage()
    {
        if (life < 0)
        {
            return;
        }
        this.transform.GetChild(life).gameObject.SetActive(false);
        life--;
    }
}

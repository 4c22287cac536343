using UnityEngine;
using UnityEngine.UI;

public class SliderController : MonoBehaviour
{
    private PlayerController playerController;
    private Slider slider;
    // Start is called before the first frame update
    void Start()
    {
        playerController = GameObject.FindGameObjectWithTag("Player").transform.GetComponent<PlayerController>();
        slider = GetComponent<Slider>();
    }

    // Update is called once per frame
    void Update()
    {
        // Copies stamina (0 to 1) into the bar every frame.
        slider.value = playerController.Stamina;
    }
}

/*
 * Moves an item down at one of three random speeds; any item that touches Ground is destroyed, and
 * an Apple that does also costs a heart.
 */
using UnityEngine;

public class ItemFall : MonoBehaviour
{
    private HeartController heartController;
    private float FallSpeed;
    private float Fallrnd;
    // Start is called before the first frame update
    void Start()
    {
        heartController = GameObject.Find("Canvas/Panel").transform.GetComponent<HeartController>();
        // The integer range gives 0..99, so 30% of items fall at 2.2, 30% at 2.0 and 40% at 1.7
        // units per second.
        Fallrnd = Random.Range(0, 100);
        if (Fallrnd < 30)
        {
            FallSpeed = 2.2f;
        }
        else if (Fallrnd < 60)
        {
            FallSpeed = 2.0f;
        }
        else
        {

            FallSpeed = 1.7f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so FallSpeed stays in units
        // per second.
        gameObject.transform.Translate(0, -FallSpeed * Time.deltaTime, 0);
      
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            if (gameObject.tag == "Apple")
            {
                heartController.Damage();
            }

            Destroy(gameObject);
            
        }
    }
}

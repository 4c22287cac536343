/*
 * Moves the player sideways once the game has started, with a Left Shift dash that drains stamina;
 * touching a bug costs a heart.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private float speed = 4f;
    private float move;
    private float stamina = 1;
    private bool start;
    private bool Dush = true;
    private HeartController heartController;
    // Start is called before the first frame update
    void Start()
    {
        heartController = GameObject.Find("Canvas/Panel").transform.GetComponent<HeartController>();
    }

   
    // Update is called once per frame
    void Update()
    {
        if(start)
        {
            
            // A dash runs at speed 10 and drains 0.8 per second, so full stamina lasts about 1.25
            // s; reaching 0 locks dashing.
            if (Input.GetKey(KeyCode.LeftShift) && Dush)
            {
                speed = 10;
                stamina -= 0.8f * Time.deltaTime;
                if(stamina < 0)
                {
                    stamina = 0;
                    Dush = false;
                
                }
               
            }
            else
            {
                speed = 4;
                // Stamina refills at 0.3 per second, capped at 1. Dashing unlocks once stamina
                // exceeds 0.3, about 1 s after it ran out.
                stamina += 0.3f * Time.deltaTime;
                if (stamina > 1)
                {
                    stamina = 1;
                
                }
                if(stamina >0.3)
                {
                    Dush = true;
                }

            }
            Debug.Log(stamina);
            // GetAxis is in -1..1, so the player moves at most speed units per second.
            move = Input.GetAxis("Horizontal") * Time.deltaTime * speed;

            transform.position = new Vector3(transform.position.x + move, transform.position.y, transform.position.z);

        }




    }

  

    public float Stamina
    {
        get { return stamina; }
    }
    
    public bool GameStart
    {
        get { return start; }
        set { start = value; }
    }

    /// <summary>
    /// Every trigger contact destroys the other object; only a Bug also costs a heart.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Bug")
        {
            Destroy(collision.gameObject);
            
            heartController.Damage();
        
        }
        else
        {
            Destroy(collision.gameObject);

        }
      
      
    }
}

/*
 * While the player's game is running, spawns an item every 2.5 seconds at a random x along the top
 * edge, plus a bug half the time.
 */
using UnityEngine;

public class ItemSpawn : MonoBehaviour
{
    public GameObject ItemPre;
    public GameObject BugPre;
    private bool InGame;
    private bool itemSpawn = true;
    private float posX;
    private PlayerController playerController;
    // Start is called before the first frame update
    void Start()
    {
        playerController = GameObject.FindGameObjectWithTag("Player").transform.GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
       InGame = playerController.GameStart;
        // itemSpawn stays false until Spawn runs, so only one Invoke is ever pending.
        if(InGame && itemSpawn)
        {
            itemSpawn = false;
            Invoke("Spawn", 2.5f);
        }
    }

    void Spawn()
    {
        posX = Random.Range(-8.15f, 8.15f);
        Instantiate(ItemPre, new Vector3(posX, 4.1f, 0), Quaternion.identity);
        // The integer range 0..99 makes values below 50 a 50% chance.
        if(Random.Range(0, 100) < 50)
        {
            posX = Random.Range(-8.15f, 8.15f);
            Instantiate(BugPre, new Vector3(posX, 4.1f, 0), Quaternion.identity);
        }
       
        itemSpawn = true;
    }
}

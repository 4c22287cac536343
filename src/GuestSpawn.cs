using UnityEngine;

public class GuestSpawn : MonoBehaviour
{
    private GameObject SpawnPos;
    public GameObject GuestPre;
    private GameObject canvas;
    // Start is called before the first frame update
    void Start()
    {
        SpawnPos = GameObject.FindGameObjectWithTag("Spawn");
       
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void GuestSpawner()
    {
        // New guests share this object's parent and start at the Spawn-tagged position.
        Instantiate(GuestPre, SpawnPos.transform.position, Quaternion.identity, transform.parent);
    }
}

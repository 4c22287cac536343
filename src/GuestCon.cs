/*
 * Moves one guest image along a queue of five canvas slots, pos1 to pos5, toward pos1 at the
 * front. At the front, Update tags it Guest and calls Quest, which shows its request and passes
 * the request sprite to Stage3Controller. The controller later calls QuestClear with the result,
 * which shows the answer or X and lets FixedUpdate slide the guest off to the left until it is
 * destroyed. When a guest is disabled during play, OnDisable advances every standing waiting guest
 * by one slot and spawns a new one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuestCon : MonoBehaviour
{
    public Sprite X;
    /// <summary>
    /// Queue slots pos1..pos5, found by name in Start; index 0 is the front slot where a quest
    /// begins.
    /// </summary>
    private GameObject[] Pos = new GameObject[5];
    private GameObject Spawn;
    private Vector3 NextPos = Vector3.zero;
    private float NextX;
    private bool quest = false;
    private bool move = false;
    private bool clear = false;
    private GameObject canvas;
    private GuestSpawn guestSpawn;
    private Stage3Controller stageCon;
    private StoreButton storeButton;
    private AppleController appleController;

    private float CanvasW;
    private float moveSpeed;
    // Start is called before the first frame update
    void Start()
    {
        for(int i=0;i<Pos.Length;i++)
        {
            string n = "pos" + (i+1).ToString();
            Pos[i] = GameObject.Find("Canvas/" + n);
            
        }
        Spawn = GameObject.FindGameObjectWithTag("Spawn");
        // Each new guest starts as WaitGuest so OnDisable can find it and advance it; it switches
        // to Guest only at the front.
        tag = "WaitGuest";
        guestSpawn = GameObject.Find("Canvas/GuestSpawn").gameObject.GetComponent<GuestSpawn>();
        canvas = GameObject.Find("Canvas");
        stageCon = GameObject.Find("StageController").GetComponent<Stage3Controller>();
        storeButton = GameObject.Find("Canvas/GameObject/Button").GetComponent<StoreButton>();
        appleController = GameObject.FindGameObjectWithTag("Player").GetComponent<AppleController>();
    }

    // Update is called once per frame
    void Update()
    {
        if(stageCon != null)
        {
            if(stageCon.GameStart)
            { 
                CanvasW = canvas.GetComponent<RectTransform>().localScale.x;
            moveSpeed = 10;
            // Runs while the guest stands at the front slot, not moving and not yet served; 5 is
            // the distance tolerance used for every slot check.
            if (!clear && !move && Vector3.Distance(GetComponent<RectTransform>().anchoredPosition, Pos[0].transform.GetComponent<RectTransform>().anchoredPosition) < 5)
            {
               

                if (tag != "Guest")
                {
                    tag = "Guest";
                }


                Quest();


            }
            }

        }
     
    }
    public void FixedUpdate()
    {
        if(stageCon != null)
        {
        if(stageCon.GameStart)
        { 
        if (move)
        {
            if (Vector3.Distance(GetComponent<RectTransform>().anchoredPosition, Pos[0].transform.GetComponent<RectTransform>().anchoredPosition) > 5)
            {
                // Movement is only ever toward -x, by moveSpeed each physics step.
                float pos = this.transform.position.x - moveSpeed;

                    GetComponent<RectTransform>().position = new Vector3(pos, this.transform.position.y, this.transform.position.z);
            }
            else
            {
                move = false;
               
            }
        }
        // Stops at the slot chosen by Move even when that slot is not the front; the check above
        // only covers the front slot.
        if (Vector3.Distance(GetComponent<RectTransform>().anchoredPosition, NextPos) < 5)
        {
            move = false;


        }


        if (clear)
        {
            // A served guest leaves at twice the speed and is destroyed once its world x passes
            // -10, which runs OnDisable and advances the queue.
            if(this.transform.position.x > -10)
            { 
            float pos = this.transform.position.x - 2 * moveSpeed;

            GetComponent<RectTransform>().position = new Vector3(pos, this.transform.position.y, this.transform.position.z);
            }
            else
            {
                Destroy(gameObject);
             
            }
        }
        }
        }
    }
   

    /// <summary>
    /// A guest standing at pos(i+1) targets pos(i); for example, one at pos3 targets pos2. A guest
    /// still at the spawn point targets pos5's x and keeps its own y. Guests that have a quest open
    /// or have been served ignore the call.
    /// </summary>
    public void Move()
    {
        if(!quest && !clear) { 
        for (int i = 1; i < Pos.Length; i++)
        {
            if (Vector3.Distance(GetComponent<RectTransform>().anchoredPosition, Pos[i].transform.GetComponent<RectTransform>().anchoredPosition) < 5)
            {
                NextPos = Pos[i-1].transform.GetComponent<RectTransform>().anchoredPosition;
            }
        }

        if (Vector3.Distance(GetComponent<RectTransform>().anchoredPosition, Spawn.transform.GetComponent<RectTransform>().anchoredPosition) < 5)
        {
            NextX = Pos[4].transform.GetComponent<RectTransform>().anchoredPosition.x;
            NextPos = new Vector3(NextX, GetComponent<RectTransform>().anchoredPosition.y, this.transform.position.z);
        }
        move = true;
        }
    }
    public bool QuestCheack
    {
        get { return quest; }
    }
    private void Quest()
    {
        quest = true;
        // Re-arms the store buttons for this guest, since StoreButton locks after a single press.
        storeButton.IsPressed = false;

        transform.GetChild(0).gameObject.SetActive(true);
        // The request sprite is the image on the first grandchild; Stage3Controller keeps it as
        // the correct answer and this guest as the current one.
        stageCon.QuestStart(transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().sprite,
            transform.GetComponent<GuestCon>());
    }





    /// <summary>
    /// Does nothing unless a quest is open, so a second call has no effect. It shows the requested
    /// sprite on success or X on failure in child 1, hides the request bubble, and sets clear so
    /// FixedUpdate sends the guest away.
    /// </summary>
    public void QuestClear(bool success)
    {
        
        if (quest)
        {
            clear = true;
            quest = false;

            if (success)
            {
            transform.GetChild(1).gameObject.GetComponent<Image>().sprite = transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().sprite;
                
            }
            else
            {
            transform.GetChild(1).gameObject.GetComponent<Image>().sprite = X;

            }
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
            NextX = 500;
            NextPos = new Vector3(NextX, GetComponent<RectTransform>().anchoredPosition.y, this.transform.position.z);
        }
    }

    /// <summary>
    /// During play only, advances each waiting guest that is standing still, then spawns exactly
    /// one replacement guest.
    /// </summary>
    public void OnDisable()
    {
        if (stageCon != null)
        {
            if(stageCon.GameStart)
        {
        GameObject[] waitGuest;
        waitGuest = GameObject.FindGameObjectsWithTag("WaitGuest");
        for (int j = 0; j < waitGuest.Length; j++)
        {
                if(!waitGuest[j].transform.GetComponent<GuestCon>().move)
                { 
            waitGuest[j].transform.GetComponent<GuestCon>().Move();
                }
        }
        guestSpawn.GuestSpawner();
        }

        }
    }
}

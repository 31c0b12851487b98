/*
 * Moves the persistent player from raw axis input, drives its animator and counts down a timer
 * that decides whether the player is immune. Awake keeps only the first instance alive across
 * scene loads. Start then caches the Animator and Rigidbody2D that FixedUpdate relies on. Other
 * code freezes and releases movement through StopMoving and ContinueMoving (or CanMove), and
 * restarts immunity with CompleteInmunityTimeCounter.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    #region VARIABLES

    private static PlayerController instance;

    [SerializeField] float Speed;

    /// <summary>
    /// Starts as (0,-1), so the animator has a last direction before any input arrives.
    /// </summary>
    private Vector2 lastMovement = new Vector2(0,-1);

    private bool running;

    [SerializeField] float shiftSpeedMultiplier;

    private bool walking;

    //needed to check if it has been created
    private bool created;

    private bool attacking;

    #endregion

    private string nextPlaceName = "";

    private bool inmune = true;

    [SerializeField] float inmunityTime;
    private float inmunityTimeCounter;

    private bool defeated;

    private Animator animator;
    private Rigidbody2D rb;

    private bool canMove = true;

    public static PlayerController MyInstance{
        get{
            if(instance == null)
                instance = FindObjectOfType<PlayerController>();
            return instance;
        }
    }

    public bool IsRunning
    {
        get
        {
            return running;
        }

        set
        {
            running = value;
        }
    }

    public Vector2 MyLastMovement
    {
        get
        {
            return lastMovement;
        }

        set
        {
            lastMovement = value;
        }
    }

    public string MyNextPlaceName{
        get
        {
            return nextPlaceName;
        }

        set
        {
            nextPlaceName = value;
        }
    }

    public bool IsCreated
    {
        get
        {
            return created;
        }

        set
        {
            created = value;
        }
    }

    public bool IsInmune{
        get{
            return inmune;
        }
    }

    public bool CanMove
    {
        get
        {
            return canMove;
        }

        set
        {
            canMove = value;
        }
    }

    #region METHODS

    private void Awake()
    {
        SetDestroyOnLoad();
    }
    // Use this for initialization
    void Start () {

        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        inmunityTimeCounter = inmunityTime;
    }

    private void SetDestroyOnLoad()
    {
        // The flag is read from the instance that MyInstance returns; if that one is already
        // marked created, this copy is destroyed and the existing one stays.
        created = MyInstance.created;
        
        if (!created)
        {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    private void FixedUpdate()
    {
        // While movement is blocked, velocity and the Walking flag are cleared on every step, so
        // the player stops and plays idle.
        if(!canMove){
            rb.velocity = Vector2.zero;
            animator.SetBool("Walking", false);
            return;
        }

        walking = false;

        // An axis counts only beyond ±0.5. Normalizing keeps diagonal speed equal to straight
        // speed: an input of (1,1) becomes about (0.71,0.71) before it is scaled by Speed and the
        // time step.
        if (Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.5f ||
                (Mathf.Abs(Input.GetAxisRaw("Vertical")) > 0.5f))
        {
            walking = true;
            
            lastMovement = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
            rb.velocity = (lastMovement.normalized * Speed * Time.deltaTime);
        }

        if(!walking){
            rb.velocity = Vector2.zero;
        }
        

        animator.SetFloat("Horizontal", Input.GetAxisRaw("Horizontal"));
        animator.SetFloat("Vertical", Input.GetAxisRaw("Vertical"));

        animator.SetBool("Walking", walking);

        animator.SetFloat("LastHorizontal", lastMovement.x);
        animator.SetFloat("LastVertical", lastMovement.y);


        // The counter equals inmunityTime only right after Start or CompleteInmunityTimeCounter,
        // which turns immunity on. The counter then drops by the step on each call, and immunity
        // ends once it falls below zero. With inmunityTime 2 and a 0.02 step, that takes about 100
        // steps.
        if(inmunityTimeCounter == inmunityTime)
            inmune = true;

        if(inmunityTimeCounter >= 0f)
            inmunityTimeCounter -= Time.deltaTime;

        if(inmunityTimeCounter < 0f)
            inmune = false;

    }

    public void StopMoving(){
        canMove = false;
    }

    public void ContinueMoving(){
        canMove = true;
    }

    public void CompleteInmunityTimeCounter(){
        inmunityTimeCounter = inmunityTime;
    }

    #endregion

}

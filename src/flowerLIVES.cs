using UnityEngine;

/// <summary>
/// Falls under physics when its random hang time runs out, when tapped, or when hit by an apple.
/// </summary>
public class flowerLIVES : MonoBehaviour {

    public float hangTime;
    public float shakeTime;
    public float fallTimer;
    public bool falling;
    public Vector3 appleLoc;
    public GameObject poofCloud;
    Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        animator.SetBool("shake", false);
        // Hang lasts 1 to 7 seconds and shaking fills its last shakeTime seconds: a hang of 5 with
        // a shake of 2 shakes from 2s to 5s. A shake longer than the hang starts shaking at once.
        hangTime = Random.Range(1f, 7f);
        shakeTime = Random.Range(1f, 3f);
    }

    public void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "apple")
        {
            // Unlike a timeout or tap, the collider stays on here and fallTimer is not reset.
            gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
            animator.SetBool("shake", false);
            falling = true;
        }
    }

    void OnDisable()
    {
        falling = false;                                     //set so that the flower never starts shaking with falling is true
        gameObject.GetComponent<Rigidbody2D>().isKinematic = true;           //set kinematic to true so that the flower doesn't fall
        gameObject.GetComponent<BoxCollider2D>().enabled = true;   //enable the box collider2d
        fallTimer = 0;                                       //set the falltimer to 0	
        transform.rotation = Quaternion.identity;            //set the rotation to normal
        transform.position = new Vector2(400f, 400f);        //move object way out of the screen so it wont start falling again
        animator.SetTime(0d);
        CancelInvoke();
    }

    void Update()
    {
        // Once falling is set, the timer stops and shaking is not re-triggered.
        if (falling == false)
        {
            fallTimer += Time.deltaTime;

            if (hangTime - fallTimer < shakeTime) //if the time the flower has left to fall is less than the amount of time for the animation
            {
                animator.SetBool("shake", true);        //set the animation shake to true
            }

            if (fallTimer >= hangTime) //once the timer is goes past the random "hangtimer"
            {
                gameObject.GetComponent<Rigidbody2D>().isKinematic = false; //set kinematic to false so that the physics are applied
                gameObject.GetComponent<BoxCollider2D>().enabled = false;   //set box collider2d to false
                fallTimer = 0;  //set the fall timer to 0
                animator.SetBool("shake", false);   //deactivat the shake bool
                falling = true;                     //set falling to true so that the object falls
            }
        }
    }

    void OnMouseDown()
    {
        gameObject.GetComponent<Rigidbody2D>().isKinematic = false; //set kinematic to false so that the physics are applied
        // With the collider off, further taps no longer reach OnMouseDown.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;   //set box collider2d to false
        animator.SetBool("shake", false);   //deactivat the shake bool
        falling = true;                     //set falling to true so that the object falls
    }

}

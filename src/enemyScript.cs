/*
 * Drives a patrolling enemy that alternates between waiting and walking left or right of its start
 * position, turning to match its direction. It charges the ninja once a raycast in the facing
 * direction sees it. FixedUpdate first runs distroyer, so a touch outside attack mode destroys the
 * enemy and sets the manager's score flag. searchAndDestroy may then set mode 3, which no branch
 * resets. In attack mode the enemy homes in on the ninja, and a touch destroys both and sets the
 * manager's death flag.
 */
using UnityEngine;

public class enemyScript : MonoBehaviour
{
    public bool facing = true;

    public float speed = 0.05f;//enemy normal speed
    public float moveSpeed = 7f;
    public float theFinalDistance = 5f;

    public GameObject explosion1;
    public GameObject explosion2;
    public GameObject redblack;
    public GameObject ninja;
    public GameObject sound;
    public GameObject sound2;

    public int mode; //(0:stop) (1:move right)(2:move left) (3:attack)
    public int stopInterval;
    public float currentInterval;
    public float movementOffset;
    public Vector3 basePosition;
    public bool boom;
    private Animator anime;


    // Use this for initialization
    void Start()
    {
        anime = GetComponent<Animator>();

        // basePosition is fixed here, so every patrol leg is measured from the spawn point, not
        // from where the previous leg ended.
        basePosition = transform.position;
        randomizer();
    }

    void FixedUpdate()
    {
        distroyer();
        searchAndDestroy();

        if (mode == 0)
        {//stop
            if (currentInterval <= stopInterval)
            {
                currentInterval = currentInterval + 0.5f;
            }
            else
            {
                randomizer();
            }
        }
        else if (mode == 1)
        {//move right
            if (facing == false)
            {
                facing = true;
                rotator();
            }
            // A leg ends once x passes basePosition.x + movementOffset. With offset 7 and speed
            // 0.05 per fixed step, that takes about 140 steps starting from the base.
            if (transform.position.x > basePosition.x + movementOffset)
            {
                randomizer();
            }
            else
            {
                transform.position = new Vector3(transform.position.x + speed,
                    transform.position.y,
                    transform.position.z);
            }
        }
        else if (mode == 2)
        {//move left
            if (facing == true)
            {
                facing = false;
                rotator();
            }
            if (transform.position.x < basePosition.x - movementOffset)
            {
                randomizer();
            }
            else
            {
                transform.position = new Vector3(transform.position.x - speed,
                    transform.position.y,
                    transform.position.z);
            }
        }
        else if (mode == 3)
        {//attack
            anime.SetInteger("enemyMarker", 1);
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the charge covers 10 units
            // per second.
            transform.position = Vector3.MoveTowards(transform.position, ninja.transform.position, 10f * Time.deltaTime);
            if (boom == true)
            {
                sound2.SetActive(true);
                explosion1.transform.position = this.transform.position;
                explosion2.transform.position = this.transform.position;
                explosion1.SetActive(true);
                explosion2.SetActive(true);
                this.gameObject.SetActive(false);
                ninja.SetActive(false);

                GameObject.Find("Manager").GetComponent<inGameMenu>().death = true;


                Destroy(redblack.gameObject);
                Destroy(gameObject);
            }
        }
        else
        {

        }
    }
    void randomizer()
    {
        currentInterval = 0;
        stopInterval = Random.Range(25, 51);
        movementOffset = Random.Range(5, 10);
        // The int overload excludes the upper bound. So mode is 0, 1 or 2, stopInterval is 25 to
        // 50, and movementOffset is 5 to 9.
        mode = Random.Range(0, 3); //0:stop 1:right 2:left
    }
    void rotator()
    {
        if (facing == true)
        {
            transform.rotation = Quaternion.identity;
        }
        else
        {
            // Turning 180 degrees about Y mirrors the enemy for the leftward direction that
            // searchAndDestroy uses when facing is false.
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }

    void distroyer()
    {
        if (boom == true && mode != 3)
        {
            // The sound object is switched off and then on, so it is re-enabled even when it was
            // already active.
            sound.SetActive(false);
            sound.SetActive(true);

            explosion2.transform.position = this.transform.position;
            explosion2.SetActive(true);

            GameObject.Find("Manager").GetComponent<inGameMenu>().score = true;

            Destroy(redblack.gameObject);
            Destroy(gameObject);
        }
    }

    void searchAndDestroy()
    {
        RaycastHit2D hit;
        if (facing == true)
        {
            hit = Physics2D.Raycast(new Vector2(transform.position.x + 2, transform.position.y),
            new Vector3(1, 0, 0), theFinalDistance);
        }
        else
        {
            hit = Physics2D.Raycast(new Vector2(transform.position.x - 2, transform.position.y),
            new Vector3(-1, 0, 0), theFinalDistance);
        }

        if (hit && hit.collider.tag == "Ninja")
        {
            mode = 3;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ninja")
        {
            boom = true;
        }
    }
}

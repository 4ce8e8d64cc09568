using UnityEngine;

public class CannonScript : MonoBehaviour
{
    public float MoveSpeed = 1.0f;
    public float RotateSpeed = 1.0f;

    public Collider box;
    public float z = 0f;

    public Transform Projectile;

    // Start is called before the first frame update
    void Start()
    {
        // MainCamera.Awake sets the screen bounds, and Awake runs before any Start, so bottom is
        // already valid here.
        transform.position = new Vector3(0, MainCamera.bottom, 0);
    }

    void FixedUpdate()
    {
        //left-right moving
        //when left-right key triggered, object moves.
        //MoveSpeed = speed of this object
        //Time.deltaTime = dependent setting to PC spec
        float XMove = Input.GetAxis("Horizontal") * Time.deltaTime * MoveSpeed;
       
        //rotating can use transform.Rotate
        float ZRotate = -Input.GetAxis("Rotate") * Time.deltaTime * RotateSpeed;

        // z keeps the total tilt in degrees, summed over every step, and limits the cannon to
        // ±90.
        z += ZRotate;

        if (z >= 90)
        {
            ZRotate -= z - 90;
            z = 90;
        }
        else if (z <= -90)
        {
            ZRotate -= z + 90;
            z = -90;
        }

        // Rotation is applied only while the summed tilt stays within ±90 and the rotate key is
        // held. Each tilt puts the cannon back at the bottom centre.
        if (Input.GetAxis("Rotate") != 0 && z <= 90 && z >= -90)
        {
            transform.Rotate(0, 0, ZRotate);
            transform.position = new Vector3(0, MainCamera.bottom, 0);
        }



        if (Input.GetAxis("Horizontal") != 0)
        {
            transform.rotation = Quaternion.FromToRotation(new Vector3(0, 0, ZRotate), new Vector3(0, 0, 0));
            z = 0;
        }

        transform.Translate(XMove, 0, 0);

        // Keeps the cannon inside the horizontal bounds after each move.
        if (transform.position.x < MainCamera.left)
        {
            transform.position = new Vector3(MainCamera.left, transform.position.y, 0);
        }
        else if (transform.position.x > MainCamera.right)
        {
            transform.position = new Vector3(MainCamera.right, transform.position.y, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true for a single rendered frame, so it is read in Update rather than
        // FixedUpdate.
        if (Input.GetKeyDown("space"))
        {
            // Once the game has ended, no more shells are spawned.
            if (!MainCamera.GameEnd)
            {
                Instantiate(Projectile, transform.position, transform.rotation);
            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Invader"))
        {
            GameObject.Find("Main Camera").GetComponent<MainCamera>().BadEnd();

            Destroy(gameObject);
            // A time scale of zero stops FixedUpdate movement for every object.
            Time.timeScale = 0f;
        }
    }
}

/*
 * Each invader drifts down at VertSpeed and sideways at a random speed, turns around at the screen
 * edges and reappears at the top once it falls below the bottom. The edges come from MainCamera's
 * static bounds. A hit from a "CannonBall" destroys both objects and updates MainCamera's score
 * and enemy count.
 */
using UnityEngine;

public class Invader : MonoBehaviour
{
    public float VertSpeed = 1.0f;

    private float HoriSpeed;
    private float XMove;


    private int direction;

    // Start is called before the first frame update
    void Start()
    {
        direction = Random.Range(0, 2);
        HoriSpeed = Random.Range(5f, 15f);
        // The sideways step is worked out once, here; only its sign flips later. For example,
        // HoriSpeed 10 with a deltaTime of 0.02 gives 0.2 units per step.
        XMove = HoriSpeed * Time.deltaTime;
        

    }

    void FixedUpdate()
    {
        float YMove = VertSpeed * Time.deltaTime;
        

        if(transform.position.x > MainCamera.right)
        {
            XMove = -XMove;
        }
        if(transform.position.x < MainCamera.left)
        {
            XMove = -XMove;
        }



        transform.Translate(XMove, -YMove, 0);
        

        if (transform.position.y < MainCamera.bottom)
        {
            // Keeps x and moves only y, so the invader falls again from the top.
            transform.position = new Vector3(transform.position.x, MainCamera.top, 0);
        }
    }

    void OnTriggerEnter(Collider collision)
    {
        

        if (collision.tag.Equals("CannonBall"))
        {
            Destroy(gameObject);
            Destroy(collision.gameObject);
            GameObject cam = GameObject.Find("Main Camera");
            // MainCamera.Update shows the good ending once enemyCount reaches zero.
            cam.GetComponent<MainCamera>().Score += 1;
            cam.GetComponent<MainCamera>().enemyCount -= 1;
        }
    }

}

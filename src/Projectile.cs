using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float Speed = 1.0f;

    public Collider bullet;
    public Collider invader;

    // Start is called before the first frame update
    void Start()
    {
    }

    void FixedUpdate()
    {
        float YMove = Speed * Time.deltaTime;

        // Translate moves along the local axis, so the shell flies in the direction the cannon was
        // tilted when it fired.
        transform.Translate(0, YMove, 0);
        //화면 넘어가면 사라지기
        if (transform.position.y >= MainCamera.top || transform.position.x < MainCamera.left || transform.position.x > MainCamera.right)
        {
            Destroy(gameObject);
        }
    }

}

/*
 * Works out the screen bounds from the orthographic camera and keeps them in statics that the
 * other scripts read. Awake also places enemyCount invaders at random spots in the upper half of
 * the screen. Update shows the score and, when no enemies are left, shows the good ending, freezes
 * time and sets GameEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainCamera : MonoBehaviour
{
    public static float top;
    public static float bottom;

    public static float left;
    public static float right;
    
    public static bool GameEnd;

    public int Score;
    public Text ScoreText;
    public Transform invader;

    public GameObject BadEnding;
    public GameObject GoodEnding;


    public int enemyCount;


    // Awake works when game is started
    void Awake()
    {
        //Init
        BadEnding.GetComponent<SpriteRenderer>().enabled = false;
        GoodEnding.GetComponent<SpriteRenderer>().enabled = false;

        GameEnd = false;

        // orthographicSize is half the view height. With size 5 and a 16:9 aspect, top is 5 and
        // right is about 8.89.
        top = Camera.main.orthographicSize;
        bottom = -top;

        //camera width
        right = top * Camera.main.aspect;
        left = -right;

        //init enemy
        for (int i = 0; i < enemyCount; i++)
        {
            // y falls between top/2 and top, so invaders spawn in the upper half.
            Instantiate(invader, new Vector3(Random.Range(left, right), Random.Range(top/2, top), 0), transform.rotation);
        }


    }

    void Start()
    {
        Score = 0;

    }
    void Update()
    {
        ScoreText.text = "Score = " + Score.ToString();

        if (enemyCount <= 0)
        {
            GoodEnding.GetComponent<SpriteRenderer>().enabled = true;
            Time.timeScale = 0f;
            GameEnd = true;
        }

    }

    public void BadEnd()
    {
        // Time is not frozen here; CannonScript sets timeScale to zero after calling this.
        BadEnding.GetComponent<SpriteRenderer>().enabled = true;
        GameEnd = true;  
    }

}

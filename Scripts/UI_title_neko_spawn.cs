/*
 * Spawns a random prefab from neko at this object's height after a random wait of 2 to 17 seconds.
 * Spawns alternate between left and right of x = 0, at up to 8 units out.
 */
using UnityEngine;

public class UI_title_neko_spawn : MonoBehaviour
{

    float time;
    float timeLimit;
    public GameObject[] neko;
    float pos_x;
    float pos_x_;
    float timeLimit_1 = 2f;
    float timeLimit_2 = 17f;
    float distance = 8;
    // Start is called before the first frame update
    void Start()
    {
        timeLimit = Random.Range(timeLimit_1, timeLimit_2);
    }

    void FixedUpdate()
    {
        time += Time.deltaTime;

        if(time > timeLimit)
        {
            pos_x = Random.Range(0, distance);
            // The first spawn sees pos_x_ at 0 and goes right; each later spawn flips to the side
            // opposite the previous one.
            if(pos_x_ <= 0)
            {
            }
            else
            {
                pos_x = pos_x * -1f;
            }

            pos_x_ = pos_x;

            Instantiate(neko[Random.Range(0, neko.Length)], new Vector2(pos_x, this.gameObject.transform.position.y), Quaternion.identity);
            
            timeLimit = Random.Range(timeLimit_1, timeLimit_2);

            time = 0;
        }
    }
}

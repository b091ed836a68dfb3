/*
 * On each left-mouse press, spawns a randomly widened brick at the cursor, weights its 2D body by
 * area, and destroys it after five seconds.
 */
using UnityEngine;

public class Clickspawn : MonoBehaviour
{
    public GameObject Brick;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject brick = Instantiate(Brick, Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, 10)), Brick.transform.rotation);
            brick.transform.Rotate(0, 0, Random.Range(0, 0));
            brick.transform.localScale = new Vector3(Random.Range(1f, 2f), 0.6f, 1) * 0.4f;
            // Scale x is 0.4 to 0.8 and y is 0.24, so mass runs from 4.8 to 9.6.
            brick.GetComponent<Rigidbody2D>().mass = brick.transform.localScale.x * brick.transform.localScale.y * 50;
            Destroy(brick, 5);
        }
    }
}

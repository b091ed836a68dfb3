/*
 * Counts elapsed seconds in a GUI text field until anything enters this object's 2D trigger. On
 * entry, a car in recording mode saves its ghost once, and a car in playback mode has its ghost
 * module disabled.
 */
using UnityEngine;

public class SpeedTestExample : MonoBehaviour {
    float time;
    bool isFinished;
    /// <summary>
    /// This flag keeps SaveRecord to one call per finish trigger.
    /// </summary>
    bool saved;

    void Update()
    {
        if(!isFinished)
        time += Time.deltaTime;
    }

    void OnGUI()
    {
        GUI.TextField(new Rect(10, 10, 65, 20), time.ToString());
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        isFinished = true;

        if (other.gameObject.GetComponent<Car2DControllerExample>() != null && other.gameObject.GetComponent<Car2DControllerExample>().WriteGhost && !saved)
        {
            other.gameObject.GetComponent<Car2DControllerExample>().GhostModule.SaveRecord();
            saved = true;
        }

        if(other.gameObject.GetComponent<Car2DControllerExample>() != null && !other.gameObject.GetComponent<Car2DControllerExample>().WriteGhost)
        {
            other.gameObject.GetComponent<Car2DControllerExample>().GhostModule.Enabled = false;
        }
    }
}

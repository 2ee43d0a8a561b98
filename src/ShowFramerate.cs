/*
 * Each frame adds the instantaneous rate to a sum; when updateInterval runs out, the mean is shown
 * rounded, the panel is tinted by threshold, and the counters reset. Needs an Image on this object
 * and a Text on its first child.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFramerate : MonoBehaviour {
    
    public float updateInterval = 0.25f;
    
    private Image panel;
    private Text text;
    private Color color;
    private float accum; // FPS accumulated over the interval
    private int frames;  // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    

    void Awake() {
        panel = GetComponent<Image> ();
        text = transform.GetChild (0).GetComponent<Text> ();

        timeleft = updateInterval;
    }

    void Update() {
        // Interval ended - update GUI text and start new interval
        timeleft -= Time.deltaTime;
        // With timeScale 1 and deltaTime 0.02 this adds 50.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
        
        if( timeleft <= 0.0 ) {
            float fps = accum / frames;

            text.text = Mathf.RoundToInt(fps).ToString();

            // Example: a mean of 25 shows yellow, at half alpha.
            if (fps < 20) {
                color = Color.red;
            } else if (fps < 30) {
                color = Color.yellow;
            } else if (fps < 40){
                color = Color.white;
            } else {
                color = Color.green;
            }

            color.a = 0.5f;

            panel.color = color;

            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}

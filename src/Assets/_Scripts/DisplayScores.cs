using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DisplayScores : MonoBehaviour
{
    public Text deaths;
    public Text timer;

    // Start is called before the first frame update
    void Start()
    {
        // Values are read once at Start, so later changes to the stored values are not shown.
        deaths.text = "Deaths: " + PlayerPrefs.GetInt("Player Deaths").ToString();
        // Shows the stored float as is, without the rounding the timers use.
        timer.text = PlayerPrefs.GetFloat("Timer").ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

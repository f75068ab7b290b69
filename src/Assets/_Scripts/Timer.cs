using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Timer : MonoBehaviour
{
    public float val;
    public bool srt;
    public Text disvar;
    // Start is called before the first frame update
    void Start()
    {
        // Stored time resumes only when saveTime is 1. Otherwise each scene load starts from 0.
        if(PlayerPrefs.GetInt("saveTime") == 1)
        {
            val = PlayerPrefs.GetFloat("Timer");
        }
    }

    // Update is called once per frame
    void Update()
    {
        val = val + Time.deltaTime;
        if (PlayerPrefs.GetInt("saveTime") == 1)
        {
            PlayerPrefs.SetFloat("Timer", val);
        }

        // Shows at most two decimals, e.g. 12.3456 displays as 12.35.
        disvar.text = System.Math.Round(val, 2).ToString();
    }

    public void Reset()
    {
        val = 0f;
    }

}

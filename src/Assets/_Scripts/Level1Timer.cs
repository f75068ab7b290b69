using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level1Timer : MonoBehaviour
{
    public float val1;
    public bool srt;
    public Text disvar;
    // Start is called before the first frame update
    void Start()
    {
        // Resumes from Timer1, which is written every frame. It therefore survives reloads until
        // reset.
        val1 = PlayerPrefs.GetFloat("Timer1");
    }

    // Update is called once per frame
    void Update()
    {
        val1 = val1 + Time.deltaTime;
        PlayerPrefs.SetFloat("Timer1", val1);

        disvar.text = System.Math.Round(val1, 2).ToString();
    }

    public void ResetLevel1()
    {
        val1 = 0f;
    }

}

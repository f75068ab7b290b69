using UnityEngine;

/// <summary>
/// Holds only an isPaused flag. Pausing on focus loss is handled in PauseMenu.
/// </summary>
public class tabOutDetect : MonoBehaviour
{
    public bool isPaused;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

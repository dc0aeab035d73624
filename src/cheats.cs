using UnityEngine;
using UnityEngine.SceneManagement;

public class cheats : MonoBehaviour
{
    private int click;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnMouseDown()
    {
        // The count never resets, so the fifth click and every later one load "CheatMenu".
        click++;
        if (click >= 5)
        {
            SceneManager.LoadScene("CheatMenu");
        }
    }
}

using UnityEngine;

public class ExitGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame while the key is held; quitting has no effect in the Editor.
        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }
    }
}

using UnityEngine;
using System.Collections;

public class OpenCamera : MonoBehaviour
{
    //Only serialized for inspector appearence purposes
    [SerializeField]
    private GameObject titleCanvas;
    [SerializeField]
    private GameObject mainCanvas;
    [SerializeField]
    private GameObject wmFrontParts;
    [SerializeField]
    private Camera mainCamera;
    [SerializeField]
    private int waitTime;

    void Start()
    {
        titleCanvas.SetActive(true);
        mainCanvas.SetActive(false);
        StartCoroutine(initialize());
    }

    private IEnumerator initialize()
    {
        // Polls each physics step until the title canvas is hidden, then starts the camera
        // animation.
        while (titleCanvas.GetComponent<Canvas>().isActiveAndEnabled)
        {
            yield return new WaitForFixedUpdate();
        }
            mainCamera.GetComponent<Animator>().enabled = true;
        StartCoroutine("enableCanvas");
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    //Activates the main canvas and hides the washing machine's front parts once the camera has entered it
    IEnumerator enableCanvas()
    {
        // waitTime should cover the camera animation's entry into the machine.
        yield return new WaitForSeconds(waitTime);
        mainCanvas.SetActive(true);
        wmFrontParts.SetActive(false);
    }
}

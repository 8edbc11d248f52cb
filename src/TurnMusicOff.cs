using UnityEngine;

public class TurnMusicOff : MonoBehaviour
{
    //Only seralized for visual and editing purposes in the Editor
    [SerializeField]
    private GameObject audioS;

    void Start()
    {
        audioS.GetComponent<AudioSource>().enabled = true;
    }

    void Update()
    {

    }

    //Disables the music by using a button
    public void MusicOff()
    {
        // Toggles rather than only turning off: a second press enables the music again.
        if (audioS.GetComponent<AudioSource>().isActiveAndEnabled)
        {
            audioS.GetComponent<AudioSource>().enabled = false;
        } else
        {
            audioS.GetComponent<AudioSource>().enabled = true;
        }
    }
}

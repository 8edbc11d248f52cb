using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;



public class GameManager : MonoBehaviour
{
    public List<Transform> socks;
    public Image sockToFindImage;
    public List<Sprite> sockImages;

    public TimeCounter timer;

    public GameObject CanvasWin;
    public Text winMessage;

    private int pairsFound;
    private int newSock;

    // Start is called before the first frame update
    void Start()
    {
        StartRandomizer();
    }

    public void StartRandomizer()
    {
        pairsFound = 0;
        newSock = Random.Range(0, 12);
        sockToFindImage.sprite = sockImages[newSock];
    }

    /// <summary>
    /// Returns true only when the clicked sock's index in socks equals the current target; any
    /// other click ends the round.
    /// </summary>
    public bool SockFound(Transform sock)
    {
        if(!isActiveAndEnabled)
        {
            return false;
        }
        if(socks.Contains(sock))
        {
            // Index into socks must line up with sockImages, so both lists need the same order.
            if(socks.IndexOf(sock) == newSock)
            {
                pairsFound++;
                // Upper bound 12 is exclusive, so socks and sockImages need at least 12 entries.
                newSock = Random.Range(0, 12);
                sockToFindImage.sprite = sockImages[newSock];
                return true;
            } else
            {
                //He clikado en un calzetí incorrecte
                GameCompleted();
                return false;
            }
        } else
        {
            //Si l'objecte que he trobat no és un calcetí, ha clicat una roba i ha perdut
            GameCompleted();
            return false;
        }
    }

    private void GameCompleted()
    {
        timer.StopTimer();
        winMessage.text = $"You saved {pairsFound} pairs of socks";
        // Deactivating this object stops further scoring.
        gameObject.SetActive(false);
        CanvasWin.SetActive(true);
    }

}

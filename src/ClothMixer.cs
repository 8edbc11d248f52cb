/*
 * Endlessly picks a random cloth and swaps its sorting order with the cloth one order above or
 * below, waiting a random time between from_delay and to_delay seconds each round. The order
 * bounds are read once at start.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ClothMixer : MonoBehaviour
{
    public List<SpriteRenderer> clothes;
    public float from_delay = .5f;
    public float to_delay = 1f;

    private int minOrder, maxOrder;

    // Start is called before the first frame update
    void Start()
    {
        minOrder = clothes.Min(x => x.sortingOrder);
        maxOrder = clothes.Max(x => x.sortingOrder);
        StartCoroutine(SwitchCloth());
    }

    private IEnumerator SwitchCloth()
    {
        while(true)
        {
            int sockToChange = Random.Range(0, clothes.Count);
            int sockToSwitch = 0;

            // A cloth at either bound has one neighbour, so it swaps inward: with orders 0 to 5,
            // order 0 swaps with 1 and order 5 with 4.
            if(clothes[sockToChange].sortingOrder == minOrder)
            {
                sockToSwitch = minOrder + 1;
            } else if (clothes[sockToChange].sortingOrder == maxOrder) {
                sockToSwitch = maxOrder - 1;
            }
            else
            {
                int getUpOrDown = Random.Range(0, 2) == 0 ? -1 : 1;
                sockToSwitch = clothes[sockToChange].sortingOrder + getUpOrDown;
            }

            // If no cloth holds the target order, nothing changes this round.
            foreach(SpriteRenderer sock in clothes)
            {
                if(sock.sortingOrder == sockToSwitch)
                {
                    sock.sortingOrder = clothes[sockToChange].sortingOrder;
                    clothes[sockToChange].sortingOrder = sockToSwitch;
                    break;
                }
            }

            float delay = Random.Range(from_delay, to_delay);
            yield return new WaitForSeconds(delay);
        }
        

    }

}

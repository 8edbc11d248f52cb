/*
 * When the mouse is pressed over this object, it raycasts at the cursor, picks the hit whose
 * sprite has the highest sorting order (the piece drawn on top) and passes that transform to the
 * GameManager's SockFound.
 */
using UnityEngine;

public class ClothClicked : MonoBehaviour
{
    public GameManager SockManager;

    // Start is called before the first frame update
    void Start()
    {
        // Lets the raycast below also hit trigger colliders.
        Physics2D.queriesHitTriggers = true;
    }

    private void OnMouseDown()
    {
        RaycastHit2D[] hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if(hits.Length != 0)
        {
            // Starts at -1 so a hit with sorting order 0 or above is taken; on equal orders the
            // first hit is kept.
            int order = -1;
            Transform foundTransform = null;
            foreach(RaycastHit2D hit in hits)
            {
                SpriteRenderer rendererToCheck = hit.transform.GetComponent<SpriteRenderer>();
                if(rendererToCheck.sortingOrder > order)
                {
                    order = rendererToCheck.sortingOrder;
                    foundTransform = hit.transform;
                }
            }
            print("Clicked " + foundTransform.name);
            SockManager.SockFound(foundTransform);
        } else
        {
            Debug.Log("Error raycasting");
        }
    }

}

/*
 * Scrolls this object each frame along direction, at a speed taken from the Player's horizontal
 * velocity, and can move BackCamera by the same amount. With isLooping, Start gathers the rendered
 * children, sorts them by x and scales the leftmost MSprite to cover MApplication's worldViewArea.
 * It then copies that scale to the other parts and lays them edge to edge. Update moves the first
 * part behind the last once BackCamera can no longer see it. MApplication.resize must run first,
 * or worldViewArea is empty and the cover scale comes out 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class ScrollingScript : MonoBehaviour
{
    /// <summary>
    /// Scrolling speed
    /// </summary>
    public Vector2 speed = new Vector2(10, 10);

    /// <summary>
    /// Moving direction
    /// </summary>
    public Vector2 direction = new Vector2(0, 1);

    /// <summary>
    /// Movement should be applied to camera
    /// </summary>
    public bool isLinkedToCamera = false;

    /// <summary>
    /// Each looping part needs a Renderer and an MSprite, and Update reads backgroundPart[1], so at
    /// least two parts are required.
    /// </summary>
    public bool isLooping = false;

    private List<Transform> backgroundPart;

    // Use this for initialization
    public virtual void Start()
    {
        if(isLooping)
        {
            backgroundPart = new List<Transform>();

            // Populate the list
            for(int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);

                if(child.GetComponent<Renderer>() != null)
                {
                    backgroundPart.Add(child);
                }
            }

            // Sorting by world x makes index 0 the leftmost part, which is recycled first.
            backgroundPart = backgroundPart.OrderBy(t => t.position.x).ToList();

            var bg = backgroundPart[0].GetComponent<MSprite>();

            bg.scaleY = bg.scaleX = 1;
            // Cover scale: a 12.8x7.2 world area over a 10x5 sprite gives max(1.28, 1.44) = 1.44.
            bg.scaleY = bg.scaleX = Mathf.Max(MApplication.instance.worldViewArea.width / bg.width, MApplication.instance.worldViewArea.height / bg.height);
            bg.x = MApplication.instance.worldViewArea.x + MApplication.instance.worldViewArea.width * 0.5f;
            bg.y = MApplication.instance.worldViewArea.y + MApplication.instance.worldViewArea.height * 0.5f;
            bg.alpha = 1;

            for(int i = 0; i < backgroundPart.Count; i++)
            {
                var bgChild = backgroundPart[i].GetComponent<MSprite>();

                float scale = backgroundPart[0].GetComponent<MSprite>().scaleX;

                backgroundPart[i].GetComponent<MSprite>().scaleY = scale;
                bgChild.scaleX = scale;
            }

            for(int i = 0; i < backgroundPart.Count - 1; i++)
            {
                // Get current transform
                var currTransform = backgroundPart[i];

                Vector3 position = currTransform.transform.position;

                Vector3 size;

                size = currTransform.GetComponent<Renderer>().bounds.max - currTransform.GetComponent<Renderer>().bounds.min;

                // Each next part starts at the right edge of the previous part's bounds, at that
                // part's y and the first part's z.
                backgroundPart[i + 1].position = new Vector3(position.x + size.x, currTransform.position.y, backgroundPart[0].position.z);
            }
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {

        // speed is overwritten every frame, so its inspector value is ignored, and because y is 0,
        // direction.y has no effect; a velocity.x of -3 gives (3, 0).
        speed = new Vector2(Mathf.Abs(GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity.x) * 1, 0);

        // Move
        Vector3 movement = new Vector3(speed.x * direction.x, speed.y * direction.y, 0);
        // Multiplying by deltaTime makes speed units per second.
        movement *= Time.deltaTime;
        transform.Translate(movement, Space.World);

        if(isLinkedToCamera)
        {
            // Move the camera
            GameObject.Find("BackCamera").GetComponent<Camera>().transform.Translate(movement);
        }

        if(isLooping)
        {
            // Get first item

            Transform firstItem = backgroundPart.FirstOrDefault();

            // Only the first part is tested, so at most one part is recycled per frame.
            if(firstItem != null && !firstItem.GetComponent<Renderer>().IsVisibleFrom(GameObject.Find("BackCamera").GetComponent<Camera>()))
            {
                // Get last item

                Transform lastItem = backgroundPart.LastOrDefault();

                Vector3 lastPosition = lastItem.transform.position;

                Vector3 lastSize;

                lastSize = lastItem.GetComponent<Renderer>().bounds.max - lastItem.GetComponent<Renderer>().bounds.min;
                // The first part moves to the right of the last part's bounds, keeping its own y.
                firstItem.position = new Vector3(lastPosition.x + lastSize.x, firstItem.position.y, backgroundPart[1].position.z);

                // Set the item as last item
                backgroundPart.Remove(firstItem);
                // Moving it to the end keeps the list ordered left to right for the next check.
                backgroundPart.Add(firstItem);
            }
        }
    }
}

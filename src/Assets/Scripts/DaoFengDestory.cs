/*
 * Moves a blade trail to the pointer every unpaused frame while a touch (WP8) or the left mouse
 * button is held, and destroys it after 0.6 s or as soon as the inherited pause flag is set.
 */
using UnityEngine;
using Assets.Scripts.Pause;

public class DaoFengDestory : PauseObject
{
    private TrailRenderer trailRend;

    private Vector3 _pos;

    private bool hua;

    public string DaoFengName;

    // Use this for initialization
    void Start()
    {
        // The fixed lifetime is scheduled first, so the trail disappears even if input never moves
        // it.
        this.Invoke("doDestroy", 0.6f);
        trailRend = this.GetComponent<TrailRenderer>();
        trailRend.time = 0.2f;
        trailRend.startWidth = 4;
        trailRend.endWidth = 1;
    }

    void Update()
    {
        if (!_isPause)
        {
            // Reset each frame, so the trail moves only on frames where input is held.
            hua = false;
            if (Application.platform == RuntimePlatform.WP8Player)
            {
                if (Input.touchCount == 1)
                {
                    _pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
                    hua = true;
                }
            }
            else if (Input.GetMouseButton(0))
            {
                _pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
                hua = true;
            }
            if (hua)
            {
                // Only x and y come from the pointer; z is pinned to -29 whatever
                // ScreenToWorldPoint returns.
                this.transform.position = new Vector3(_pos.x, _pos.y, -29);
            }
        }
        else
        {
            doDestroy();
        }
    }

    void doDestroy()
    {
        Destroy(this.gameObject);
    }
}

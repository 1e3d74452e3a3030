/*
 * Sums hit counts across calls and shows the running total through ScoreSprite with digit spacing
 * 60; Hide zeroes the total and deactivates the object, so the next call sets it up again.
 */
using UnityEngine;

public class FireComboController : MonoBehaviour
{
    public GameObject NumberObj = null;

    private ScoreSprite numberSprite = null;

    private int _count = 0;

    void Update()
    {

    }

    [HideInInspector]
    public int TotalCount
    {
        get
        {
            return _count;
        }
    }

    public void Hide()
    {
        _count = 0;
        gameObject.SetActive(false);
    }

    public void SetHitsNumber(int number, Transform parent)
    {
        // Only on the first call after activation is the ScoreSprite cached and the position
        // reset.
        if ( !gameObject.activeSelf )
        {
            gameObject.SetActive(true);
            gameObject.transform.SetParent(parent);
            numberSprite = NumberObj.GetComponent<ScoreSprite>();
            RectTransform rect_t = gameObject.GetComponent<RectTransform>();
            rect_t.anchoredPosition = Vector3.zero;
        }
        // Example: calls with 3 then 2 show 5.
        _count += number;
        numberSprite.SetOneNumber(_count, 60);
    }
}

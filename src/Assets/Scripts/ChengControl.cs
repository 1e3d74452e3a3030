/*
 * Accumulates a weight value clamped to 0–10 and mirrors it into the Animator's integer "Weight"
 * parameter; reaching 10 sets the current player's IsLostOver flag.
 */
using UnityEngine;

public class ChengControl : MonoBehaviour
{
    const string ParName = "Weight";

    const int min = 0;

    Animator animator;
    int temp = 0;

    void Start()
    {
        animator = GetComponent<Animator>();
        ReSetChen();
    }

    public void LostWeight(int weight)
    {
        // Example: temp 8 plus 5 gives 13, which is clamped to 10 and flags the player.
        temp += weight;
        if (temp >= 10)
        {
            temp = 10;
            PlayerControl.Current.IsLostOver = true;
        }
        temp = temp < 0 ? 0 : temp;
        animator.SetInteger(ParName, temp);
    }

    public void ReSetChen()
    {
        temp = 0;
        animator.SetInteger(ParName, 0);
    }
}

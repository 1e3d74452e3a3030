/*
 * Draws an integer as a row of digit images using a fixed pool of Score_Tran objects and the ten
 * digit sprites in Sprite_Num. SetOneNumber draws a value directly; SetRunNumber sets a target
 * that Update approaches by counting currentNumber up in steps from ReturnFuDu, firing
 * RunEndAction when it arrives. currentNumber is the shared running total that SetNumber,
 * SetRunNumber and ReSet all change.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ScoreSprite : MonoBehaviour
{
    public Sprite[] Sprite_Num = new Sprite[10];

    public GameObject[] Score_Tran = new GameObject[10];

    /// <summary>
    /// Digit spacing, kept so each animation frame redraws with the spacing last passed in.
    /// </summary>
    float xTemp = 28;

    /// <summary>
    /// Local x of the first digit; digit n sits at xStart + n × spacing.
    /// </summary>
    float xStart = 60;

    bool moving = false;

    #region 动态
    public int CurrentNumber
    {
        get
        {
            return currentNumber;
        }
    }

    float runTime;

    int currentNumber;

    /// <summary>
    /// Animation target as an absolute value, not the amount still to add.
    /// </summary>
    int lastNumber;

    public Action RunEndAction;
    #endregion



    public void SetOneNumber(int Score, int outXTemp = 28)
    {
        xTemp = outXTemp;
        string digits = Score.ToString();
        // Values longer than nine characters are ignored and the previous display stays.
        if ( digits.Length > 9 )
        {
            return;
        }
        // Every slot is hidden first, so leftover digits from a longer previous number disappear.
        for ( int i = 0 ; i < Score_Tran.Length ; i++ )
        {
            Score_Tran[i].SetActive(false);
        }
        int CreateIndex = 0;
        for ( int i = 0 ; i < digits.Length ; i++ )
        {
            for ( int j = 0 ; j < Score_Tran.Length ; j++ )
            {
                // The inner loop matches the digit against 0–9; e.g. 305 fills slots 0, 1, 2 at x
                // 60, 88, 116 with sprites 3, 0, 5.
                if ( j == int.Parse(digits[i].ToString()) )
                {
                    Score_Tran[CreateIndex].transform.localPosition = new Vector3(xStart + CreateIndex * outXTemp, 0, 0);
                    Score_Tran[CreateIndex].SetActive(true);
                    Score_Tran[CreateIndex].GetComponent<Image>().sprite = Sprite_Num[j];
                    CreateIndex++;
                }
            }
        }
    }

    /// <summary>
    /// Adds Score to currentNumber and displays the new total; the first drawing below is replaced
    /// at once by SetOneNumber. Example: total 100 and Score 10 shows 110.
    /// </summary>
    public void SetNumber(int Score, int outXTemp = 28)
    {
        xTemp = outXTemp;
        string digits = Score.ToString();
        if ( digits.Length > 9 )
        {
            return;
        }
        for ( int i = 0 ; i < Score_Tran.Length ; i++ )
        {
            Score_Tran[i].SetActive(false);
        }
        int CreateIndex = 0;
        for ( int i = 0 ; i < digits.Length ; i++ )
        {
            for ( int j = 0 ; j < Score_Tran.Length ; j++ )
            {
                if ( j == int.Parse(digits[i].ToString()) )
                {
                    Score_Tran[CreateIndex].transform.localPosition = new Vector3(xStart + CreateIndex * outXTemp, 0, 0);
                    Score_Tran[CreateIndex].SetActive(true);
                    Score_Tran[CreateIndex].GetComponent<Image>().sprite = Sprite_Num[j];
                    CreateIndex++;
                }
            }
        }

        currentNumber += Score;
        SetOneNumber(currentNumber, outXTemp);
    }

    void Update()
    {
        if ( moving )
        {
            runTime += Time.deltaTime;
            // Steps at most once per 0.01 s, so frame rate limits the count speed.
            if ( runTime > 0.01f )
            {
                runTime = 0;
                int number = ReturnFuDu(currentNumber, lastNumber);
                // Checked before the step is added; when the target is reached ReturnFuDu has
                // already returned 0, so the final SetNumber adds nothing and RunEndAction runs
                // before that redraw.
                if ( currentNumber >= lastNumber )
                {
                    moving = false;
                    if ( RunEndAction != null )
                    {
                        RunEndAction();
                    }
                }
                SetNumber(number, (int)xTemp);
            }
        }
    }

    /// <summary>
    /// The argument is an amount added to the current total, e.g. total 200 and 1500 give a target
    /// of 1700.
    /// </summary>
    public void SetRunNumber(int lastNumber, int outXTemp = 28)
    {
        moving = true;
        xTemp = outXTemp;
        this.lastNumber = currentNumber + lastNumber;
    }


    public void ReSet()
    {
        currentNumber = 0;
        moving = false;
        // Redraws "0" with the default spacing of 28.
        SetOneNumber(currentNumber);
    }

    /// <summary>
    /// Step size for the count, chosen from the remaining gap: 1 up to 50, 10 up to 500, 100 up to
    /// 1000, 500 up to 10000, 1000 above, and 0 when equal. Each step is smaller than the lowest
    /// gap of its band, so the count lands exactly on the target.
    /// </summary>
    private int ReturnFuDu(int current, int last)
    {
        int temp = 1;
        if ( current == last )
        {
            temp = 0;
        }
        int xiaGong = Math.Abs(last - current);
        if ( xiaGong > 50 && xiaGong <= 500 )
        {
            temp = 10;
        }
        else if ( xiaGong > 500 && xiaGong <= 1000 )
        {
            temp = 100;
        }
        else if ( xiaGong > 1000 && xiaGong <= 10000 )
        {
            temp = 500;
        }
        else if ( xiaGong > 10000 )
        {
            temp = 1000;
        }

        return temp;
    }
}

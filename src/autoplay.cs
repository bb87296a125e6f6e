/*
 * Picks choice 0 on HistoireGoogleFU automatically: once tw_finish is true, it waits more than
 * waitBeforeClick seconds, calls ClickOnChoix(0), then waits for tw_finish to turn false before
 * arming again.
 */
using UnityEngine;

public class autoplay : MonoBehaviour
{
    bool clickInProgress = false;
    /// <summary>
    /// The state is 0 when idle, 1 while counting time, and 2 when ready to click.
    /// </summary>
    int mustClick = 0;
    float timer = 0.0f;
    float waitBeforeClick = 2.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (mustClick == 1)
        {
            timer += Time.deltaTime;
            if (timer > waitBeforeClick)
            {
                mustClick = 2;
            }
        }

            if (clickInProgress==false)
            {
                if (HistoireGoogleFU.GetInstance().tw_finish == true)
                {
                    if (mustClick == 2)
                    {
                        HistoireGoogleFU.GetInstance().ClickOnChoix(0);
                        clickInProgress = true;
                        timer = 0.0f;
                    }
                    if (mustClick == 0)
                    {
                        mustClick = 1;
                    }
                }
            } else
            { // click inProgress = true
                // It re-arms only after tw_finish drops to false, so one true period never gets
                // two clicks.
                if (HistoireGoogleFU.GetInstance().tw_finish == false)
                {
                    mustClick = 0;
                    clickInProgress = false;
                }
            }
	}

}

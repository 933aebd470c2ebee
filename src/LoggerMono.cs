/*
 * Shows on-screen log lines by cloning the UILogger template label for each SetLog call and
 * drifting the clones upward. Start registers this instance with Logger, so Logger.setLogger calls
 * reach SetLog.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoggerMono : MonoBehaviour
{
   
    public UILabel UILogger;
    private List<GameObject> TextList_ = new List<GameObject>();
		// Use this for initialization
	void Start () 
    {
        Logger.SetLoggerLabel(this);
    }
	
	// Update is called once per frame
	void Update () 
    {

        // Every tenth frame each clone moves up 3 local units. Newer clones start at the
        // template's position, so older lines sit higher.
        if (Time.frameCount % 10 == 0)
        {
            for (int i = 0; i < TextList_.Count; ++i)
            {
                TextList_[i].transform.localPosition += new Vector3(0.0f, 3.0f, 0.0f);
            }
        }
	}

    public void SetLog(string info)
    {
        GameObject logText = GameObject.Instantiate(UILogger.gameObject);
        UILabel uilogText = logText.transform.GetComponent<UILabel>();
        uilogText.text = info;
        logText.transform.parent = UILogger.transform.parent;
        logText.transform.localScale = Vector3.one;
        logText.transform.localPosition = UILogger.transform.localPosition;
        TextList_.Add(logText);
    }

}

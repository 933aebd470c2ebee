/*
 * Mirrors every Unity log message into a text file named for the current day under the persistent
 * data path. Start deletes any file already at that path, then subscribes HandleLog. HandleLog
 * queues each message and its stack trace in WriteTxt and also keeps errors and warnings in Lines.
 * Update then empties the queue into the file with one append per frame. OnDestroy unsubscribes
 * the handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class LogOut : MonoBehaviour
{
    private string outpath;
    List<string> Lines = new List<string>();
    List<string> WriteTxt = new List<string>();

    Vector2 scrollPosition;
    GUIStyle style = new GUIStyle();

    void Start()
    {
        outpath = Application.persistentDataPath + "/OutLog_" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
        // This runs before HandleLog is subscribed, so the path message itself is not queued.
        Logger.Info("Log_" + outpath);

        if (File.Exists(outpath))
        {
            File.Delete(outpath);
        }

        Application.logMessageReceived += HandleLog;

        style.fontSize = 18;
        style.alignment = TextAnchor.MiddleLeft;
        style.wordWrap = true;
        style.normal.textColor = Color.red;
    }

    private void Update()   
    {
        if (WriteTxt.Count > 0)
        {
            // Looping over a copy lets entries be removed from WriteTxt inside the loop without
            // breaking the enumeration.
            string[] _Txt = WriteTxt.ToArray();
            using (StreamWriter output = new StreamWriter(outpath, true, System.Text.Encoding.UTF8))
            {
                foreach (string txt in _Txt)
                {
                    // Empty strings, such as blank stack traces, are not written but are still
                    // removed from the queue.
                    if (!string.IsNullOrEmpty(txt))
                        output.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff") + "\t" + txt);

                    WriteTxt.Remove(txt);

                }

                // WriteLine adds its own line break after the "\n", so each frame's batch ends
                // with a blank gap.
                output.WriteLine("\n");
            }
        }
    }

    void HandleLog(string errorString, string stackTrace, LogType type)
    {
        WriteTxt.Add(errorString);
        WriteTxt.Add(stackTrace);

        if (type == LogType.Error || type == LogType.Warning)
        {
            Log(errorString);
            Log(stackTrace);
        }
    }

    void Log(params object[] objs)
    {
        string text = string.Empty;

        for (int i = 0; i < objs.Length; ++i)
        {
            // The parts are joined with ", ", so Log("a", 3) gives "a, 3".
            if (i == 0)
            {
                text += objs[i].ToString();
            }
            else
            {
                text += ", " + objs[i].ToString();
            }
        }

        if (Application.isPlaying)
        {
            Lines.Add(text);
        }
    }


    void OnDestroy()
    {
        Application.logMessageReceived -= HandleLog;
    }


}

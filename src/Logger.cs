/*
 * Static logging front end: Info, Warn and Error forward to Unity's Debug log, while i, w, e and
 * DrawLine have empty bodies and do nothing.
 */
using UnityEngine;


public sealed class Logger
{
    private static LoggerMono loggerlabel_;

    public static void i(object message) {
    }

    public static void w(object message) {
    }

    public static void e(object message) {
    }

    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) {
    }

    public static void Info(object message) {
        Debug.Log(message);
    }

    public static void Warn(object message) {
        Debug.LogWarning(message);
    }

    public static void Error(object message) {
        Debug.LogError(message);
    }

    /// <summary>
    /// Does nothing until a LoggerMono has registered; the message must be a string or null because
    /// of the cast.
    /// </summary>
    public static void setLogger(object message)
    {
        if (loggerlabel_ != null)
        {
            loggerlabel_.SetLog((string)message);
        }
    }

    public static void SetLoggerLabel(LoggerMono obj)
    {
        loggerlabel_ = obj;
    }
}

// Stand-in for uSequencer's runtime recording (USRecord, USRecordRuntimePreferences, USRuntimeUtility): nothing is drawn, so no frame is captured.
namespace WellFired
{
    public static class USRecordRuntimePreferences
    {
        public static string CapturePath = "";
    }

    public static class USRecord
    {
        public static int GetFramerate() { return 30; }

        public static int GetUpscaleAmount() { return 1; }
    }

    public static class USRuntimeUtility
    {
        /// <summary>There is no renderer to read frames from: the sequence plays unrecorded.</summary>
        public static void StartRecordingSequence(USSequencer sequence, string capturePath, int framerate, int upscaleAmount) { }

        public static void StopRecordingSequence() { }
    }
}

// Stand-in for the GCloud voice SDK (namespace gcloud_voice): there is no voice service here. The engine takes its
// settings, but nothing is recorded, uploaded or played: those calls answer NoService and no completion comes.
using System;

namespace gcloud_voice
{
    /// <summary>
    /// A handler given to any of these events is dropped and never called; the real SDK keeps the
    /// handlers and calls them from Poll when an operation finishes.
    /// </summary>
    public enum GCloudVoiceMode { RealTime = 0, Messages = 1, Translation = 2 }

    public abstract class IGCloudVoice
    {
        public enum GCloudVoiceCompleteCode
        {
            GV_ON_MESSAGE_KEY_APPLIED_SUCC = 0x1001,
            GV_ON_MESSAGE_KEY_APPLIED_TIMEOUT,
            GV_ON_UPLOAD_RECORD_DONE = 0x1011,
            GV_ON_UPLOAD_RECORD_ERROR,
            GV_ON_DOWNLOAD_RECORD_DONE = 0x1021,
            GV_ON_DOWNLOAD_RECORD_ERROR,
            GV_ON_STT_SUCC = 0x1031,
            GV_ON_STT_TIMEOUT,
            GV_ON_PLAYFILE_DONE = 0x1041,
        }

        public delegate void ApplyMessageKeyCompleteHandler(GCloudVoiceCompleteCode code);
        public delegate void UploadReccordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
        public delegate void DownloadRecordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
        public delegate void PlayRecordFilCompleteHandler(GCloudVoiceCompleteCode code, string filepath);
        public delegate void SpeechToTextHandler(GCloudVoiceCompleteCode code, string fileID, string result);

        public abstract event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
        public abstract event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
        public abstract event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
        public abstract event PlayRecordFilCompleteHandler OnPlayRecordFilComplete;
        public abstract event SpeechToTextHandler OnSpeechToText;

        public abstract int SetAppInfo(string appID, string appKey, string openID);
        public abstract int Init();
        public abstract int SetMode(GCloudVoiceMode mode);
        public abstract int Poll();
        public abstract int ApplyMessageKey(int msTimeout);
        public abstract int SetMaxMessageLength(int msTime);
        public abstract int StartRecording(string filePath);
        public abstract int StopRecording();
        public abstract int UploadRecordedFile(string filePath, int msTimeout);
        public abstract int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout);
        public abstract int PlayRecordedFile(string downloadFilePath);
        public abstract int StopPlayFile();
        public abstract int GetFileParam(string filePath, int[] bytes, float[] seconds);
        public abstract int SpeechToText(string fileID, int language, int msTimeout);
    }

    public static class GCloudVoice
    {
        /// <summary>What the service calls answer: there is no voice service here.</summary>
        public const int NoService = 0x5001;

        static IGCloudVoice s_Engine;

        public static IGCloudVoice GetEngine()
        {
            if (s_Engine == null) s_Engine = new OfflineEngine();
            return s_Engine;
        }

        sealed class OfflineEngine : IGCloudVoice
        {
            public override event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete { add { } remove { } }
            public override event UploadReccordFileCompleteHandler OnUploadReccordFileComplete { add { } remove { } }
            public override event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete { add { } remove { } }
            public override event PlayRecordFilCompleteHandler OnPlayRecordFilComplete { add { } remove { } }
            public override event SpeechToTextHandler OnSpeechToText { add { } remove { } }

            public override int SetAppInfo(string appID, string appKey, string openID) { return 0; }
            public override int Init() { return 0; }
            public override int SetMode(GCloudVoiceMode mode) { return 0; }
            public override int Poll() { return 0; }
            public override int SetMaxMessageLength(int msTime) { return 0; }
            public override int StopPlayFile() { return 0; }
            /// <summary>
            /// The byte count is the file's size on disk and the seconds are always 0, where the
            /// real SDK reports the recording's length in seconds.
            /// </summary>
            public override int GetFileParam(string filePath, int[] bytes, float[] seconds)
            {
                if (!System.IO.File.Exists(filePath)) return 1;
                bytes[0] = (int)new System.IO.FileInfo(filePath).Length;
                seconds[0] = 0f;
                return 0;
            }
            public override int ApplyMessageKey(int msTimeout) { return NoService; }
            public override int StartRecording(string filePath) { return NoService; }
            public override int StopRecording() { return NoService; }
            public override int UploadRecordedFile(string filePath, int msTimeout) { return NoService; }
            public override int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout) { return NoService; }
            public override int PlayRecordedFile(string downloadFilePath) { return NoService; }
            public override int SpeechToText(string fileID, int language, int msTimeout) { return NoService; }
        }
    }
}

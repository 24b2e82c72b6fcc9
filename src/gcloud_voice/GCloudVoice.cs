using UnityEngine;


namespace gcloud_voice
{
    public class GCloudVoice
    {
        private static IGCloudVoice instance = null;
        public static IGCloudVoice GetEngine()
        {
            if (instance == null)
            {
                instance = new GCloudVoiceEngine();
#if UNITY_EDITOR
#elif UNITY_ANDROID || UNITY_5_3_3
                Logger.Log("GCloudVoice_C# API: Call java from c sharp before");
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject context = jo.Call<AndroidJavaObject>("getApplicationContext");
                AndroidJavaClass jc2 = new AndroidJavaClass("com.tencent.gcloud.voice.GCloudVoiceEngine");
                AndroidJavaObject jo2 = jc2.CallStatic<AndroidJavaObject>("getInstance");
				jo2.Call<int>("init", context, jo);
                Logger.Log("GCloudVoice_C# API: Call java from c sharp after");
#endif
            }
            return instance;
        }

        
    }
}

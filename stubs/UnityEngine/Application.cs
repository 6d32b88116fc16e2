// Stands in for the Unity engine: Application, Screen and RuntimePlatform.
namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform => Engine.Platform;
        public static int targetFrameRate { get; set; } = -1;
        public static void OpenURL(string url) => Engine.Out.WriteLine("url " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 960 here, while Unity reports the real screen or window width.
        /// </summary>
        public static int width => 960;
        public static int height => 540;
        public static bool fullScreen { get; set; }

        // 窓はないので大きさは 960 x 540 のまま
        public static void SetResolution(int width, int height, bool fullscreen) => fullScreen = fullscreen;
    }
}

// Stand-in for Unity's Application and SceneManager (active scene name, level loads), plus the yield instructions (WaitForSeconds, Coroutine, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName => EngineLoop.sceneName;
        public static int loadedLevel => Math.Max(0, Array.IndexOf(EngineLoop.Scenes, EngineLoop.sceneName));
        public static bool isEditor => false;
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= EngineLoop.Scenes.Length) { Debug.LogError("Scene with build index " + index + " couldn't be loaded."); return; }
            EngineLoop.LoadScene(EngineLoop.Scenes[index], null);
        }
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            EngineLoop.LoadScene(levelName, op);
            return op;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float engSeconds;
        public WaitForSeconds(float seconds) { engSeconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int resumeFrame;
        internal double until;
        internal Coroutine waitCo;
        internal AsyncOperation waitOp;
        internal Coroutine() { }
    }

    // A scene load asked for asynchronously happens at the end of the frame; isDone is true from then on.
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Outside EngineLoop.Step (the host setting up a scene) the load is immediate; inside a frame it happens at its end.
        public static void LoadScene(string sceneName) => EngineLoop.LoadScene(sceneName, null);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Application.LoadLevelAsync(sceneName);
        public static Scene GetActiveScene() => new Scene { name = EngineLoop.sceneName };
    }
}

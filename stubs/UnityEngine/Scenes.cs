// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are built by the builders the
// host registers under their names; loads and unloads happen at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly int m_Handle;
        readonly string m_Name;

        internal Scene(int handle, string name) { m_Handle = handle; m_Name = name; }

        public string name { get { return m_Name; } }

        public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
        public override bool Equals(object o) { return o is Scene && (Scene)o == this; }
        public override int GetHashCode() { return m_Handle; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // The scene is built in this frame's end-of-frame pass, after Update and coroutines,
            // whereas Unity documents that a scene loaded this way loads in the next frame.
            PlayerLoop.AtEndOfFrame(() => PlayerLoop.LoadScene(sceneName, mode));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            op.onActivate = () => PlayerLoop.LoadScene(sceneName, mode);
            PlayerLoop.s_Loading.Add(op);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var op = new AsyncOperation { progress = 0.9f };
            PlayerLoop.AtEndOfFrame(() => { PlayerLoop.UnloadScene(scene); op.progress = 1f; op.isDone = true; });
            return op;
        }
    }
}

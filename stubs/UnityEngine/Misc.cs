// A stand-in for the Unity engine, not the engine: animator parameters, cameras, UI and audio,
// with no rendering and no sound: a clip played is a printed line.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public bool GetBool(string name) => GetFloat(name) != 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.GetValueOrDefault(name);
    }

    public class StateMachineBehaviour : Object
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public static class Resources
    {
        // A file of that name, whatever its extension, in the Resources folder beside the program.
        public static T Load<T>(string path) where T : Object, new()
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new T { name = path } : null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
    }

    public class Dropdown : Behaviour
    {
        public int value;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action calls;

            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }
    }
}

namespace UnityEngine.Rendering
{
    // Named in a using by the scripts, which call nothing from it.
    class Placeholder
    {
    }
}

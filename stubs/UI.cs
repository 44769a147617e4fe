// Stand-in for the game engine's UI and audio mixer (UnityEngine.UI, UnityEngine.Audio): they
// hold what they would show; the mixer prints each value it is given.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public bool SetFloat(string name, float value)
        {
            System.Console.WriteLine("mixer: " + name + " = " + Mathf.Show(value));
            return true;
        }
    }
}

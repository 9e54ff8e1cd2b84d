// Stand-in for Unity's UI (UnityEngine.UI), part of the engine that is not rebuilt: the members the
// game's scripts and the example host use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
    }

    public class Toggle : Behaviour
    {
        /// <summary>
        /// A plain field here; Unity's isOn also fires onValueChanged.
        /// </summary>
        public bool isOn;
    }
}

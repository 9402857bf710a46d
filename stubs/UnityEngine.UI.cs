// Stand-in for Unity's UI, which is not rebuilt here: the health slider and the HUD's images.
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }

    public class Image : Behaviour
    {
    }
}

// Stand-in for Unity's UI Image: there is no renderer, it only holds its sprite.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

// Stands in for UnityEngine's art assets (Texture, Texture2D, Sprite): plain objects, nothing is loaded or drawn.
namespace UnityEngine
{
    public partial class Texture : Object { }

    public partial class Texture2D : Texture { }

    public partial class Sprite : Object { }
}

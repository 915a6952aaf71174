// Stand-in for the 2D Toolkit plug-in (tk2d): sprite, text and UI components that keep what
// the game sets and reads. Nothing is drawn.
using UnityEngine;

public class tk2dSpriteDefinition
{
    public Vector3 texelSize = new Vector3(0.01f, 0.01f, 0);
}

public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private int _spriteId;

    public Color color { get => _color; set => _color = value; }
    public int spriteId { get => _spriteId; set => _spriteId = value; }
    public int SortingOrder { get; set; }
    public tk2dSpriteDefinition CurrentSprite { get; } = new tk2dSpriteDefinition();

    public void SetSprite(int newSpriteId) => _spriteId = newSpriteId;
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField] private Vector2 _dimensions = new Vector2(100, 100);

    public Vector2 dimensions { get => _dimensions; set => _dimensions = value; }
}

public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] private string _text = "";
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private Vector3 _scale = Vector3.one;

    public string text { get => _text; set => _text = value ?? ""; }
    public Color color { get => _color; set => _color = value; }
    public Vector3 scale { get => _scale; set => _scale = value; }

    /// <summary>One unit a character wide and one high, at the mesh's scale.</summary>
    public Bounds GetEstimatedMeshBoundsForString(string str)
        => new Bounds(Vector3.zero, new Vector3((str?.Length ?? 0) * _scale.x, _scale.y, 0));
}

public class tk2dCamera : MonoBehaviour
{
    /// <summary>The screen in world units around the camera: its Camera's orthographic size and the screen's aspect.</summary>
    public Rect ScreenExtents
    {
        get
        {
            var camera = GetComponent<Camera>();
            float h = camera != null ? camera.orthographicSize : Screen.height / 2f, w = h * Screen.width / Screen.height;
            return new Rect(-w, -h, 2 * w, 2 * h);
        }
    }
}

public class tk2dUICamera : MonoBehaviour { }

public class tk2dUIProgressBar : MonoBehaviour
{
    [SerializeField] private float _value;

    public float Value { get => _value; set => _value = Mathf.Clamp01(value); }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    [SerializeField] private float _value;
    [SerializeField] private float _contentLength;

    public float Value { get => _value; set => _value = Mathf.Clamp01(value); }
    public float ContentLength { get => _contentLength; set => _contentLength = value; }
}

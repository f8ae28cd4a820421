// Stand-in for Sprite Slicer 2D's SlicedSprite: the component on each piece a cut makes, keeping
// the piece's outline (in its local space) so the piece can be cut again.
using UnityEngine;

public class SlicedSprite : MonoBehaviour
{
    internal Vector2[] outline;
}

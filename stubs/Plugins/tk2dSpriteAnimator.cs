// Stand-in for 2D Toolkit's tk2dSpriteAnimator (frame animation of a sprite). The game only
// holds references to animators, so the type is all there is.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
}

// Stand-in for SmoothMoves (skeletal 2D animation). The game only looks up BoneAnimation
// components to reach their game object and set its renderer's sorting, so the type and its
// renderer are all there is.
using UnityEngine;

namespace SmoothMoves
{
    [RequireComponent(typeof(MeshRenderer))]
    public class BoneAnimation : MonoBehaviour
    {
    }
}

// Stand-in for the "Debug Extension" asset's DebugExtension class: debug shapes for the scene
// view. Nothing is rendered here, so they draw nothing.
using UnityEngine;

public static class DebugExtension
{
    public static void DrawArrow(Vector3 position, Vector3 direction, Color color)
    {
    }

    public static void DebugLocalCube(Matrix4x4 transform, Vector3 size, Color color)
    {
    }
}

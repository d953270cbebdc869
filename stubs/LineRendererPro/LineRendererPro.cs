// Stand-in for The Knights of Unity's LineRendererPro: a line through points. Nothing is rendered;
// it keeps its points.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TheKnightsOfUnity.LineRendererPro
{
    public class LineRendererPro : MonoBehaviour
    {
        [Serializable]
        public class LinePoint
        {
            public Vector3 position;
            public Color color = Color.white;
            public int rounded;
            public float width = 1f;
        }

        public List<LinePoint> linePoints = new List<LinePoint>();

        public void UpdateMesh()
        {
        }
    }
}

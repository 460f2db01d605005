// Stand-in for the Vectrosity line library: a line keeps its points and colour, and Draw puts them
// on a LineRenderer of an object named after the line, so that a drawn track can be seen.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous, Discrete }

    public class VectorLine
    {
        public static Camera canvasCamera;
        public List<Vector3> points;
        public Color color = Color.white;
        public Material material;
        public float lineWidth;
        public LineType lineType;
        readonly GameObject lineObject;

        public VectorLine(string name, List<Vector3> points, Material material, float width, LineType lineType)
        {
            this.points = points;
            this.material = material;
            lineWidth = width;
            this.lineType = lineType;
            lineObject = new GameObject(name);
            lineObject.AddComponent<LineRenderer>();
        }

        public void Draw()
        {
            LineRenderer renderer = lineObject.GetComponent<LineRenderer>();
            if (renderer == null) return;
            renderer.positionCount = points.Count;
            renderer.SetPositions(points.ToArray());
            renderer.startColor = renderer.endColor = color;
        }

        public static void SetCanvasCamera(Camera camera) { canvasCamera = camera; }
        public static void Destroy(ref VectorLine line)
        {
            if (line != null) Object.Destroy(line.lineObject);
            line = null;
        }
        public static void Destroy(List<VectorLine> lines)
        {
            foreach (VectorLine line in lines) Object.Destroy(line.lineObject);
        }
    }
}

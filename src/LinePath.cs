/*
 * Draws lines with LineRenderer components. Start sets up the object's own renderer from the
 * inspector width, material and colour fields. It then draws a closed square of side 2*step
 * centred on (0,0). generateLineRenderer samples lineVertex points from pointA toward pointB, with
 * a gravity drop on y. OnPostRender keeps a separate yellow-to-red vertical segment on a child
 * object.
 */
using UnityEngine;

public class LinePath : MonoBehaviour
{
    public Transform pointA;
    public Transform pointB;
    public float ShotSpeed = 10;
    float time;
    Vector3 speed;

    Vector3 Gravity;
    //调整重力
    float g = -9.8f;

    public float startWidth = 0.01f;
    public float endWidth = 0.01f;

    private LineRenderer lineRenderer;
    public Material lineMat;
    public Color lineColor = Color.gray;
    public int lineVertex = 5;

    float step = 3f;

    private void Start()
    {
        initLineRenderer();

        // Five points, with the last repeating the first, close the square; with step 3, its
        // corners sit at ±3.
        lineRenderer.positionCount = 5;
        lineRenderer.SetPosition(0, new Vector3(-step, -step));
        lineRenderer.SetPosition(1, new Vector3(-step, +step));
        lineRenderer.SetPosition(2, new Vector3(+step, +step));
        lineRenderer.SetPosition(3, new Vector3(+step, -step));
        lineRenderer.SetPosition(4, new Vector3(-step, -step));
    }

    void Update()
    {
    }

    //初始化
    private void initLineRenderer()
    {
        // Reuses a LineRenderer already on the object and adds one only if none exists.
        if (GetComponent<LineRenderer>())
        {
            lineRenderer = GetComponent<LineRenderer>();
        }
        else
        {
            lineRenderer = gameObject.AddComponent<LineRenderer>();
        }
        lineRenderer.startWidth = startWidth;
        lineRenderer.endWidth = endWidth;
        lineRenderer.material = lineMat;
        lineRenderer.startColor = lineColor;
        lineRenderer.endColor = lineColor;
    }

    //生成线
    private void generateLineRenderer()
    {
        //绘制线的顶点数
        lineRenderer.positionCount = lineVertex;
        //绘制线的 顶点数组
        Vector3[] positions = new Vector3[lineVertex + 1];
        for (int i = 0; i < lineVertex; i++)
        {
            float new_x = pointA.position.x + (pointB.position.x - pointA.position.x) / lineVertex * i;
            // x and z move evenly toward pointB, while y drops by 0.5*g*t*t with t = i/lineVertex.
            // For lineVertex 5, i 4 gives t 0.8 and a drop of 3.136.
            float new_y = pointA.position.y + 0.5f * g * ((float)i / lineVertex) * ((float)i / lineVertex);
            float new_z = pointA.position.z + (pointB.position.z - pointA.position.z) / lineVertex * i;
            positions[i] = new Vector3(new_x, new_y, new_z);
        }
        //使 线 可以被渲染
        lineRenderer.enabled = true;
        lineRenderer.SetPositions(positions);
    }

    void OnPostRender()
    {
        // The object holds one renderer already (Start's square), so the line gets a child of its
        // own, made once with its material.
        if (line == null)
        {
            line = new GameObject("line").AddComponent<LineRenderer>();
            line.transform.SetParent(transform);
            line.material = new Material(Shader.Find("Particles/Additive"));
        }
        // Only the creation above is guarded; these settings are reapplied on every call.
        line.positionCount = 2;
        line.startColor = Color.yellow;
        line.endColor = Color.red;
        line.startWidth = 0.01f;
        line.endWidth = 0.01f;
        line.SetPosition(0, new Vector3(0, 0));
        line.SetPosition(1, new Vector3(0, 5));
    }

    private LineRenderer line;


}

/*
 * Tints this object's mesh with vertex colors each frame, blending from dark_color toward white as
 * each vertex gets closer to the player transform. Vertex positions are read once in Start and
 * moved into world space every frame.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class FlashlightEffect : MonoBehaviour
{
    public Transform player;
    public Color dark_color;
    public float flashlightRange = 5f;

    private Mesh mesh;
    private Vector3[] vertices;
    private Color[] colors;

    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;
        colors = new Color[vertices.Length];

        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = Color.black;
        }

        mesh.colors = colors;
    }

    void Update()
    {
        UpdateVertexColors();
    }

    void UpdateVertexColors()
    {
        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 vertexPosition = transform.TransformPoint(vertices[i]);
            float distance = Vector3.Distance(vertexPosition, player.position);
            // With a range of 5, a vertex 2 units away gets an influence of 0.6; at 5 units or
            // more the influence is 0 and the vertex shows dark_color alone.
            float flashlightInfluence = Mathf.Clamp01(1f - distance / flashlightRange);

            // Combine the "dark" color and flashlight influence
            colors[i] = Color.Lerp(dark_color, Color.white, flashlightInfluence);
        }

        mesh.colors = colors;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the obstacle meshes in the xy-plane around the local origin, and collider outlines that
/// match them. Arcs and fans are centred on +x.
/// </summary>
public static class MeshUtility
{
    public static Mesh CreateArcTriangleStrip(float arcAngleInDegrees, int subdivisions, float size, float thickness)
    {
        return CreateSpiralTriangleStrip(arcAngleInDegrees, subdivisions, size, size, thickness);
    }

    /// <summary>
    /// A band thickness wide whose radius goes from size to size2 along the angle, as outer and
    /// inner vertex pairs.
    /// </summary>
    public static Mesh CreateSpiralTriangleStrip(float arcAngleInDegrees, int subdivisions, float size, float size2, float thickness)
    {
        var vertices = new Vector3[(subdivisions + 1) * 2];
        for (int i = 0; i <= subdivisions; i++)
        {
            float t = (float)i / subdivisions;
            Vector3 direction = Direction(arcAngleInDegrees * (t - 0.5f));
            float radius = Mathf.Lerp(size, size2, t);
            vertices[i * 2] = direction * (radius + thickness * 0.5f);
            vertices[i * 2 + 1] = direction * (radius - thickness * 0.5f);
        }
        return CreateTriangleStrip(vertices);
    }

    public static Mesh CreateCircle(int subdivisions, float size)
    {
        return CreateFan(360f, subdivisions, size);
    }

    /// <summary>
    /// Centre vertex first, then the rim; a full circle ends on its first rim vertex.
    /// </summary>
    public static Mesh CreateFan(float angleInDegrees, int subdivisions, float size)
    {
        var vertices = new Vector3[subdivisions + 2];
        var triangles = new int[subdivisions * 3];
        for (int i = 0; i <= subdivisions; i++)
        {
            vertices[i + 1] = Direction(angleInDegrees * ((float)i / subdivisions - 0.5f)) * size;
        }
        for (int i = 0; i < subdivisions; i++)
        {
            triangles[i * 3 + 1] = i + 2;
            triangles[i * 3 + 2] = i + 1;
        }
        return new Mesh { vertices = vertices, triangles = triangles };
    }

    /// <summary>
    /// A square of side size, centred, as top and bottom vertex pairs from left to right.
    /// </summary>
    public static Mesh CreateBox(float size)
    {
        float h = size * 0.5f;
        return CreateTriangleStrip(new[] { new Vector3(-h, h, 0f), new Vector3(-h, -h, 0f), new Vector3(h, h, 0f), new Vector3(h, -h, 0f) });
    }

    /// <summary>
    /// Along one side of the strip and back along the other.
    /// </summary>
    public static Vector2[] CreatePolygonCollider2DPathFromTriangleStrip(Mesh mesh)
    {
        Vector3[] vertices = mesh.vertices;
        var path = new List<Vector2>();
        for (int i = 0; i < vertices.Length; i += 2)
        {
            path.Add(vertices[i]);
        }
        for (int i = vertices.Length - 1; i > 0; i -= 2)
        {
            path.Add(vertices[i]);
        }
        return path.ToArray();
    }

    /// <summary>
    /// The centre and then the rim, in order.
    /// </summary>
    public static Vector2[] CreatePolygonCollider2DPathFromPerimeter(Mesh mesh)
    {
        var path = new List<Vector2>();
        foreach (Vector3 vertex in mesh.vertices)
        {
            path.Add(vertex);
        }
        return path.ToArray();
    }

    public static void SetAlpha(GameObject gameObject, float alpha)
    {
        foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>(true))
        {
            SpriteRenderer sprite = renderer as SpriteRenderer;
            if (sprite != null)
            {
                Color color = sprite.color;
                color.a = alpha;
                sprite.color = color;
            }
            else
            {
                Color color = renderer.material.color;
                color.a = alpha;
                renderer.material.color = color;
            }
        }
    }

    private static Mesh CreateTriangleStrip(Vector3[] vertices)
    {
        var triangles = new int[(vertices.Length - 2) * 3];
        for (int i = 0; i < vertices.Length - 2; i++)
        {
            triangles[i * 3] = i;
            triangles[i * 3 + 1] = i % 2 == 0 ? i + 1 : i + 2;
            triangles[i * 3 + 2] = i % 2 == 0 ? i + 2 : i + 1;
        }
        return new Mesh { vertices = vertices, triangles = triangles };
    }

    private static Vector3 Direction(float angleInDegrees)
    {
        return new Vector3(Mathf.Cos(angleInDegrees * Mathf.Deg2Rad), Mathf.Sin(angleInDegrees * Mathf.Deg2Rad), 0f);
    }
}

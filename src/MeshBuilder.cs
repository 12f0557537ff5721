/*
 * Builds a procedural mesh for its own MeshFilter from the inspector shape settings and, when
 * asked, a matching PolygonCollider2D outlined from that mesh. Build frees the previous mesh,
 * creates a new one through MeshUtility, then fills or empties the collider. OnDestroy frees both.
 * It also runs in edit mode, and the collider path is read back from the built mesh, so the mesh
 * must exist first.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer)), RequireComponent(typeof(MeshFilter))]
[ExecuteInEditMode]
public class MeshBuilder : MonoBehaviour
{
	public MeshTypeEnum MeshType;

	public bool HasCollider;

	public float ArcAngleInDegrees = 90f;

	public float Size = 1f;

	public float Size2 = 1f;

	public float Thickness = 0.1f;

	public int Subdivisions = 10;

	[HideInInspector]
	public bool IsEditable = true;

	public MeshFilter MyMeshFilter
	{
		get
		{
			return base.GetComponent<MeshFilter>();
		}
	}

	public MeshRenderer MyMeshRenderer
	{
		get
		{
			return base.GetComponent<MeshRenderer>();
		}
	}

	public virtual void Awake()
	{
	}

	public virtual void OnDestroy()
	{
		this.CleanMesh();
		this.CleanCollider();
	}

	public virtual void Clean()
	{
		this.CleanMesh();
	}

	/// <summary>
	/// Destroys the mesh held in sharedMesh and clears the slot, so repeated builds leave no old
	/// meshes behind; it returns early when there is none.
	/// </summary>
	public virtual void CleanMesh()
	{
		if (this.MyMeshFilter.sharedMesh == null)
		{
			return;
		}
		GameUtility.Destroy(this.MyMeshFilter.sharedMesh);
		this.MyMeshFilter.sharedMesh = null;
	}

	/// <summary>
	/// Empties the collider's paths rather than removing the component, and returns when no
	/// collider is present.
	/// </summary>
	public virtual void CleanCollider()
	{
		PolygonCollider2D component = base.GetComponent<PolygonCollider2D>();
		if (component == null)
		{
			return;
		}
		component.pathCount = 0;
	}

	public virtual void Build()
	{
		// Clean frees only the mesh; the collider is handled below, according to HasCollider.
		this.Clean();
		// The mesh is assigned before the collider is built because BuildCollider reads its
		// outline from sharedMesh.
		this.MyMeshFilter.sharedMesh = this.BuildMesh();
		if (this.HasCollider)
		{
			this.BuildCollider();
		}
		else
		{
			this.CleanCollider();
		}
	}

	/// <summary>
	/// Size is used by every type, Subdivisions by all but Box, ArcAngleInDegrees by arc, fan and
	/// spiral, Thickness only by arc and spiral, and Size2 only by spiral; an unlisted type returns
	/// null.
	/// </summary>
	public virtual Mesh BuildMesh()
	{
		MeshTypeEnum meshType = this.MeshType;
		if (meshType == MeshTypeEnum.Arc)
		{
			return MeshUtility.CreateArcTriangleStrip(this.ArcAngleInDegrees, this.Subdivisions, this.Size, this.Thickness);
		}
		if (meshType == MeshTypeEnum.Circle)
		{
			return MeshUtility.CreateCircle(this.Subdivisions, this.Size);
		}
		if (meshType == MeshTypeEnum.Fan)
		{
			return MeshUtility.CreateFan(this.ArcAngleInDegrees, this.Subdivisions, this.Size);
		}
		if (meshType == MeshTypeEnum.Box)
		{
			return MeshUtility.CreateBox(this.Size);
		}
		if (meshType != MeshTypeEnum.Spiral)
		{
			return null;
		}
		return MeshUtility.CreateSpiralTriangleStrip(this.ArcAngleInDegrees, this.Subdivisions, this.Size, this.Size2, this.Thickness);
	}

	/// <summary>
	/// Adds a PolygonCollider2D if none exists and uses a single path. Strip-shaped meshes (arc,
	/// box and spiral) take the strip outline, while circle and fan take their perimeter.
	/// </summary>
	public virtual void BuildCollider()
	{
		PolygonCollider2D polygonCollider2D = base.GetComponent<PolygonCollider2D>();
		if (polygonCollider2D == null)
		{
			polygonCollider2D = base.gameObject.AddComponent<PolygonCollider2D>();
		}
		polygonCollider2D.pathCount = 1;
		MeshTypeEnum meshType = this.MeshType;
		if (meshType == MeshTypeEnum.Arc)
		{
			polygonCollider2D.SetPath(0, MeshUtility.CreatePolygonCollider2DPathFromTriangleStrip(this.MyMeshFilter.sharedMesh));
		}
		else if (meshType == MeshTypeEnum.Circle)
		{
			polygonCollider2D.SetPath(0, MeshUtility.CreatePolygonCollider2DPathFromPerimeter(this.MyMeshFilter.sharedMesh));
		}
		else if (meshType == MeshTypeEnum.Fan)
		{
			polygonCollider2D.SetPath(0, MeshUtility.CreatePolygonCollider2DPathFromPerimeter(this.MyMeshFilter.sharedMesh));
		}
		else if (meshType == MeshTypeEnum.Box)
		{
			polygonCollider2D.SetPath(0, MeshUtility.CreatePolygonCollider2DPathFromTriangleStrip(this.MyMeshFilter.sharedMesh));
		}
		else if (meshType == MeshTypeEnum.Spiral)
		{
			polygonCollider2D.SetPath(0, MeshUtility.CreatePolygonCollider2DPathFromTriangleStrip(this.MyMeshFilter.sharedMesh));
		}
	}
}

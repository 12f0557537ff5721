/*
 * Obstacle builder that makes one child carrying a MeshBuilder, copies its own shape settings into
 * it and builds it. The shape is therefore edited on the parent while the mesh and collider live
 * on the child.
 */
using UnityEngine;

public class MeshObstacleBuilder : ObstacleBuilder
{
	public MeshTypeEnum MeshType;

	public float ArcAngleInDegrees = 90f;

	public float Size = 1f;

	public float Size2 = 1f;

	public float Thickness = 0.1f;

	public int Subdivisions = 10;

	public bool HasCollider = true;

	public override void CreateObstacle()
	{
		// The parent and child are named after the mesh type, e.g. "Arc Obstacle" with a child
		// "Arc".
		base.gameObject.name = this.MeshType.ToString() + " Obstacle";
		GameObject child = base.InstantiateChild(this.MeshType.ToString());
		child.transform.localPosition = Vector3.zero;
		child.transform.localEulerAngles = Vector3.zero;
		child.transform.localScale = Vector3.one;
		MeshBuilder meshBuilder = child.AddComponent<MeshBuilder>();
		this.InitializeMeshRenderer(meshBuilder.MyMeshRenderer);
		// The child's settings come from this builder rather than from the child itself.
		meshBuilder.IsEditable = false;
		meshBuilder.MeshType = this.MeshType;
		meshBuilder.ArcAngleInDegrees = this.ArcAngleInDegrees;
		meshBuilder.Size = this.Size;
		meshBuilder.Size2 = this.Size2;
		meshBuilder.Thickness = this.Thickness;
		meshBuilder.Subdivisions = this.Subdivisions;
		meshBuilder.HasCollider = this.HasCollider;
		// Build runs last, once every setting has been copied, because it reads them all at that
		// point.
		meshBuilder.Build();
	}
}

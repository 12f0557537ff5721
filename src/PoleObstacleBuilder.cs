/*
 * Builds a straight pole obstacle from one box shaft and optional pointed fan tips at its inner
 * and outer ends. CreateObstacle first decides where the tips go and how much of Length they take.
 * It then sizes and places the shaft to fill the rest. IsFlipped mirrors every position and tip
 * rotation.
 */
using UnityEngine;

public class PoleObstacleBuilder : ObstacleBuilder
{
	public enum CapType
	{
		None,
		Pointed
	}

	public PoleObstacleBuilder.CapType InnerCapType;

	public PoleObstacleBuilder.CapType OuterCapType;

	public bool IsFlipped;

	public float Thickness = 0.4f;

	public float Length = 2f;

	/// <summary>
	/// Lays the pole along +x, or -x when flipped.
	/// </summary>
	public override void CreateObstacle()
	{
		base.gameObject.name = "Pole Obstacle";
		float shaftLength = this.Length;
		// The shaft starts at full length, centred halfway along; each cap choice then either
		// shortens it by one Thickness or moves its centre by half a Thickness.
		float shaftCenter = this.Length * 0.5f;
		switch (this.InnerCapType)
		{
		case PoleObstacleBuilder.CapType.None:
			shaftCenter -= this.Thickness * 0.5f;
			break;
		case PoleObstacleBuilder.CapType.Pointed:
			// The inner tip sits one Thickness from the origin and is turned 180 degrees from the
			// outer tip, so the two face opposite ways.
			this.CreateTip(((!this.IsFlipped) ? Vector3.right : Vector3.left) * this.Thickness, new Vector3(0f, 0f, (!this.IsFlipped) ? 180 : 0));
			shaftLength -= this.Thickness;
			break;
		}
		switch (this.OuterCapType)
		{
		case PoleObstacleBuilder.CapType.None:
			shaftCenter += this.Thickness * 0.5f;
			break;
		case PoleObstacleBuilder.CapType.Pointed:
			// The outer tip sits one Thickness short of the full Length.
			this.CreateTip(((!this.IsFlipped) ? Vector3.right : Vector3.left) * (this.Length - this.Thickness), new Vector3(0f, 0f, (!this.IsFlipped) ? 0 : 180));
			shaftLength -= this.Thickness;
			break;
		}
		// With Length 2 and Thickness 0.4, two pointed caps place tips at 0.4 and 1.6 and give a
		// shaft 1.2 long centred at 1.0. Two None caps give a shaft 2 long centred at 1.0, since
		// the centre shifts by -0.2 and then by +0.2. The shaft's height is twice the Thickness.
		this.CreateShaft(((!this.IsFlipped) ? Vector3.right : Vector3.left) * shaftCenter, new Vector3(shaftLength, this.Thickness * 2f, 1f));
	}

	private GameObject CreateTip(Vector3 position, Vector3 angle)
	{
		GameObject tip = base.InstantiateChild("Tip");
		tip.transform.localPosition = position;
		tip.transform.localEulerAngles = angle;
		tip.transform.localScale = Vector3.one;
		MeshBuilder meshBuilder = tip.AddComponent<MeshBuilder>();
		this.InitializeMeshRenderer(meshBuilder.MyMeshRenderer);
		meshBuilder.IsEditable = false;
		meshBuilder.MeshType = MeshTypeEnum.Fan;
		meshBuilder.ArcAngleInDegrees = 180f;
		meshBuilder.Size = this.Thickness;
		meshBuilder.Subdivisions = 2;
		meshBuilder.HasCollider = true;
		meshBuilder.Build();
		return tip;
	}

	private GameObject CreateShaft(Vector3 position, Vector3 scale)
	{
		GameObject shaft = base.InstantiateChild("Shaft");
		shaft.transform.localPosition = position;
		shaft.transform.localEulerAngles = Vector3.zero;
		shaft.transform.localScale = scale;
		MeshBuilder meshBuilder = shaft.AddComponent<MeshBuilder>();
		this.InitializeMeshRenderer(meshBuilder.MyMeshRenderer);
		meshBuilder.IsEditable = false;
		meshBuilder.MeshType = MeshTypeEnum.Box;
		// The box is built at size 1 and stretched by the transform scale, so its length and
		// height come from the scale alone.
		meshBuilder.Size = 1f;
		meshBuilder.HasCollider = true;
		meshBuilder.Build();
		return shaft;
	}
}

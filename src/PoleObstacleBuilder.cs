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
	/// Lays the pole along +x, or -x when flipped; num is the shaft length and num2 its centre.
	/// </summary>
	public override void CreateObstacle()
	{
		base.gameObject.name = "Pole Obstacle";
		float num = this.Length;
		// With no caps, Length 2 and Thickness 0.4: centre 1 - 0.2 + 0.2 = 1, length 2, so the
		// shaft spans 0 to 2.
		float num2 = this.Length * 0.5f;
		switch (this.InnerCapType)
		{
		case PoleObstacleBuilder.CapType.None:
			num2 -= this.Thickness * 0.5f;
			break;
		// A pointed cap uses up one Thickness of shaft length; the shaft centre is unchanged
		// because the shaft stays centred at half Length.
		case PoleObstacleBuilder.CapType.Pointed:
			this.CreateTip(((!this.IsFlipped) ? Vector3.right : Vector3.left) * this.Thickness, new Vector3(0f, 0f, (float)((!this.IsFlipped) ? 180 : 0)));
			num -= this.Thickness;
			break;
		}
		switch (this.OuterCapType)
		{
		case PoleObstacleBuilder.CapType.None:
			num2 += this.Thickness * 0.5f;
			break;
		case PoleObstacleBuilder.CapType.Pointed:
			// The outer tip faces outward: rotation 0 unflipped, 180 flipped, the reverse of the
			// inner tip.
			this.CreateTip(((!this.IsFlipped) ? Vector3.right : Vector3.left) * (this.Length - this.Thickness), new Vector3(0f, 0f, (float)((!this.IsFlipped) ? 0 : 180)));
			num -= this.Thickness;
			break;
		}
		// The box is scaled, not resized: x is the shaft length and y twice Thickness, i.e. the
		// full width.
		this.CreateShaft(((!this.IsFlipped) ? Vector3.right : Vector3.left) * num2, new Vector3(num, this.Thickness * 2f, 1f));
	}

	private GameObject CreateTip(Vector3 position, Vector3 angle)
	{
		GameObject gameObject = base.InstantiateChild("Tip");
		gameObject.gameObject.transform.localPosition = position;
		gameObject.gameObject.transform.localEulerAngles = angle;
		gameObject.gameObject.transform.localScale = Vector3.one;
		MeshBuilder meshBuilder = gameObject.AddComponent<MeshBuilder>();
		this.InitializeMeshRenderer(meshBuilder.MyMeshRenderer);
		meshBuilder.IsEditable = false;
		meshBuilder.MeshType = MeshTypeEnum.Fan;
		// A half-fan of radius Thickness, so its base matches the shaft width of 2 * Thickness.
		meshBuilder.ArcAngleInDegrees = 180f;
		meshBuilder.Size = this.Thickness;
		meshBuilder.Subdivisions = 2;
		meshBuilder.HasCollider = true;
		meshBuilder.Build();
		return gameObject;
	}

	private GameObject CreateShaft(Vector3 position, Vector3 scale)
	{
		GameObject gameObject = base.InstantiateChild("Shaft");
		gameObject.gameObject.transform.localPosition = position;
		gameObject.gameObject.transform.localEulerAngles = Vector3.zero;
		gameObject.gameObject.transform.localScale = scale;
		MeshBuilder meshBuilder = gameObject.AddComponent<MeshBuilder>();
		this.InitializeMeshRenderer(meshBuilder.MyMeshRenderer);
		meshBuilder.IsEditable = false;
		meshBuilder.MeshType = MeshTypeEnum.Box;
		meshBuilder.Size = 1f;
		meshBuilder.HasCollider = true;
		meshBuilder.Build();
		return gameObject;
	}
}

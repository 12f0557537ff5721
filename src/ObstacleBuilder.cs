/*
 * Base for obstacles that generate their children in code, in play and edit mode. Awake rebuilds
 * and OnDestroy clears. Build removes every child, tags the root and puts it on the Obstacle
 * layer, then lets the subclass create its parts. Those parts come from InstantiateChild so that
 * they share the tag, layer and parent.
 */
using UnityEngine;

[ExecuteInEditMode]
public abstract class ObstacleBuilder : MonoBehaviour
{
	public virtual void Awake()
	{
		this.Build();
	}

	public virtual void OnDestroy()
	{
		this.Clean();
	}

	public virtual void Clean()
	{
		Transform[] componentsInChildren = base.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Transform child = componentsInChildren[i];
			// GetComponentsInChildren includes the root itself, so the root is skipped and only
			// descendants are destroyed.
			if (child != base.transform)
			{
				GameUtility.Destroy(child.gameObject);
			}
		}
	}

	public virtual void Build()
	{
		this.Clean();
		this.InitializeSelf();
		this.CreateObstacle();
	}

	protected virtual void InitializeSelf()
	{
		base.gameObject.tag = "Obstacle";
		base.gameObject.layer = LayerMask.NameToLayer("Obstacle");
	}

	protected virtual GameObject InstantiateChild(string name)
	{
		// Each new child gets the Obstacle tag and layer and is parented under this object.
		return new GameObject(name)
		{
			tag = "Obstacle",
			layer = LayerMask.NameToLayer("Obstacle"),
			transform = 
			{
				parent = base.transform
			}
		};
	}

	protected virtual void InitializeMeshRenderer(MeshRenderer mr)
	{
		mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		mr.receiveShadows = false;
		mr.useLightProbes = false;
		mr.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
		// Every obstacle renderer loads the same material from Resources and has shadows and
		// probes turned off.
		mr.material = Resources.Load<Material>("Materials/Obstacle");
	}

	public abstract void CreateObstacle();
}

/// <summary>
/// The five obstacle shapes that SceneLoader.MeshObstacle sets on MeshObstacleBuilder.MeshType.
/// </summary>
public enum MeshTypeEnum
{
    Arc,
    Circle,
    Fan,
    Box,
    Spiral
}

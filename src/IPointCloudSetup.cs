/// <summary>
/// Contract for a callback that receives the point cloud controller.
/// </summary>
public interface IPointCloudSetup
{
    void OnSetup(PointCloudController pcx);
}

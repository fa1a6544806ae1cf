/// <summary>
/// One cell of the sampler's area, marking whether samples may fall in it.
/// </summary>
public class PoissonDiskGrid2D
{
    protected bool isClear;
    public bool IsClear
    {
        get { return isClear; }
    }

    public PoissonDiskGrid2D(bool isClear)
    {
        this.isClear = isClear;
    }
}

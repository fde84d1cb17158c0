/// <summary>
/// Reusable work arrays sized for eight entries, kept to avoid allocating them on each call.
/// </summary>
internal sealed class ScratchBuffers
{
    public Vector34[] Nodes;
    public double[] Weights;

    public ScratchBuffers()
    {
        this.Nodes = new Vector34[8];
        this.Weights = new double[8];
    }
}

internal struct LayerPoint
{
    /// <summary>
    /// The parameter only selects this overload. It builds an unset point with empty vectors and
    /// zero weight.
    /// </summary>
    public LayerPoint(bool dummy)
    {
        this.IsSet = false;
        this.Start = Vector33.Empty2;
        this.Weight = 0f;
        this.End = Vector33.Empty2;
    }

    public LayerPoint(Vector33 start, Vector33 end, float weight)
    {
        // IsSet tells real points from ones made with the dummy constructor, and from
        // default(LayerPoint), which is also unset.
        this.IsSet = true;
        this.Start = start;
        this.End = end.Normalized();
        this.Weight = weight;
    }

    public bool IsSet;

    public Vector33 Start;

    public Vector33 End;

    public float Weight;
}

/// <summary>
/// Drawing a mesh: its faces go to the graphics card as one triangle batch (three corners with the
/// face normal each) and are drawn with the shader the caller has bound.
/// </summary>
public partial class Mesh2
{
    private FillBatch batch;

    /// <summary>
    /// Uploads the faces for drawing. Given points are the corners ready laid out three per face
    /// (as an importer precomputes them); without them the corners come from the mesh.
    /// </summary>
    public virtual void UploadFaces(Vector33[] points = null)
    {
        batch?.ScheduleRelease();
        batch = new FillBatch();
        Vector33[] positions = points ?? new Vector33[faceArray.Length * 3];
        Vector33[] normals = new Vector33[positions.Length];
        for (int i = 0; i < faceArray.Length && i * 3 + 2 < positions.Length; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (points == null)
                {
                    positions[i * 3 + j] = vertexArray[faceArray[i].Vertices[j]];
                }
                normals[i * 3 + j] = faceArray[i].Normal;
            }
        }
        batch.UploadBuffers(positions, normals);
    }

    public virtual void Render()
    {
        if (batch == null)
        {
            UploadFaces();
        }
        batch.Draw();
    }

    public void Draw() => Render();

    /// <summary>
    /// The uploaded faces, for a shader that draws them itself; uploaded first when needed.
    /// </summary>
    public FillBatch GetHandle()
    {
        if (batch == null)
        {
            UploadFaces();
        }
        return batch;
    }

    /// <summary>
    /// Draws the mesh in its pick colour, the way the pick pass tells meshes apart.
    /// </summary>
    public virtual void DrawHighlight()
    {
        ServiceRegistry.GetPhysics().BeginColored(GetWorldMatrix(false), GetId(), false, 20f);
        Render();
        ServiceRegistry.GetPhysics().Unbind();
    }

    /// <summary>
    /// After the geometry changed: the next draw uploads it again.
    /// </summary>
    public virtual void OnRefresh() => ReleaseBatch();

    partial void ReleaseBatch()
    {
        batch?.ScheduleRelease();
        batch = null;
    }

    partial void ForgetBatch()
    {
        batch = null;
    }
}

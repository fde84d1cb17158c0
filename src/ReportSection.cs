/// <summary>
/// Shader program that builds its vertex and fragment sources around ShaderProgram2.defaultHeader,
/// passes two names along with the vertex shader and registers five uniform names. WriteResults
/// binds the program before setting the matrix, camera position, default uniforms and the
/// workspace's active slice plane, and Refresh unbinds it.
/// </summary>
internal sealed class ReportSection : ShaderProgram2
{
    public ReportSection()
        : base("LinkZPrint")
    {
        string vertexSource = "I7UA21J6525C4PD" + ShaderProgram2.defaultHeader + "20336M1904RKZ26LQLCRS";
        string fragmentSource = "I7UA21J6525C4PD" + ShaderProgram2.defaultHeader + "681GBOS54T75VZP36JO67";
        AddVertexShader(vertexSource, new string[2] {
            StringTable.GetString(-1394847968), StringTable.GetString(-1394847970)
        });
        AddFragmentShader(fragmentSource);
        SetUniformNames(new string[5] {
            StringTable.GetString(-1394847986), StringTable.GetString(-1394851066),
            StringTable.GetString(-1394851064), StringTable.GetString(-1394848526),
            StringTable.GetString(-1394763387)
        });
    }

    public void WriteResults(Matrix4 matrix, ViewCamera camera)
    {
        Bind();
        // The names set here are looked up with the same StringTable keys that were registered in
        // the constructor.
        SetUniform(StringTable.GetString(-1394847986), matrix);
        SetUniform(StringTable.GetString(-1394848526), camera.GetPosition());
        SetDefaultUniforms();
        SetUniform(StringTable.GetString(-1394763387), Workspace.ActiveSlicePlane);
    }

    #region Methods

    public void Refresh() { base.Unbind(); }

    #endregion
}

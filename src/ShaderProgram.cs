/// <summary>
/// Sets up a shader program whose vertex and fragment sources are stored strings wrapped around
/// ShaderProgram2.defaultHeader, and registers seven uniform names. Render binds the program, sets
/// the line width to 20, sets the mvp matrix, the colour (the uint cast to int, keeping its bits)
/// and an inverted flag as 1 or 0, then the shared default and transform uniforms. Render leaves
/// the program bound, so Unbind must follow, and it sets the line width back to 3.
/// </summary>
internal sealed class ShaderProgram : ShaderProgram2
{
    public ShaderProgram() : base(StringTable.GetString(-1394759357))
    {
        string newTextureDefinition = StringTable.GetString(-1394851690) + ShaderProgram2.defaultHeader + StringTable.GetString(-1394759365);
        string newTextureDefinition2 = StringTable.GetString(-1394848179) + ShaderProgram2.defaultHeader + StringTable.GetString(-1394764003);
        AddVertexShader(newTextureDefinition, new string[]
        {
            StringTable.GetString(-1394847968)
        });
        AddFragmentShader(newTextureDefinition2);
        SetUniformNames(new string[]
        {
            StringTable.GetString(-1394847986),
            StringTable.GetString(-1394851066),
            StringTable.GetString(-1394851064),
            StringTable.GetString(-1394851628),
            StringTable.GetString(-1394851645),
            StringTable.GetString(-1394755273),
            StringTable.GetString(-1394755293)
        });
    }

    public void Render(Matrix4 mvp, uint Color, bool doInverted, float focusPointZ)
    {
        base.Bind();

        AppHost.GetClock().SetLineWidth(20f);
        base.SetUniform(StringTable.GetString(-1394847986), mvp);
        base.SetUniform(StringTable.GetString(-1394755273), (int)Color);
        base.SetUniform(StringTable.GetString(-1394755293), doInverted ? 1 : 0);
        base.SetDefaultUniforms();
        base.SetTransformUniforms();
    }

    public override void Unbind()
    {
        base.Unbind();
        AppHost.GetClock().SetLineWidth(3f);
    }
}

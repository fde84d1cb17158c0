/// <summary>
/// Shader program whose vertex and fragment sources each wrap ShaderProgram2's shared defaultHeader
/// between two table strings. The vertex shader declares two attributes, and six uniform names are
/// registered. Apply binds the program, sets the last registered uniform from the vector and the
/// first from the matrix, and then sets the default and transform uniforms.
/// </summary>
sealed class ShaderProgram3 : ShaderProgram2
{
    public ShaderProgram3() : base(StringTable.GetString(-1394851662))
    {
        string command = StringTable.GetString(-1394851690) + ShaderProgram2.defaultHeader + StringTable.GetString(-1394851703);
        string command2 = StringTable.GetString(-1394848179) + ShaderProgram2.defaultHeader + StringTable.GetString(-1394848212);
        this.AddVertexShader(command, new string[]
        {
            StringTable.GetString(-1394847968),
            StringTable.GetString(-1394847970)
        });
        this.AddFragmentShader(command2);
        this.SetUniformNames(new string[]
        {
            StringTable.GetString(-1394847986),
            StringTable.GetString(-1394851066),
            StringTable.GetString(-1394851064),
            StringTable.GetString(-1394851628),
            StringTable.GetString(-1394851645),
            StringTable.GetString(-1394848526)
        });
    }

    public void Apply(Matrix4 a, Vector44 b)
    {
        this.Bind();
        this.SetUniform(StringTable.GetString(-1394848526), b);
        this.SetUniform(StringTable.GetString(-1394847986), a);
        this.SetDefaultUniforms();
        this.SetTransformUniforms();
    }
}

/// <summary>
/// Builds a shader program like FloatParamEffect, with the same source prefixes, first vertex-name
/// entry and first five uniform names, but its own bodies and last two uniforms. Begin binds,
/// writes the transform, a Color4 parameter set and an on/off flag, then the base class's default
/// and transform uniforms. Since Unbind is not overridden, no line state changes.
/// </summary>
internal sealed class SetParametersEffect : ShaderProgram2
{
    public SetParametersEffect() : base(StringTable.Get(-1394762608))
    {
        string vertexSource = StringTable.Get(-1394851690) + ShaderProgram2.defaultHeader + StringTable.Get(-1394762629);
        string fragmentSource = StringTable.Get(-1394848179) + ShaderProgram2.defaultHeader + StringTable.Get(-1394763100);
        AddVertexShader(vertexSource, new string[] { StringTable.Get(-1394847968), StringTable.Get(-1394762862) });
        AddFragmentShader(fragmentSource);
        SetUniformNames(new string[]
        {
            StringTable.Get(-1394847986),
            StringTable.Get(-1394851066),
            StringTable.Get(-1394851064),
            StringTable.Get(-1394851628),
            StringTable.Get(-1394851645),
            StringTable.Get(-1394848526),
            StringTable.Get(-1394762879)
        });
    }

    /// <summary>
    /// Binds the program and sets its uniforms; the caller draws, then calls Unbind.
    /// </summary>
    public void Begin(Matrix4 transform, Color4 parameters, bool enabled)
    {
        Bind();
        SetUniform(StringTable.Get(-1394847986), transform);
        SetUniform(StringTable.Get(-1394848526), parameters);
        // The flag reaches the shader as an int: 1 when enabled, 0 otherwise.
        SetUniform(StringTable.Get(-1394762879), enabled ? 1 : 0);
        SetDefaultUniforms();
        SetTransformUniforms();
    }
}

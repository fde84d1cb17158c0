internal sealed class SetParametersEffect : ShaderEffect
{
    public SetParametersEffect() : base(StringTable.Get(-1394762608))
    {
        string vertexSource = StringTable.Get(-1394851690) + ShaderEffect.CommonSource + StringTable.Get(-1394762629);
        string fragmentSource = StringTable.Get(-1394848179) + ShaderEffect.CommonSource + StringTable.Get(-1394763100);
        SetVertexShader(vertexSource, new string[] { StringTable.Get(-1394847968), StringTable.Get(-1394762862) });
        SetFragmentShader(fragmentSource);
        RegisterUniforms(new string[]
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
    /// Runs a full Begin, Render, End pass; all three uniforms are set before Render so the draw
    /// uses them.
    /// </summary>
    public void SetParameters(Matrix4 transform, EffectParameters parameters, bool enabled)
    {
        Begin();
        SetUniform(StringTable.Get(-1394847986), transform);
        SetUniform(StringTable.Get(-1394848526), parameters.ToUniformValue());
        // Shader uniform takes an int flag, so the bool is passed as 1 or 0.
        SetUniform(StringTable.Get(-1394762879), enabled ? 1 : 0);
        Render();
        End();
    }
}

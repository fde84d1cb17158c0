/// <summary>
/// Builds a shader program whose vertex and fragment sources each join a fixed prefix, the
/// ShaderProgram2 default header and a body, and declares six uniform names, the first five of
/// which SetParametersEffect shares. ApplyFade sets line width, and optionally stipple, on the
/// AppHost.GetClock() object before Bind, then fills uniforms. Unbind restores width 1 and turns
/// stipple off, so each ApplyFade needs a matching Unbind.
/// </summary>
internal sealed class FloatParamEffect : ShaderProgram2
{
    public FloatParamEffect() : base(StringTable.Get(-1394757147))
    {
        string vertexSource = StringTable.Get(-1394851690) + ShaderProgram2.defaultHeader + StringTable.Get(-1394757175);
        string fragmentSource = StringTable.Get(-1394848179) + ShaderProgram2.defaultHeader + StringTable.Get(-1394753718);
        AddVertexShader(vertexSource, new string[] { StringTable.Get(-1394847968), StringTable.Get(-1394754483) });
        AddFragmentShader(fragmentSource);
        SetUniformNames(new string[]
        {
            StringTable.Get(-1394847986),
            StringTable.Get(-1394851066),
            StringTable.Get(-1394851064),
            StringTable.Get(-1394851628),
            StringTable.Get(-1394851645),
            StringTable.Get(-1394757122)
        });
    }

    /// <summary>
    /// Line width and stipple are global graphics state set before Begin; Unbind resets them.
    /// </summary>
    public void ApplyFade(Matrix4 transform, float lineWidth, bool stippled)
    {
        AppHost.GetClock().SetLineWidth(lineWidth);
        if (stippled)
        {
            AppHost.GetClock().Enable(Capability.LineStipple);
            AppHost.GetClock().SetLineStipple(1, 255);
        }
        Bind();
        SetUniform(StringTable.Get(-1394847986), transform);
        // The bool overload writes the fixed value -1001 to the uniform that the float overload
        // fills with the caller's value.
        SetUniform(StringTable.Get(-1394757122), -1001f);
        SetDefaultUniforms();
        SetTransformUniforms();
    }

    public void ApplyFade(Matrix4 transform, float lineWidth, float value)
    {
        AppHost.GetClock().SetLineWidth(lineWidth);
        Bind();
        SetUniform(StringTable.Get(-1394847986), transform);
        SetUniform(StringTable.Get(-1394757122), value);
        SetDefaultUniforms();
        SetTransformUniforms();
    }

    public override void Unbind()
    {
        base.Unbind();
        AppHost.GetClock().SetLineWidth(1f);
        // Stipple is turned off even after the float overload, which never turns it on.
        AppHost.GetClock().Disable(Capability.LineStipple);
    }
}

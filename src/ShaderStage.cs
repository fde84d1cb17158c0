/*
 * Gives shader stages the OpenGL shader type values; two members share one value.
 */
using OpenTK.Graphics.OpenGL;

public enum ShaderStage : int
{
    FragmentShader = 35632,
    VertexShader = 35633,
    GeometryShader = 36313,
    /// <summary>
    /// Because this duplicates GeometryShader's value, turning 36313 back into a name may yield
    /// either member.
    /// </summary>
    GeometryShaderExt = 36313,
    TessEvaluationShader = 36487,
    TessControlShader = 36488,
    ComputeShader = 37305
}

/// <summary>
/// One stage of a ShaderProgram2: its GLSL source and, for a vertex stage, the attribute names
/// bound to locations 0, 1, ... in their order. Compile compiles it, GetShaderId is the GL shader id and infoLog
/// the compiler's log (empty when it compiled cleanly).
/// </summary>
internal sealed class ShaderSource2
{
	private readonly ShaderStage stage;
	private readonly string source;
	private readonly string[] coordNames;
	private int shaderId;
	public string infoLog = string.Empty;

	public ShaderSource2(ShaderStage stage, string source, string[] coordNames)
	{
		this.stage = stage;
		this.source = source;
		this.coordNames = coordNames;
	}

	public void Compile()
	{
		shaderId = AppHost.GetClock().CreateShader(stage);
		AppHost.GetClock().ShaderSource(shaderId, source);
		AppHost.GetClock().CompileShader(shaderId);
		infoLog = AppHost.GetClock().GetShaderInfoLog(shaderId);
	}

	public int GetShaderId() => shaderId;

	public string[] GetAttributeNames() => coordNames;
}

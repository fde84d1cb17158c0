// Plain stand-ins for the seven shader effects that ServiceRegistry creates and the first commit does
// not hold (their GLSL sources and uniform names are not in it; a renderer is not rebuilt here). Each
// binds its program and sets the uniforms every effect shares, so the drawing code around it runs;
// the values a caller passes for its own uniforms are not sent.
internal abstract class PlainEffect : ShaderProgram2
{
	protected PlainEffect(string name) : base(name)
	{
	}

	protected void Begin()
	{
		Bind();
		SetDefaultUniforms();
		SetTransformUniforms();
	}
}

internal sealed class GameScene : PlainEffect
{
	public GameScene() : base(nameof(GameScene)) { }

	public void Draw(Matrix4 transform, Vector44 color, float width) => Begin();
}

internal sealed class awq : PlainEffect
{
	public awq() : base(nameof(awq)) { }
}

internal sealed class FlatColorEffect : PlainEffect
{
	public FlatColorEffect() : base(nameof(FlatColorEffect)) { }

	public void Begin(Matrix4 transform, Vector44 color, float width, bool stippled, bool inverted) => Begin();
}

internal sealed class MinMaxEffect : PlainEffect
{
	public MinMaxEffect() : base(nameof(MinMaxEffect)) { }
}

internal sealed class ft : PlainEffect
{
	public ft() : base(nameof(ft)) { }

	public void Begin(Matrix4 transform, uint id, bool inverted) => Begin();

	public void Render(Matrix4 transform, Vector33[] vertices, bool inverted) => Begin();
}

internal sealed class CanvasPainter : PlainEffect
{
	public CanvasPainter() : base(nameof(CanvasPainter)) { }

	public void BeginColored(Matrix4 transform, uint color, bool inverted, float focus) => Begin();
}

internal sealed class LineRenderer : PlainEffect
{
	public LineRenderer() : base(nameof(LineRenderer)) { }

	public void Begin(Matrix4 transform, Vector44 color, float alpha, float thickness) => Begin();
}

/*
 * Wraps one linked program built from a list of stage sources, using calls on AppHost.GetClock().
 * Link compiles and attaches each source, assigns vertex attribute names to indices, links, then
 * detaches and deletes the sources. It then collects the program log and looks up every listed
 * uniform's location. Subclasses use the name-only constructor, add stages and uniform names, and
 * only then call Link. The params constructor links at once. The SetUniform overloads write values
 * by looking up locations cached during Link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#nullable disable

[FlagAttribute2(0)]
[FlagAttribute(1)]
internal class ShaderProgram2
{
  public string Name;
  protected static string defaultHeader = StringTable.GetString(-1394850960);
  protected int programId;
  protected List<ShaderSource2> shaders;
  /// <summary>
  /// When null, Link registers no uniforms.
  /// </summary>
  protected List<string> uniformNames;
  public string infoLog = string.Empty;
  /// <summary>
  /// SetUniform reads this through the indexer, so any name it uses must already be registered or a
  /// KeyNotFoundException is thrown.
  /// </summary>
  public Dictionary<string, int> uniformLocations = new Dictionary<string, int>();

  public ShaderProgram2(string name)
  {
    this.Name = name;
    this.shaders = new List<ShaderSource2>();
  }

  /// <summary>
  /// This links right away while uniformNames is still null, so no uniforms are cached unless
  /// RegisterUniform is called afterwards.
  /// </summary>
  public ShaderProgram2(string name, params ShaderSource2[] parts)
  {
    this.Name = name;
    this.shaders = ((IEnumerable<ShaderSource2>) parts).ToList<ShaderSource2>();
    this.Link();
  }

  protected void AddVertexShader(string type, string[] coordNames)
  {
    // The position of each coordinate name becomes its attribute index in Link: for a two-name
    // array, the first name gets 0 and the second gets 1.
    ShaderSource2 shader = new ShaderSource2(ShaderStage.VertexShader, type, coordNames);
    this.shaders.Add(shader);
  }

  protected void AddGeometryShader(string source)
  {
    this.shaders.Add(new ShaderSource2(ShaderStage.GeometryShader, source, null));
  }

  protected void AddFragmentShader(string source)
  {
    this.shaders.Add(new ShaderSource2(ShaderStage.FragmentShader, source, null));
  }

  protected void SetUniformNames(string[] names)
  {
    this.uniformNames = ((IEnumerable<string>) names).ToList<string>();
  }

  public void Link()
  {
    this.programId = AppHost.GetClock().GetError();
    // Attribute labels are set per source before LinkProgram, so they are in place when the
    // program is linked.
    foreach (ShaderSource2 part in this.shaders)
    {
      ShaderSource2 shader = part;
      shader.Compile();
      AppHost.GetClock().AttachShader(this.programId, shader.GetShaderId());
      if (shader.GetAttributeNames() != null)
      {
        for (int index = 0; index < shader.GetAttributeNames().Length; ++index)
          AppHost.GetClock().SetLabel(this.programId, index, shader.GetAttributeNames()[index]);
      }
    }
    AppHost.GetClock().LinkProgram(this.programId);
    // After linking, the source objects are detached and deleted. A later Link call compiles each
    // source again.
    foreach (ShaderSource2 shader in this.shaders)
    {
      AppHost.GetClock().DetachShader(this.programId, shader.GetShaderId());
      AppHost.GetClock().DeleteShader(shader.GetShaderId());
    }
    this.infoLog = AppHost.GetClock().GetString(this.programId);
    // A non-empty log gets a fixed prefix, and one substring is replaced with Environment.NewLine.
    if (!string.IsNullOrEmpty(this.infoLog))
      this.infoLog = StringTable.GetString(-1394850970) + this.infoLog.Replace(StringTable.GetString(-1394827179), Environment.NewLine);
    // Uniform locations are queried only after linking, against the linked program.
    if (this.uniformNames == null)
      return;
    foreach (string attribName in this.uniformNames)
      this.RegisterUniform(attribName);
  }

  /// <summary>
  /// Returns true if the program log or any source's log is non-empty.
  /// </summary>
  public bool HasInfoLog()
  {
    if (!string.IsNullOrEmpty(this.infoLog))
      return true;
    foreach (ShaderSource2 shader in this.shaders)
    {
      if (!string.IsNullOrEmpty(shader.infoLog))
        return true;
    }
    return false;
  }

  public List<string> GetLogLines()
  {
    List<string> allErrors = new List<string>();
    if (!string.IsNullOrEmpty(this.infoLog))
      allErrors.Add(this.infoLog);
    foreach (ShaderSource2 shader in this.shaders)
    {
      if (!string.IsNullOrEmpty(shader.infoLog))
        allErrors.Add(shader.infoLog);
    }
    // The name header is added only when there is at least one log. For example, an empty program
    // log plus one failing source gives [Name, sourceLog]. With no logs, the list is empty.
    if (allErrors.Count > 0)
      allErrors.Insert(0, this.Name);
    return allErrors;
  }

  /// <summary>
  /// The framing lines are written even when GetLogLines returns nothing.
  /// </summary>
  public void PrintLog()
  {
    DrawHub.WriteDebug(string.Empty);
    DrawHub.WriteDebug(StringTable.GetString(-1394850978) + this.Name + StringTable.GetString(-1394851025));
    foreach (string str in this.GetLogLines())
      DrawHub.WriteDebug(str);
    DrawHub.WriteDebug(StringTable.GetString(-1394850978) + this.Name + StringTable.GetString(-1394851025));
    DrawHub.WriteDebug(string.Empty);
  }

  /// <summary>
  /// Bind passes the program handle to DisableCapability, and Unbind passes 0 to the same call.
  /// </summary>
  public void Bind() => AppHost.GetClock().DisableCapability(this.programId);

  public virtual void Unbind() => AppHost.GetClock().DisableCapability(0);

  /// <summary>
  /// After this call programId is stale, so Bind or SetUniform must not use it until Link runs
  /// again.
  /// </summary>
  public void Release() => AppHost.GetClock().DeleteProgram(this.programId);

  public void RegisterUniform(string attribName)
  {
    int num = AppHost.GetClock().GetUniformLocation(this.programId, attribName);
    // Overwrites any earlier location for the same name. It can also add names beyond
    // uniformNames.
    this.uniformLocations[attribName] = num;
  }

  protected void SetUniform(string uniformName, Matrix4 matrix)
  {
    // A cached location of -1 makes every overload return without writing.
    if (this.uniformLocations[uniformName] == -1)
      return;
    MaskParameterWriter.WriteParameters(this.uniformLocations[uniformName], false, ref matrix);
  }

  protected void SetUniform(string uniformName, Vector33 c)
  {
    if (this.uniformLocations[uniformName] == -1)
      return;
    AppHost.GetClock().SetUniformVector3(this.uniformLocations[uniformName], c.X, c.Y, c.Z);
  }

  protected void SetUniform(string uniformName, Vector44 c)
  {
    if (this.uniformLocations[uniformName] == -1)
      return;
    AppHost.GetClock().SetUniformVector4(this.uniformLocations[uniformName], c.X, c.Y, c.Z, c.W);
  }

  protected void SetUniform(string uniformName, int val)
  {
    if (this.uniformLocations[uniformName] == -1)
      return;
    AppHost.GetClock().SetUniform(this.uniformLocations[uniformName], val);
  }

  protected void SetUniform(string uniformName, float val)
  {
    if (this.uniformLocations[uniformName] == -1)
      return;
    AppHost.GetClock().SetUniform(this.uniformLocations[uniformName], val);
  }

  protected void SetDefaultUniforms()
  {
    this.SetUniform(StringTable.GetString(-1394851066), Workspace.DefaultMaterial);
    this.SetUniform(StringTable.GetString(-1394851064), Workspace.SecondaryMaterial);
  }

  protected void SetToggleUniform(bool isx)
  {
    // When the flag is false, a zero vector is sent instead of the build plate bounds.
    this.SetUniform(StringTable.GetString(-1394851590), isx ? Workspace.BuildPlateBounds : Vector44.Zero);
  }

  protected void SetTransformUniforms()
  {
    this.SetUniform(StringTable.GetString(-1394851628), Workspace.lowerSlicePlane);
    this.SetUniform(StringTable.GetString(-1394851645), Workspace.upperSlicePlane);
  }
}

#pragma warning disable 1591
using System;
using OpenTK.Graphics.OpenGL;

/// <summary>
/// Thin wrapper over the graphics API so rendering code can be driven through an interface instead
/// of static calls.
/// </summary>
internal interface IGlBindings
{
    void SetBlendFunction(BlendFactor source, BlendFactor destination);
    void SetState(BlendEquation mode);
    void SetMode(int mode);
    void BindTexture(TextureTarget target, int texture);
    void BindRenderbuffer(RenderbufferTarget target, int renderbuffer);
    void BindFramebuffer(FramebufferTarget target, int framebuffer);
    void BindBuffer(BufferTarget target, int buffer);
    void SetLabel(int program, int index, string name);
    void SetViewport(int x, int y, int width, int height);
    void BindVertexArray(int array);
    void DisableCapability(int index);
    void AttachShader(int program, int shader);
    void SetLineWidth(float width);
    void SetLineStipple(int factor, short pattern);
    /// <summary>
    /// Source and target rectangles are corner pairs; unequal sizes make the blit scale using the
    /// given filter.
    /// </summary>
    void BlitFramebuffer(int sourceX0, int sourceY0, int sourceX1, int sourceY1, int targetX0, int targetY0, int targetX1, int targetY1, ClearMask mask, TextureFilter filter);
    /// <summary>
    /// The size argument is in bytes, not in elements of the array.
    /// </summary>
    void SetBufferData<T>(BufferTarget target, IntPtr size, T[] data, BufferUsage usage)
        where T : struct;
    FramebufferStatus CheckFramebufferStatus(FramebufferTarget target);
    void Clear(ClearMask mask);
    /// <summary>
    /// Integer and float overloads both exist; callers pick the float one for normalised 0 to 1
    /// colours.
    /// </summary>
    void SetClearColor(int red, int green, int blue, int alpha);
    void SetClearColor(float red, float green, float blue, float alpha);
    void SetClearStencil(int value);
    void SetColorMask(bool red, bool green, bool blue, bool alpha);
    void CompileShader(int shader);
    int GetError();
    int CreateShader(ShaderStage stage);
    void SetCullFace(CullFaceMode mode);
    void DeleteBuffer(int buffer);
    void DeleteFramebuffer(int framebuffer);
    void DeleteProgram(int program);
    void DeleteRenderbuffer(int renderbuffer);
    void DeleteShader(int shader);
    void DeleteTexture(int texture);
    void DeleteVertexArray(int array);
    void SetDepthMask(bool enabled);
    void DetachShader(int program, int shader);
    void Disable(Capability capability);
    void Enable(Capability capability);
    void DrawArrays(PrimitiveType mode, int first, int count);
    void EnableVertexAttribArray(int index);
    void AttachRenderbuffer(FramebufferTarget target, FramebufferAttachment attachment, RenderbufferTarget renderbufferTarget, int renderbuffer);
    void SetFrontFace(FrontFaceDirection direction);
    int GetStatus();
    void GenerateMipmap(MipmapTarget target);
    /// <summary>
    /// Fills a single handle through the out parameter, so count is expected to be one.
    /// </summary>
    void GenerateFramebuffers(int count, out int framebuffer);
    void GenerateRenderbuffers(int count, out int renderbuffer);
    int GenerateTexture();
    void GenerateVertexArrays(int count, out int array);
    int GetAttribLocation(int program, string name);
    /// <summary>
    /// Typed counterpart of GetError, mapped onto GlErrorCode.
    /// </summary>
    GlErrorCode GetErrorCode();
    void SetDebugCallback(Action<string> callback);
    int GetInteger(ParameterName name);
    /// <summary>
    /// The values array must be large enough for every integer the parameter returns.
    /// </summary>
    void GetInteger(ParameterName name, int[] values);
    string GetString(int program);
    void GetProgramParameter(int program, ProgramParameter parameter, out int value);
    string GetDriverString(StringName name);
    int GetUniformLocation(int program, string name);
    void SetPixelStore(PixelStoreParameter parameter, int value);
    void SetPointSize(float size);
    void SetPolygonMode(MaterialFace face, PolygonMode mode);
    void SetPolygonOffset(float factor, float units);
    void SetScissor(int x, int y, int width, int height);
    void SetReadBuffer(DrawBufferMode mode);
    /// <summary>
    /// The pixels array must hold width times height times the size of one pixel for the chosen
    /// format and type.
    /// </summary>
    void ReadPixels<T>(int x, int y, int width, int height, PixelFormat format, PixelType type, T[] pixels)
        where T : struct;
    void SetRenderbufferStorage(RenderbufferTarget target, RenderbufferFormat format, int width, int height);
    void SetRenderbufferStorageMultisample(RenderbufferTarget target, int samples, RenderbufferFormat format, int width, int height);
    void SetShaderSource(int shader, string source);
    void SetStencilFunction(StencilFunction function, int reference, uint mask);
    void SetStencilFunctionSeparate(StencilFace face, StencilFunction function, int reference, uint mask);
    void SetStencilMask(uint mask);
    void SetStencilOperation(StencilOperation fail, StencilOperation depthFail, StencilOperation pass);
    /// <summary>
    /// Passing a zero pointer allocates storage without uploading any pixel data.
    /// </summary>
    void SetTextureImage(TextureTarget target, int level, InternalPixelFormat internalFormat, int width, int height, int border, PixelFormat format, PixelType type, IntPtr pixels);
    void SetTextureImage<T>(TextureTarget target, int level, InternalPixelFormat internalFormat, int width, int height, int border, PixelFormat format, PixelType type, T[] pixels)
        where T : struct;
    void SetTextureParameter(TextureTarget target, TextureParameter parameter, int value);
    void SetUniform(int location, int value);
    void SetUniform(int location, float value);
    void SetUniformVector3(int location, float x, float y, float z);
    void SetUniformVector4(int location, float x, float y, float z, float w);
    /// <summary>
    /// Takes the sixteen matrix elements in row and column order; transpose decides how the shader
    /// reads them.
    /// </summary>
    void SetMatrix(int location, bool transpose, float m11, float m12, float m13, float m14, float m21, float m22, float m23, float m24, float m31, float m32, float m33, float m34, float m41, float m42, float m43, float m44);
    void DrawElements(int index, int size, VertexAttribType type, bool normalized, int stride, int offset);
}
#pragma warning restore 1591

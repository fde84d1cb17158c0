/*
 * Gathers the OpenGL calls the renderer uses into one interface: blend and depth state, buffers,
 * textures, framebuffers, shaders, uniforms and drawing. Object names travel as plain ints. A
 * caller generates or creates a name, binds it, fills it, and later deletes it through the
 * matching Delete method. GetError or GetError2 reads the error state back after calls.
 */
#pragma warning disable 1591
using System;

internal interface IGlBindings
{
    void BlendFunc(BlendFactor source, BlendFactor destination);
    void SetState(BlendEquation mode);
    void SetMode(int mode);
    void BindTexture(TextureTarget target, int texture);
    void BindRenderbuffer(RenderbufferTarget target, int renderbuffer);
    void BindFramebuffer(FramebufferTarget target, int framebuffer);
    void BindBuffer(BufferTarget target, int buffer);
    void SetLabel(int program, int index, string name);
    void Viewport(int x, int y, int width, int height);
    void LinkProgram(int program);
    void DisableCapability(int index);
    void AttachShader(int program, int shader);
    void SetLineWidth(float width);
    void SetLineStipple(int factor, short pattern);
    /// <summary>
    /// Copies the source rectangle (sourceX0,sourceY0)-(sourceX1,sourceY1) into the target
    /// rectangle. When the two differ in size, the copy is scaled using filter, and mask picks
    /// which of color, depth and stencil are copied.
    /// </summary>
    void BlitFramebuffer(int sourceX0, int sourceY0, int sourceX1, int sourceY1, int targetX0, int targetY0, int targetX1, int targetY1, ClearMask mask, TextureFilter filter);
    /// <summary>
    /// The size is in bytes, not elements: 100 elements of three floats take 100 * 3 * 4 = 1200.
    /// </summary>
    void BufferData<T>(BufferTarget target, IntPtr size, T[] data, BufferUsage usage)
        where T : struct;
    FramebufferStatus CheckFramebufferStatus(FramebufferTarget target);
    void Clear(ClearMask mask);
    void ClearColor(int red, int green, int blue, int alpha);
    void ClearColor(float red, float green, float blue, float alpha);
    void ClearStencil(int value);
    void ColorMask(bool red, bool green, bool blue, bool alpha);
    void CompileShader(int shader);
    /// <summary>
    /// Returns the raw error number; GlErrorCode gives these numbers names, so 1282 reads as
    /// InvalidOperation.
    /// </summary>
    int GetError();
    int CreateShader(ShaderStage stage);
    void CullFace(CullFaceMode mode);
    void DeleteBuffer(int buffer);
    void DeleteFramebuffer(int framebuffer);
    void DeleteProgram(int program);
    void DeleteRenderbuffer(int renderbuffer);
    void DeleteShader(int shader);
    void DeleteTexture(int texture);
    void DeleteVertexArray(int array);
    void DepthMask(bool enabled);
    void DetachShader(int program, int shader);
    void Disable(Capability capability);
    void Enable(Capability capability);
    void DrawArrays(DrawMode mode, int first, int count);
    void EnableVertexAttribArray(int index);
    void FramebufferRenderbuffer(FramebufferTarget target, FramebufferAttachment attachment, RenderbufferTarget renderbufferTarget, int renderbuffer);
    void FrontFace(EnableFlag direction);
    int GetStatus();
    void GenerateMipmap(MipmapTarget target);
    /// <summary>
    /// The out parameter carries one generated name, and GenRenderbuffers and GenVertexArrays have
    /// the same shape, while GenTexture returns its name instead.
    /// </summary>
    void GenFramebuffers(int count, out int framebuffer);
    void GenRenderbuffers(int count, out int renderbuffer);
    int GenTexture();
    void GenVertexArrays(int count, out int array);
    int GetAttribLocation(int program, string name);
    GlErrorCode GetError2();
    void EnableDebugOutput(Action<string> callback);
    int GetInteger(ParameterName name);
    void GetInteger(ParameterName name, int[] values);
    string GetShaderInfoLog(int shader);
    string GetString(int program);
    void GetShader(int program, ProgramParameter parameter, out int value);
    string GetString(StringName name);
    int GetUniformLocation(int program, string name);
    /// <summary>
    /// Sets how pixel rows are packed for uploads and readbacks; with a row alignment of 4, a
    /// 5-pixel RGB row of 15 bytes is treated as 16.
    /// </summary>
    void PixelStore(PixelStoreParameter parameter, int value);
    void PointSize(float size);
    void PolygonMode(MaterialFace face, PolygonMode mode);
    void PolygonOffset(float factor, float units);
    void Scissor(int x, int y, int width, int height);
    void ReadBuffer(DrawBufferMode mode);
    void DrawBuffer(DrawBufferMode mode);
    /// <summary>
    /// Fills the caller's array, which must hold the whole rectangle: a 4 by 2 read of RGBA bytes
    /// needs 32 elements.
    /// </summary>
    void ReadPixels<T>(int x, int y, int width, int height, PixelFormat format, PixelType type, T[] pixels)
        where T : struct;
    void RenderbufferStorage(RenderbufferTarget target, RenderbufferFormat format, int width, int height);
    void RenderbufferStorageMultisample(RenderbufferTarget target, int samples, RenderbufferFormat format, int width, int height);
    void ShaderSource(int shader, string source);
    /// <summary>
    /// Both the reference and the stored stencil value are ANDed with mask before the compare;
    /// StencilFuncSeparate does the same for a single face.
    /// </summary>
    void StencilFunc(CompareFunc function, int reference, uint mask);
    void StencilFuncSeparate(StencilFace face, CompareFunc function, int reference, uint mask);
    void StencilMask(uint mask);
    void StencilOp(StencilOperation fail, StencilOperation depthFail, StencilOperation pass);
    void TexImage2D(TextureTarget target, int level, InternalPixelFormat internalFormat, int width, int height, int border, PixelFormat format, PixelType type, IntPtr pixels);
    void TexImage2D<T>(TextureTarget target, int level, InternalPixelFormat internalFormat, int width, int height, int border, PixelFormat format, PixelType type, T[] pixels)
        where T : struct;
    void TexParameter(TextureTarget target, TextureParameter parameter, int value);
    void SetUniform(int location, int value);
    void SetUniform(int location, float value);
    void SetUniformVector3(int location, float x, float y, float z);
    void SetUniformVector4(int location, float x, float y, float z, float w);
    /// <summary>
    /// The sixteen floats, named by row and column, form one 4x4 matrix; transpose says whether
    /// rows and columns are swapped on upload.
    /// </summary>
    void SetMatrix(int location, bool transpose, float m11, float m12, float m13, float m14, float m21, float m22, float m23, float m24, float m31, float m32, float m33, float m34, float m41, float m42, float m43, float m44);
    /// <summary>
    /// Takes the parameters of a vertex attribute layout: attribute index, component count,
    /// component type, normalization, stride and byte offset.
    /// </summary>
    void DrawElements(int index, int size, ComponentType type, bool normalized, int stride, int offset);
}
#pragma warning restore 1591

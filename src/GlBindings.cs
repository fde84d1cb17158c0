/*
 * Forwards each IGlBindings call to OpenTK's static GL functions, mostly one to one. Where the
 * project's enums and OpenTK's differ, it converts them by numeric cast, and it packs loose
 * arguments into OpenTK color and matrix structs. The only state is the static debug log delegate
 * and the static callback that feeds it. Both are shared by every instance and installed by
 * EnableDebugOutput. Every call acts on whichever GL context is current on the calling thread.
 */
using System;
using GL = OpenTK.Graphics.OpenGL.GL;

public sealed partial class GlBindings : IGlBindings {

    /// <summary>
    /// Receives the text of each driver debug message. Because it is static, a later
    /// EnableDebugOutput call on any instance replaces the log for all of them, and while it is
    /// null, messages are dropped.
    /// </summary>
    private static Action<string> debugLog;

    /// <summary>
    /// The delegate handed to the driver is kept in a static field so it stays reachable for as
    /// long as native code may call it; a collected delegate would leave the driver calling into
    /// freed memory.
    /// </summary>
    public static OpenTK.Graphics.OpenGL.DebugProc DebugCallback = new OpenTK.Graphics.OpenGL.DebugProc(nbw);

    private static void nbw(OpenTK.Graphics.OpenGL.DebugSource source, OpenTK.Graphics.OpenGL.DebugType type, int id, OpenTK.Graphics.OpenGL.DebugSeverity severity, int length, IntPtr message, IntPtr userParam) {
        // The message is read as ANSI text of exactly length bytes from the native pointer, so no
        // terminator is needed; source, type, id and severity are not passed on.
        debugLog?.Invoke(System.Runtime.InteropServices.Marshal.PtrToStringAnsi(message, length));
    }

    public void BlitFramebuffer(int srcX0, int srcY0, int srcX1, int srcY1, int dstX0, int dstY0, int dstX1, int dstY1, ClearMask mask, TextureFilter filter) {
        GL.BlitFramebuffer(srcX0, srcY0, srcX1, srcY1, dstX0, dstY0, dstX1, dstY1, mask, filter);
    }

    public void BlendFunc(BlendFactor source, BlendFactor destination) {
        // The destination factor is cast by numeric value to OpenTK's destination enum, which
        // works only while both enums use the same numbers.
        GL.BlendFunc(source, (OpenTK.Graphics.OpenGL.BlendingFactorDest)destination);
    }

    public void SetState(BlendEquation mode) {
        // Sets the equation that combines source and destination colors while blending is enabled.
        GL.BlendEquation(mode);
    }

    public void BindTexture(TextureTarget target, int texture) {
        GL.BindTexture(target, texture);
    }

    public void BindRenderbuffer(RenderbufferTarget target, int renderbuffer) {
        GL.BindRenderbuffer(target, renderbuffer);
    }

    public void BindFramebuffer(FramebufferTarget target, int framebuffer) {
        GL.BindFramebuffer(target, framebuffer);
    }

    public void BindBuffer(BufferTarget target, int buffer) {
        GL.BindBuffer(target, buffer);
    }

    public void SetLabel(int program, int index, string name) {
        // Binds the named vertex attribute to the given index in the program; GL applies this only
        // at the program's next link, so it belongs before LinkProgram.
        GL.BindAttribLocation(program, index, name);
    }

    public void Viewport(int x, int y, int width, int height) {
        GL.Viewport(x, y, width, height);
    }

    public void DisableCapability(int program) {
        // Makes the given program current for later draws and uniform calls; program 0 leaves no
        // program in use.
        GL.UseProgram(program);
    }

    public void LinkProgram(int program) {
        GL.LinkProgram(program);
    }

    public void AttachShader(int program, int shader) {
        GL.AttachShader(program, shader);
    }

    public void SetLineWidth(float width) {
        GL.LineWidth(width);
    }

    public void SetLineStipple(int factor, short pattern) {
        GL.LineStipple(factor, pattern);
    }

    public void SetMode(int vertexArray) {
        // Binds the vertex array object, so later attribute pointer and enable calls are recorded
        // into it.
        GL.BindVertexArray(vertexArray);
    }

    public void BufferData<T2>(BufferTarget target, nint size, T2[] data, BufferUsage usage) where T2 : struct {
        GL.BufferData<T2>(target, size, data, usage);
    }

    public FramebufferStatus CheckFramebufferStatus(FramebufferTarget target) {
        return GL.CheckFramebufferStatus(target);
    }

    public void Clear(ClearMask mask) {
        GL.Clear(mask);
    }

    public void ClearColor(int red, int green, int blue, int alpha) {
        // Each channel is cast to byte unchecked, so only the low eight bits are kept: 255 stays
        // full intensity, 300 becomes 44 and -1 becomes 255. OpenTK then scales each byte by 1/255
        // to a float.
        GL.ClearColor(new OpenTK.Graphics.Color4((byte)red, (byte)green, (byte)blue, (byte)alpha));
    }

    public void ClearColor(float red, float green, float blue, float alpha) {
        GL.ClearColor(red, green, blue, alpha);
    }

    public void ClearStencil(int value) {
        GL.ClearStencil(value);
    }

    public void ColorMask(bool red, bool green, bool blue, bool alpha) {
        GL.ColorMask(red, green, blue, alpha);
    }

    public void CompileShader(int shader) {
        GL.CompileShader(shader);
    }

    public int GetError() {
        // Creates a new, empty program object and returns its name; GL returns zero when creation
        // fails.
        return GL.CreateProgram();
    }

    public int CreateShader(ShaderStage stage) {
        // The stage is cast by numeric value to OpenTK's shader type, so its values must equal the
        // GL shader type constants.
        return GL.CreateShader((OpenTK.Graphics.OpenGL.ShaderType)stage);
    }

    public void CullFace(CullFaceMode mode) {
        GL.CullFace(mode);
    }

    public void DeleteBuffer(int buffer) {
        GL.DeleteBuffer(buffer);
    }

    public void DeleteFramebuffer(int framebuffer) {
        GL.DeleteFramebuffer(framebuffer);
    }

    public void DeleteProgram(int program) {
        GL.DeleteProgram(program);
    }

    public void DeleteRenderbuffer(int renderbuffer) {
        GL.DeleteRenderbuffer(renderbuffer);
    }

    public void DeleteShader(int shader) {
        GL.DeleteShader(shader);
    }

    public void DeleteTexture(int texture) {
        GL.DeleteTexture(texture);
    }

    public void DeleteVertexArray(int vertexArray) {
        GL.DeleteVertexArray(vertexArray);
    }

    public void DepthMask(bool enabled) {
        GL.DepthMask(enabled);
    }

    public void DetachShader(int program, int shader) {
        GL.DetachShader(program, shader);
    }

    public void Disable(Capability capability) {
        GL.Disable(capability);
    }

    public void Enable(Capability capability) {
        GL.Enable(capability);
    }

    public void DrawArrays(DrawMode mode, int first, int count) {
        GL.DrawArrays(mode, first, count);
    }

    public void EnableVertexAttribArray(int index) {
        GL.EnableVertexAttribArray(index);
    }

    public void FramebufferRenderbuffer(FramebufferTarget target, FramebufferAttachment attachment, RenderbufferTarget renderbufferTarget, int renderbuffer) {
        GL.FramebufferRenderbuffer(target, attachment, renderbufferTarget, renderbuffer);
    }

    public void FrontFace(EnableFlag mode) {
        GL.FrontFace(mode);
    }

    public int GetStatus() {
        // Generates one new buffer name and returns it; the buffer gets storage only after it is
        // bound and BufferData is called.
        return GL.GenBuffer();
    }

    public void GenerateMipmap(MipmapTarget target) {
        GL.GenerateMipmap(target);
    }

    public void GenFramebuffers(int count, out int framebuffers) {
        GL.GenFramebuffers(count, out framebuffers);
    }

    public void GenRenderbuffers(int count, out int renderbuffers) {
        GL.GenRenderbuffers(count, out renderbuffers);
    }

    public void GenVertexArrays(int count, out int vertexArrays) {
        GL.GenVertexArrays(count, out vertexArrays);
    }

    public int GenTexture() {
        return GL.GenTexture();
    }

    public int GetAttribLocation(int program, string name) {
        return GL.GetAttribLocation(program, name);
    }

    public GlErrorCode GetError2() {
        // Returns and clears one recorded GL error flag, cast by value to the project's error code
        // enum; calling until it reports no error drains all pending flags.
        return (GlErrorCode)GL.GetError();
    }

    public int GetInteger(ParameterName name) {
        return GL.GetInteger(name);
    }

    public void GetInteger(ParameterName name, int[] values) {
        GL.GetInteger(name, values);
    }

    public string GetString(int program) {
        // Returns the program's info log, which holds link messages; the other GetString overload
        // below queries a StringName instead.
        return GL.GetProgramInfoLog(program);
    }

    public string GetShaderInfoLog(int shader) {
        return GL.GetShaderInfoLog(shader);
    }

    public void GetShader(int shader, ProgramParameter parameter, out int value) {
        GL.GetShader(shader, parameter, out value);
    }

    public string GetString(StringName name) {
        return GL.GetString(name);
    }

    public int GetUniformLocation(int program, string name) {
        return GL.GetUniformLocation(program, name);
    }

    public void PixelStore(PixelStoreParameter parameter, int value) {
        GL.PixelStore(parameter, value);
    }

    public void PointSize(float size) {
        GL.PointSize(size);
    }

    public void PolygonMode(MaterialFace face, PolygonMode mode) {
        GL.PolygonMode(face, mode);
    }

    public void PolygonOffset(float factor, float units) {
        GL.PolygonOffset(factor, units);
    }

    public void Scissor(int x, int y, int width, int height) {
        GL.Scissor(x, y, width, height);
    }

    public void ReadBuffer(DrawBufferMode mode) {
        // DrawBufferMode is cast by numeric value to ReadBufferMode, relying on the two enums
        // sharing values for the buffers passed.
        GL.ReadBuffer((OpenTK.Graphics.OpenGL.ReadBufferMode)mode);
    }

    public void DrawBuffer(DrawBufferMode mode) {
        GL.DrawBuffer(mode);
    }

    public void ReadPixels<T>(int x, int y, int width, int height, PixelFormat format, PixelType type, T[] pixels) where T : struct {
        GL.ReadPixels<T>(x, y, width, height, format, type, pixels);
    }

    public void RenderbufferStorage(RenderbufferTarget target, RenderbufferFormat format, int width, int height) {
        GL.RenderbufferStorage(target, format, width, height);
    }

    public void RenderbufferStorageMultisample(RenderbufferTarget target, int samples, RenderbufferFormat format, int width, int height) {
        GL.RenderbufferStorageMultisample(target, samples, format, width, height);
    }

    public void ShaderSource(int shader, string source) {
        GL.ShaderSource(shader, source);
    }

    public void StencilFunc(CompareFunc function, int reference, uint mask) {
        GL.StencilFunc(function, reference, mask);
    }

    public void StencilFuncSeparate(StencilFace face, CompareFunc function, int reference, uint mask) {
        GL.StencilFuncSeparate(face, function, reference, mask);
    }

    public void StencilMask(uint mask) {
        GL.StencilMask(mask);
    }

    public void StencilOp(StencilOperation stencilFail, StencilOperation depthFail, StencilOperation depthPass) {
        GL.StencilOp(stencilFail, depthFail, depthPass);
    }

    public void TexImage2D(TextureTarget target, int level, InternalPixelFormat internalFormat, int width, int height, int border, PixelFormat format, PixelType type, nint pixels) {
        // Pixels is a raw pointer; passing zero allocates the texture level without uploading any
        // data.
        GL.TexImage2D(target, level, internalFormat, width, height, border, format, type, pixels);
    }

    public void TexImage2D<T>(TextureTarget target, int level, InternalPixelFormat internalFormat, int width, int height, int border, PixelFormat format, PixelType type, T[] pixels) where T : struct {
        GL.TexImage2D<T>(target, level, internalFormat, width, height, border, format, type, pixels);
    }

    public void TexParameter(TextureTarget target, TextureParameter parameter, int value) {
        GL.TexParameter(target, parameter, value);
    }

    public void SetUniform(int location, int value) {
        GL.Uniform1(location, value);
    }

    public void SetUniform(int location, float value) {
        GL.Uniform1(location, value);
    }

    public void SetUniformVector3(int location, float x, float y, float z) {
        GL.Uniform3(location, x, y, z);
    }

    public void SetUniformVector4(int location, float x, float y, float z, float w) {
        GL.Uniform4(location, x, y, z, w);
    }

    public void SetMatrix(int location, bool transpose,
        float m11, float m12, float m13, float m14,
        float m21, float m22, float m23, float m24,
        float m31, float m32, float m33, float m34,
        float m41, float m42, float m43, float m44) {
        // OpenTK's Matrix4 takes its sixteen values row by row, so m12 is row 1, column 2;
        // transpose is passed unchanged and decides whether GL reads the values as rows or
        // columns.
        OpenTK.Matrix4 matrix = new OpenTK.Matrix4(m11, m12, m13, m14, m21, m22, m23, m24, m31, m32, m33, m34, m41, m42, m43, m44);
        GL.UniformMatrix4(location, transpose, ref matrix);
    }

    public void DrawElements(int index, int size, ComponentType type, bool normalized, int stride, int offset) {
        // Describes vertex attribute index as size components of the given type, read from the
        // currently bound array buffer starting offset bytes in and stride bytes apart; stride 0
        // means tightly packed. No draw is issued.
        GL.VertexAttribPointer(index, size, type, normalized, stride, offset);
    }

    public void EnableDebugOutput(Action<string> log) {
        // The log is stored first because the callback reads it as soon as the driver starts
        // calling it.
        debugLog = log;
        GL.Enable(OpenTK.Graphics.OpenGL.EnableCap.DebugOutput);
        // Registers the static callback with no user pointer; the driver may deliver messages
        // asynchronously unless synchronous debug output is also enabled.
        GL.DebugMessageCallback(DebugCallback, IntPtr.Zero);
    }
}

// The OpenGL enum names that the files use, some of them under other names than OpenTK's, pointed
// at the served OpenTK 2 bindings (OpenTK.Graphics.OpenGL). BlendFactor and BlendingFactor (the
// OpenTK 3 name) stand for BlendingFactorSrc, which has the same values as BlendingFactorDest;
// ProgramParameter is what GlBindings.GetShader takes, OpenTK's ShaderParameter.
global using BlendFactor = OpenTK.Graphics.OpenGL.BlendingFactorSrc;
global using BlendingFactor = OpenTK.Graphics.OpenGL.BlendingFactorSrc;
global using BlendEquation = OpenTK.Graphics.OpenGL.BlendEquationMode;
global using TextureTarget = OpenTK.Graphics.OpenGL.TextureTarget;
global using MipmapTarget = OpenTK.Graphics.OpenGL.GenerateMipmapTarget;
global using InternalPixelFormat = OpenTK.Graphics.OpenGL.PixelInternalFormat;
global using PixelInternalFormat = OpenTK.Graphics.OpenGL.PixelInternalFormat;
global using ParameterName = OpenTK.Graphics.OpenGL.GetPName;
global using ProgramParameter = OpenTK.Graphics.OpenGL.ShaderParameter;
global using TextureParameter = OpenTK.Graphics.OpenGL.TextureParameterName;
global using TextureParameterName = OpenTK.Graphics.OpenGL.TextureParameterName;
global using Capability = OpenTK.Graphics.OpenGL.EnableCap;
global using ClearMask = OpenTK.Graphics.OpenGL.ClearBufferMask;
global using TextureFilter = OpenTK.Graphics.OpenGL.BlitFramebufferFilter;
global using BufferUsage = OpenTK.Graphics.OpenGL.BufferUsageHint;
global using BufferTarget = OpenTK.Graphics.OpenGL.BufferTarget;
global using RenderbufferTarget = OpenTK.Graphics.OpenGL.RenderbufferTarget;
global using RenderbufferFormat = OpenTK.Graphics.OpenGL.RenderbufferStorage;
global using FramebufferTarget = OpenTK.Graphics.OpenGL.FramebufferTarget;
global using FramebufferAttachment = OpenTK.Graphics.OpenGL.FramebufferAttachment;
global using FramebufferStatus = OpenTK.Graphics.OpenGL.FramebufferErrorCode;
global using PixelFormat = OpenTK.Graphics.OpenGL.PixelFormat;
global using PixelType = OpenTK.Graphics.OpenGL.PixelType;
global using PixelStoreParameter = OpenTK.Graphics.OpenGL.PixelStoreParameter;
global using DrawBufferMode = OpenTK.Graphics.OpenGL.DrawBufferMode;
global using StencilFace = OpenTK.Graphics.OpenGL.StencilFace;
global using CompareFunc = OpenTK.Graphics.OpenGL.StencilFunction;
global using StencilOperation = OpenTK.Graphics.OpenGL.StencilOp;
global using DrawMode = OpenTK.Graphics.OpenGL.PrimitiveType;
global using EnableFlag = OpenTK.Graphics.OpenGL.FrontFaceDirection;
global using ComponentType = OpenTK.Graphics.OpenGL.VertexAttribPointerType;
global using CullFaceMode = OpenTK.Graphics.OpenGL.CullFaceMode;
global using StringName = OpenTK.Graphics.OpenGL.StringName;
global using MaterialFace = OpenTK.Graphics.OpenGL.MaterialFace;
global using PolygonMode = OpenTK.Graphics.OpenGL.PolygonMode;

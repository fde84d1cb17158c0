/*
 * Shader program that renders the workspace view. The constructor assembles the vertex and
 * fragment sources around the shared default header and registers two vertex attribute names and
 * 17 uniform names. ApplyUniforms binds the program and writes each uniform only when its location
 * is not -1, taking the values from the arguments and the workspace settings. DrawMesh wraps this
 * in a bind, draw and unbind sequence.
 */
using System;
using SkiaSharp;

internal sealed class ViewRenderProgram : ShaderProgram2
{
    public ViewRenderProgram() : base("General")
    {
        // Each shader source is the shared header framed by a leading and a trailing table string.
        var vert = StringTable.GetString(-1394755320) + ShaderProgram2.defaultHeader + StringTable.GetString(-1394759958);
        var frag = StringTable.GetString(-1394760267) + ShaderProgram2.defaultHeader + StringTable.GetString(-1394760301);

        AddVertexShader(vert, new[]
                              {
                                  StringTable.GetString(-1394847968),
                                  StringTable.GetString(-1394847970)
                              });
        AddFragmentShader(frag);
        SetUniformNames(new[]
                        {
                            StringTable.GetString(-1394847986),
                            StringTable.GetString(-1394758164),
                            StringTable.GetString(-1394851066),
                            StringTable.GetString(-1394851064),
                            StringTable.GetString(-1394851628),
                            StringTable.GetString(-1394851645),
                            StringTable.GetString(-1394758194),
                            StringTable.GetString(-1394758215),
                            StringTable.GetString(-1394758255),
                            StringTable.GetString(-1394758269),
                            StringTable.GetString(-1394758273),
                            StringTable.GetString(-1394758304),
                            StringTable.GetString(-1394758315),
                            StringTable.GetString(-1394758322),
                            StringTable.GetString(-1394758363),
                            StringTable.GetString(-1394851590),
                            StringTable.GetString(-1394758375)
                        });
    }

    public void ApplyUniforms(Matrix4 model, Matrix4 view, Vector4F color, float value, bool selected, bool brighten)
    {
        // Bind must come first, so the uniform writes below go to this program.
        Bind();
        SetDefaultUniforms();
        SetTransformUniforms();
        // The matrix is copied into a local because the writer takes it by ref.
        var modelMatrix = model;
        if (uniformLocations[StringTable.GetString(-1394847986)] != -1)
            MaskParameterWriter.WriteParameters(ServiceRegistry.GetScene().uniformLocations[StringTable.GetString(-1394847986)], false, ref modelMatrix);
        if (uniformLocations[StringTable.GetString(-1394758304)] != -1)
            AppHost.GetClock().SetUniformVector3(ServiceRegistry.GetScene().uniformLocations[StringTable.GetString(-1394758304)], Workspace.GetCameraPosition().X,
                                                 Workspace.GetCameraPosition().Y, Workspace.GetCameraPosition().Z);
        if (uniformLocations[StringTable.GetString(-1394758164)] != -1)
        {
            // The shader receives the inverse of the view matrix, not the view matrix itself.
            var inverseView = Matrix4.Invert(view);
            MaskParameterWriter.WriteParameters(uniformLocations[StringTable.GetString(-1394758164)], false, ref inverseView);
        }

        // The flag is sent as the number 1 or 0.
        if (uniformLocations[StringTable.GetString(-1394758273)] != -1)
            AppHost.GetClock().SetUniform(uniformLocations[StringTable.GetString(-1394758273)], selected ? 1 : 0);
        if (uniformLocations[StringTable.GetString(-1394758255)] != -1)
            AppHost.GetClock().SetUniform(uniformLocations[StringTable.GetString(-1394758255)], value);
        if (uniformLocations[StringTable.GetString(-1394758315)] != -1)
        {
            if (selected)
            {
                var selectionColor = Workspace.GetSettings().SelectionColor;
                // Each selection color channel is divided by 256, so a channel of 255 becomes
                // about 0.996.
                AppHost.GetClock().SetUniformVector3(uniformLocations[StringTable.GetString(-1394758315)], selectionColor.Red / 256f, selectionColor.Green / 256f,
                                                     selectionColor.Blue / 256f);
            }
            else
            {
                // Brightening scales each channel by 1.2 and clamps it at 1: 0.5 becomes 0.6, and
                // 0.9 becomes 1.0 instead of 1.08.
                if (brighten) color.SetXyz(Vector33.Min(color.GetXyz() * 1.2f, Vector33.One));
                AppHost.GetClock().SetUniformVector3(uniformLocations[StringTable.GetString(-1394758315)], color.X, color.Y, color.Z);
            }
        }

        if (Workspace.GetSupportSettings() != null)
        {
            if (uniformLocations[StringTable.GetString(-1394758194)] != -1)
                AppHost.GetClock().SetUniform(uniformLocations[StringTable.GetString(-1394758194)], Workspace.GetSupportSettings().CriticalAngle);
            if (uniformLocations[StringTable.GetString(-1394758215)] != -1)
                AppHost.GetClock().SetUniform(uniformLocations[StringTable.GetString(-1394758215)], Math.Min(Workspace.GetSupportSettings().CriticalAngle + 30f, 90f));
        }
        else
        {
            if (uniformLocations[StringTable.GetString(-1394758194)] != -1)
                AppHost.GetClock().SetUniform(uniformLocations[StringTable.GetString(-1394758194)], Workspace.GetDefaultCriticalAngle());
            if (uniformLocations[StringTable.GetString(-1394758215)] != -1)
                AppHost.GetClock().SetUniform(uniformLocations[StringTable.GetString(-1394758215)], Workspace.GetDefaultCriticalAngle() + 30f);
        }

        // This vector is written without a location check. Its first component is 0 while a
        // preview is shown and -1 otherwise.
        if (Workspace.isShowingPreview)
            AppHost.GetClock().SetUniformVector4(uniformLocations[StringTable.GetString(-1394758375)], 0f, 0f, 0f, 1f);
        else
            AppHost.GetClock().SetUniformVector4(uniformLocations[StringTable.GetString(-1394758375)], -1f, 0f, 0f, 1f);
        if (uniformLocations[StringTable.GetString(-1394758322)] != -1)
            AppHost.GetClock().SetUniform(uniformLocations[StringTable.GetString(-1394758322)], Workspace.MinPlateZ);
        if (uniformLocations[StringTable.GetString(-1394758363)] != -1)
            AppHost.GetClock().SetUniform(uniformLocations[StringTable.GetString(-1394758363)], Workspace.GetPrinterSettings().SizeX);
        // The four build plate bounds values go into one vector, in X, Y, Z, W order.
        if (uniformLocations[StringTable.GetString(-1394851590)] != -1)
            AppHost.GetClock().SetUniformVector4(uniformLocations[StringTable.GetString(-1394851590)], Workspace.BuildPlateBounds.X, Workspace.BuildPlateBounds.Y,
                                                 Workspace.BuildPlateBounds.Z, Workspace.BuildPlateBounds.W);
    }

    /// <summary>
    /// Draws one uploaded mesh with this program: the uniforms as ApplyUniforms sets them, then
    /// the mesh, then Unbind.
    /// </summary>
    public void DrawMesh(Matrix4 model, Matrix4 view, Vector4F color, float value, bool selected, FillBatch mesh)
    {
        // Brighten is always false here, so an unselected mesh is drawn in exactly the color
        // passed in.
        ApplyUniforms(model, view, color, value, selected, false);
        mesh.Draw();
        Unbind();
    }
}

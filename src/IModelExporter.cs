/*
 * Exports a list of items together with their meshes and FSettings in one call, under the
 * ILifecycle members.
 */
using MiteZa.code;
using System.Collections.Generic;

public interface IModelExporter : ILifecycle
{
    void ExportModel(List<ListItemBase> p0, List<ModelMesh> p1, FSettings p2);
}

/// <summary>
/// An attachment that carries a mesh of its own, the counterpart of EmptyMesh. The object list
/// (PageProperties) shows both under Items instead of Labels; nothing else tells it apart.
/// </summary>
internal sealed class MeshAttachment : AttachableBase
{
}

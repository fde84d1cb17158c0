/*
 * Export joins the model's attached meshes immediately; import queues an action that later
 * releases and nulls any joined attachment mesh.
 */
#nullable enable
using MiteZa.objects;

internal sealed class StlReleaseHandler : StlExporterBase
{
	public override void ExportStl(StlModel model)
	{
		model.JoinAttachedMeshes();
	}

	public override void ImportStl(StlModel model)
	{
		ItemCommands.QueueAction(delegate
		{
			if (model.JoinedAttachmentMesh != null)
			{
				model.JoinedAttachmentMesh.ReleaseResources();
				model.JoinedAttachmentMesh = null;
			}
		});
	}
}

/*
 * Base type whose subclasses must implement both exporting and importing an StlModel.
 */
using MiteZa.objects;

internal abstract class StlExporterBase
{
    public abstract void ExportStl(StlModel model);
    public abstract void ImportStl(StlModel model);
}

using System;
using System.Linq;

/// <summary>
/// A row under a print file's entry in the item tree that stands for one of its preview bitmaps:
/// the row's text, the bitmap's index and the entry's export id.
/// </summary>
public sealed class ThumbnailRequest
{
  private string outputPath;
  private int slotIndex;
  private Guid sourceId;

  public string GetOutputPath() => this.outputPath;

  public void SetOutputPath(string value) => this.outputPath = value;

  public void SetSlotIndex(int value) => this.slotIndex = value;

  public void SetSourceId(Guid value) => this.sourceId = value;

  /// <summary>
  /// Shows the bitmap in the image window, as the light mask's icon and thumbnail are shown.
  /// </summary>
  public void ShowPreview()
  {
    Annotation annotation = Workspace.Supports.FirstOrDefault(a => a.GetExportId() == this.sourceId);
    if (annotation == null)
      return;
    using (IImageWriter writer = AppHost.Host.GetSceneService())
    {
      writer.Save(annotation.GetBitmaps()[this.slotIndex], this.GetOutputPath());
    }
  }
}

/*
 * Holds an id, a GUID, a name and a selected flag for one item. ApplyToggle flips the flag,
 * prepares the matching annotation's layer for this id, and refreshes workspace-wide state.
 */
using System;
using System.Linq;

#nullable disable

[FlagAttribute2(0)]
[FlagAttribute(1)]
public sealed class SelectableItem
{
  private int id;
  private Guid guid;
  private string name;
  private bool selected;

  public int GetId() => this.id;

  public void SetId(int value) => this.id = value;

  public Guid GetGuid() => this.guid;

  public void SetGuid(Guid value) => this.guid = value;

  public string GetName() => this.name;

  public void SetName(string value) => this.name = value;

  public bool IsSelected() => this.selected;

  public void SetSelected(bool value) => this.selected = value;

  public void ApplyToggle()
  {
    // The lookup matches each annotation's export id against this item's GUID, so the GUID must be
    // set before toggling.
    Annotation annotation = Workspace.Supports.FirstOrDefault<Annotation>(new Func<Annotation, bool>(this.MatchesGuid));
    this.SetSelected(!this.IsSelected());
    annotation.PrepareLayer(this.GetId());
    // Workspace refresh steps follow the flip, so the selection center and slices reflect the new
    // state before cleanup is scheduled.
    Workspace.ActiveSession.ComputeSelectionCenter();
    Workspace.RecomputeSlices();
    AppHost.GetStorage().ScheduleCleanup(false, false);
  }

  [FlagAttribute(0)]
  private bool MatchesGuid(Annotation item) => item.GetExportId() == this.GetGuid();
}

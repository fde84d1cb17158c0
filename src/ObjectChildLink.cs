/*
 * An undoable action that detaches one link from the list returned by the model's
 * CriticalFeatures.uis(). Redo and Apply remove the link, and Undo appends it to that list again.
 */
using MiteZa.objects;
using System.Collections.Generic;

internal sealed class ObjectChildLink : ActionBase2, Component
{
    private StlModel item;

    private ItemLink2 link;

    public ObjectChildLink(StlModel item, ItemLink2 link)
    {
      this.SetItem(item);
      this.SetLink(link);
    }

    public StlModel GetItem()
    {
      return this.item;
    }

    public void SetItem(StlModel value)
    {
      this.item = value;
    }

    public ItemLink2 GetLink()
    {
      return this.link;
    }

    public void SetLink(ItemLink2 value)
    {
      this.link = value;
    }

    public void Redo()
    {
      // When CriticalFeatures is null, both Redo and Undo do nothing.
      if (this.GetItem().CriticalFeatures == null)
        return;
      List<ItemLink2> children = this.GetItem().CriticalFeatures.uis();
      // List.Remove drops only the first equal entry and does nothing if the link is absent.
      // Because Undo appends, the link may return at a different position.
      children.Remove(this.GetLink());
    }

    public void Undo()
    {
      if (this.GetItem().CriticalFeatures == null)
        return;
      List<ItemLink2> children = this.GetItem().CriticalFeatures.uis();
      children.Add(this.GetLink());
    }

    public void Apply()
    {
      this.Redo();
    }

    public string GetDescription()
    {
      return StringTable.lkx(-1394803689) + this.GetItem().GetObjectName();
    }
}

/*
 * Keeps an attached object's settings and an optional StlModel, writes the settings after the base
 * data, and moves its child meshes as a group. Attach and Detach must use the same order: base
 * data (skipped while SerializationHelper is scanning), then a depth marker carrying
 * PropertyCount, then the settings object. GetBounds returns a single centre point, not a box, and
 * GetCenterPosition passes that point on.
 */
using MiteZa.io;
using MiteZa.objects;
using System.Collections.Generic;
using System.Linq;

[ModelType(FTypes.FAttachedObject)]
public class AttachableBase : ClonedObject, IPropertyHost
{
    private FAttachedObjectSettings _attachedObjectSettings;
    private StlModel _fAttachedStl;

    public AttachableBase()
    {
    }

    public AttachableBase(string name) : base(name)
    {
    }

    public FAttachedObjectSettings Settings()
    {
        return this._attachedObjectSettings;
    }

    public void SetSettings(FAttachedObjectSettings p_settings)
    {
        this._attachedObjectSettings = p_settings;
    }

    /// <summary>
    /// Counts the one settings object that Attach writes after the depth marker, so it must match
    /// the number of values written there.
    /// </summary>
    public short PropertyCount
    {
        get
        {
            return 1;
        }
    }

    public void Attach(ISettingSetter p_writer)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Attach(p_writer);
        }
        SerializationHelper.WriteDepth(p_writer, PropertyCount);
        p_writer.Write(this.Settings());
    }

    /// <summary>
    /// Reads in exactly the order Attach writes, and the settings read replace whatever this object
    /// held before.
    /// </summary>
    public void Detach(ISettingsReader p_reader)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Detach(p_reader);
        }
        SerializationHelper.ReadDepth(p_reader);
        SetSettings(p_reader.ReadObject<FAttachedObjectSettings>());
    }

    public bool IsEnabled() => IsVisible();

    public StlModel Model()
    {
        return this._fAttachedStl;
    }

    public void SetModel(StlModel fAttachedStl)
    {
        this._fAttachedStl = fAttachedStl;
    }

    public AttachableBase Clone()
    {
        return (AttachableBase)this.CloneCore();
    }

    /// <summary>
    /// The clone is given settings from CreateInstance on this object's settings; when the settings
    /// are null that step is skipped and the clone keeps whatever base.CloneCore gave it.
    /// </summary>
    protected override ClonedObject CloneCore()
    {
        AttachableBase newObject = (AttachableBase)base.CloneCore();
        if (Settings() != null)
        {
            newObject.SetSettings(this.Settings().CreateInstance());
        }
        return newObject;
    }

    /// <summary>
    /// When locked, this averages the centres of the items that hold a support, or of all items if
    /// none does; for example, holding items centred at (0,0,0) and (2,4,6) give (1,2,3).
    /// </summary>
    public override Vector33 GetBounds()
    {
        if (IsLocked())
        {
            List<Mesh2> fLines = GetItems();

            if (fLines.Count(X => X.isHoldingSupport()) > 0)
            {
                float avgX = fLines.Where(X => X.isHoldingSupport()).Average(Y => Y.GetCenter().X);
                float avgY = fLines.Where(X => X.isHoldingSupport()).Average(Y => Y.GetCenter().Y);

                return new Vector33(avgX, avgY,
                    fLines.Where(X => X.isHoldingSupport()).Average(Z => Z.GetCenter().Z));
            }
            else
            {
                return new Vector33(fLines.Average(X => X.GetCenter().X),
                    fLines.Average(Y => Y.GetCenter().Y),
                    fLines.Average(Z => Z.GetCenter().Z));
            }
        }
        else if (GetItems().Count > 1)
        {
            // When unlocked with two or more items, the plain average of the item centres is used;
            // a single item falls through to the model's bounds centre, and with no model
            // Vector33.Empty2 is returned.
            return new Vector33(GetItems().Average(X => X.GetCenter().X),
                GetItems().Average(Y => Y.GetCenter().Y),
                GetItems().Average(Z => Z.GetCenter().Z));
        }
        else if (Model() != null)
        {
            return Model().GetBounds().GetCenter();
        }

        return Vector33.Empty2;
    }

    public virtual void ApplySettings(FAttachedObjectSettings p_settings)
    {
    }

    /// <summary>
    /// Scales each item about the one shared pivot; the StlModel field is left unchanged.
    /// </summary>
    public virtual void Scale(float p_X, float p_Y, float p_Z, Vector33 pivot)
    {
        foreach (Mesh2 fAttachedLine in GetItems())
        {
            fAttachedLine.Scale(p_X, p_Y, p_Z, pivot);
        }
    }

    public Vector33 GetCenterPosition()
    {
        return GetBounds();
    }

    public virtual void Rotate(float p_X, float p_Y, float p_Z, Vector33 pivot)
    {
        foreach (Mesh2 fAttachedLine in GetItems())
        {
            fAttachedLine.Rotate(p_X, p_Y, p_Z, pivot);
        }
    }

}

/*
 * Records the measurements and bounding boxes of one model under an integer id, in a serializable
 * form. The constructor reads everything from the model and the workspace's machine. It also
 * derives a second box that is shifted so the machine origin becomes zero in X and Y.
 */
using System;
using MiteZa.objects;

namespace MiteZa.falgoritms.slicer;

[Serializable]
public sealed class SlicePart
{
	private int id;

	private string name;

	private float volume;

	private float surface;

	private float supportVolume;

	private Vector33 worldBoundingBoxMin;

	private Vector33 worldBoundingBoxMax;

	private Vector33 worldBoundingBoxInclSupportsMin;

	private Vector33 worldBoundingBoxInclSupportsMax;

	private Vector33 machineOriginBoundingBoxMin;

	private Vector33 machineOriginBoundingBoxMax;

	public int Id
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public float Volume
	{
		get
		{
			return volume;
		}
		set
		{
			volume = value;
		}
	}

	public float Surface
	{
		get
		{
			return surface;
		}
		set
		{
			surface = value;
		}
	}

	public float SupportVolume
	{
		get
		{
			return supportVolume;
		}
		set
		{
			supportVolume = value;
		}
	}

	public Vector33 WorldBoundingBoxMin
	{
		get
		{
			return worldBoundingBoxMin;
		}
		set
		{
			worldBoundingBoxMin = value;
		}
	}

	public Vector33 WorldBoundingBoxMax
	{
		get
		{
			return worldBoundingBoxMax;
		}
		set
		{
			worldBoundingBoxMax = value;
		}
	}

	public Vector33 WorldBoundingBoxInclSupportsMin
	{
		get
		{
			return worldBoundingBoxInclSupportsMin;
		}
		set
		{
			worldBoundingBoxInclSupportsMin = value;
		}
	}

	public Vector33 WorldBoundingBoxInclSupportsMax
	{
		get
		{
			return worldBoundingBoxInclSupportsMax;
		}
		set
		{
			worldBoundingBoxInclSupportsMax = value;
		}
	}

	public Vector33 MachineOriginBoundingBoxMin
	{
		get
		{
			return machineOriginBoundingBoxMin;
		}
		set
		{
			machineOriginBoundingBoxMin = value;
		}
	}

	public Vector33 MachineOriginBoundingBoxMax
	{
		get
		{
			return machineOriginBoundingBoxMax;
		}
		set
		{
			machineOriginBoundingBoxMax = value;
		}
	}

	/// <summary>
	/// A null model throws NullReferenceException at the first call. Workspace.GetMachine() must
	/// return a machine, since its origin is read. Values are read once here, and this class never
	/// refreshes them from the model.
	/// </summary>
	public SlicePart(StlModel model, int id)
	{
		Id = id;
		Name = model.GetName();
		Volume = model.GetVolume();
		Surface = model.GetSurface();
		SupportVolume = model.GetSupportVolume();
		WorldBoundingBoxMin = model.GetWorldBoundingBox().GetMin();
		WorldBoundingBoxMax = model.GetWorldBoundingBox().GetMax();
		WorldBoundingBoxInclSupportsMin = model.GetWorldBoundingBoxInclSupports().GetMin();
		WorldBoundingBoxInclSupportsMax = model.GetWorldBoundingBoxInclSupports().GetMax();
		// The negated origin offsets X and Y and leaves Z unchanged. For example, with OriginX 100
		// and OriginY 50, a world max of (120, 80, 30) becomes (20, 30, 30).
		Vector33 rhs = new Vector33(0f - Workspace.GetMachine().OriginX, 0f - Workspace.GetMachine().OriginY, 0f);
		// The machine-origin corners come from the box without supports, not from the box that
		// includes supports.
		MachineOriginBoundingBoxMax = WorldBoundingBoxMax + rhs;
		MachineOriginBoundingBoxMin = WorldBoundingBoxMin + rhs;
	}
}

/*
 * Holds one status reply from a mesh repair job as a mutable, serializable object with no logic of
 * its own. Each property reads and writes only its own private field, so nothing checks ranges,
 * nulls, or whether the fixed counts agree with the original ones.
 */
using System;

namespace MiteZa.falgoritms.meshrepair;

/// <summary>
/// Serializers that honour [Serializable] work on the private fields, so renaming a field can
/// change the serialized form even when the property keeps its name.
/// </summary>
[Serializable]
public sealed class CheckResponse
{
	private string status;

	private string message;

	private string error;

	private RepairStatus jobStatus;

	private double process;

	private bool isFixed;

	private int verticesCount;

	private int verticesCountFixed;

	private int faceCount;

	private int faceCountFixed;

	private int timeFix;

	private int queueCountValue;

	public string Status
	{
		get
		{
			return status;
		}
		set
		{
			status = value;
		}
	}

	public string Message
	{
		get
		{
			return message;
		}
		set
		{
			message = value;
		}
	}

	public string Error
	{
		get
		{
			return error;
		}
		set
		{
			error = value;
		}
	}

	public RepairStatus JobStatus
	{
		get
		{
			return jobStatus;
		}
		set
		{
			jobStatus = value;
		}
	}

	public double Process
	{
		get
		{
			return process;
		}
		set
		{
			process = value;
		}
	}

	public bool Fixed
	{
		get
		{
			return isFixed;
		}
		set
		{
			isFixed = value;
		}
	}

	public int VerticesCount
	{
		get
		{
			return verticesCount;
		}
		set
		{
			verticesCount = value;
		}
	}

	public int VerticesCount_Fixed
	{
		get
		{
			return verticesCountFixed;
		}
		set
		{
			verticesCountFixed = value;
		}
	}

	public int FaceCount
	{
		get
		{
			return faceCount;
		}
		set
		{
			faceCount = value;
		}
	}

	public int FaceCount_Fixed
	{
		get
		{
			return faceCountFixed;
		}
		set
		{
			faceCountFixed = value;
		}
	}

	public int TimeFix
	{
		get
		{
			return timeFix;
		}
		set
		{
			timeFix = value;
		}
	}

	/// <summary>
	/// The property name is lowercase while its backing field is queueCountValue, so anything
	/// matched by property name sees queueCount.
	/// </summary>
	public int queueCount
	{
		get
		{
			return queueCountValue;
		}
		set
		{
			queueCountValue = value;
		}
	}
}

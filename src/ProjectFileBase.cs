/*
 * Base for project-loading jobs that keeps the file path, derived name, a loaded flag and a
 * stopwatch-measured duration, plus static helpers that query the shared Workspace. Subclasses
 * call StartTiming before loading, which also sets the thread culture and reports initial
 * progress, and StopTiming afterwards, which stores the elapsed milliseconds in the value
 * GetFileSize returns. The static helpers keep only parts whose material is None or Part and, when
 * their flag argument is true, only visible ones. They then collect mesh groups, look for
 * GroupItem modifiers or total face counts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using MiteZa.fobject;
using MiteZa.objects;

abstract class ProjectFileBase : JobBase, ISessionScope
{
	public ProjectFileBase(StatusCallback a, LogMessageHandler d, string e, bool o) : base(a, d)
	{
		this.SetFilePath(e);
		this.SetIsLoaded(o);
		// The name is taken from the path only when one is given, so a null or empty path leaves
		// the name unset.
		bool flag = !string.IsNullOrEmpty(e);
		if (flag)
		{
			this.SetFileName(Path.GetFileName(e));
		}
	}
	public string GetFileName()
	{
		return this._txt;
	}
	public void SetFileName(string a)
	{
		this._txt = a;
	}
	public long GetFileSize()
	{
		return this._time;
	}
	public void SetFileSize(long a)
	{
		this._time = a;
	}
	protected bool GetIsLoaded()
	{
		return this._selection;
	}
	protected void SetIsLoaded(bool a)
	{
		this._selection = a;
	}
	public string GetFilePath()
	{
		return this._fileAddress;
	}
	public void SetFilePath(string a)
	{
		this._fileAddress = a;
	}
	protected void StartTiming()
	{
		// The stopwatch is never reset here, so a second Start/Stop pair adds to the earlier
		// elapsed time.
		this._w.Start();
		Thread.CurrentThread.CurrentCulture = new CultureInfo(StringTable.lkx(-1394810880));
		Thread.CurrentThread.CurrentUICulture = new CultureInfo(StringTable.lkx(-1394810880));
		bool flag = this.Progress == null;
		if (!flag)
		{
			this.Progress.Invoke(ResourceStrings.LoadingProject(), 0, 100, string.Empty);
		}
	}
	protected void StopTiming()
	{
		this._w.Stop();
		this.SetFileSize(this._w.ElapsedMilliseconds);
	}
	public static List<StlModel> GetFilteredStls(bool a)
	{
		// A hidden item passes only when the argument is false; visible items always pass.
		return (from a2 in Workspace.Stls
		where a2.getMaterial() == PartState.None || a2.getMaterial() == PartState.Part
		where a2.isVisable() || a2.isVisable() == a
		select a2).ToList<StlModel>();
	}
	public static List<FLinkedCopy> GetFilteredLinkedCopies(bool a)
	{
		return (from a2 in Workspace.LinkedCopies
		where a2.isVisable() || a2.isVisable() == a
		select a2).ToList<FLinkedCopy>();
	}
	public static int CountFilteredStls(bool a)
	{
		return (from a2 in Workspace.Stls
		where a2.getMaterial() == PartState.None || a2.getMaterial() == PartState.Part
		where a2.isVisable() || a2.isVisable() == a
		select a2).Count<StlModel>();
	}
	public static bool HasLinkedItemOfKind(bool a)
	{
		foreach (StlModel fstl in (from a2 in Workspace.Stls
		where a2.getMaterial() == PartState.None || a2.getMaterial() == PartState.Part
		where a2.isVisable() || a2.isVisable() == a
		select a2).ToList<StlModel>())
		{
			bool flag = fstl.getModifiers() != null;
			if (flag)
			{
				foreach (AttachableBase modifier in fstl.getModifiers())
				{
					// Stops at the first GroupItem modifier found; a model whose modifier list is
					// null is skipped.
					bool flag2 = modifier is GroupItem;
					if (flag2)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	public static List<Mesh2> CollectHashNodes(bool a)
	{
		List<Mesh2> list = new List<Mesh2>();
		foreach (StlModel fstl in ProjectFileBase.GetFilteredStls(a))
		{
			list.AddRange(fstl.getGroups());
			foreach (AttachableBase modifier in fstl.getModifiers())
			{
				list.AddRange(modifier.getGroups());
			}
		}
		return list;
	}
	/// <summary>
	/// t totals face counts and x counts bodies: e adds each model's own groups, o adds each
	/// modifier's. For one model with groups of 10 and 20 faces and one modifier with a 5-face
	/// group, both true gives t=35, x=2.
	/// </summary>
	public static void TallyCounts(List<StlModel> a, List<FLinkedCopy> d, bool e, bool o, out int t, out int x)
	{
		t = 0;
		x = 0;
		bool flag = a != null;
		if (flag)
		{
			foreach (StlModel fstl in a)
			{
				bool flag2 = e;
				if (flag2)
				{
					t += (from hdl in fstl.getGroups()
					select hdl.getFaceCount()).Sum();
					x++;
				}
				bool flag3 = o;
				if (flag3)
				{
					foreach (AttachableBase modifier in fstl.getModifiers())
					{
						t += (from hdl in modifier.getGroups()
						select hdl.getFaceCount()).Sum();
						x++;
					}
				}
			}
		}
		bool flag4 = d != null;
		if (flag4)
		{
			foreach (FLinkedCopy flinkedCopy in d)
			{
				// Linked copies are counted through their source model, so a source shared by two
				// copies contributes twice.
				StlModel fmodifier = flinkedCopy.GetSource();
				bool flag5 = e;
				if (flag5)
				{
					t += (from @new in fmodifier.getGroups()
					select @new.getFaceCount()).Sum();
					x++;
				}
				bool flag6 = o;
				if (flag6)
				{
					foreach (AttachableBase modifier2 in fmodifier.getModifiers())
					{
						t += (from set in modifier2.getGroups()
						select set.getFaceCount()).Sum();
						x++;
					}
				}
			}
		}
	}

	private string _txt;
	private long _time;
	private bool _selection;
	private string _fileAddress;
	public List<StlModel> Stls;
	private Stopwatch _w = new Stopwatch();
	public List<FLinkedCopy> LinkedCopies;
}

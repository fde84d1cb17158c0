using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

public class FrameworkTests
{
	private sealed class Step : ActionBase2, Component
	{
		public readonly List<string> Log;
		private readonly string name;

		public Step(List<string> log, string name)
		{
			Log = log;
			this.name = name;
		}

		public void Apply() => Log.Add("apply " + name);
		public void Undo() => Log.Add("undo " + name);
		public void Redo() => Log.Add("redo " + name);
		public string GetDescription() => name;
	}

	// An undo batch runs each step in insertion order, and matches a step type only exactly.
	[Fact]
	public void UndoBatchRunsItsStepsAsOne()
	{
		var log = new List<string>();
		var batch = new ActionBatch();
		Assert.False(batch.HasChildren());
		batch.Add(new Step(log, "a"));
		batch.AddRange(new List<Component> { new Step(log, "b") });
		batch.Apply();
		batch.Undo();
		batch.Redo();
		Assert.Equal(new[] { "apply a", "apply b", "undo a", "undo b", "redo a", "redo b" }, log);
		Assert.True(batch.ContainsType(typeof(Step)));
		Assert.False(batch.ContainsType(typeof(ActionBase2)));
		Assert.Equal("Step", new Step(log, "c").GetName());
	}

	private sealed class Ping : IPrintable
	{
		public int N;
	}

	// Messages reach the handlers of their type until they unsubscribe; a queued message is kept
	// once per type and delivered by Clear.
	[Fact]
	public void MessageBusDeliversPublishedAndQueuedMessages()
	{
		var bus = new MessageBus();
		var got = new List<int>();
		Action<Ping> handler = p => got.Add(p.N);
		bus.ForEachItem(handler);
		bus.Publish(new Ping { N = 1 });
		bus.Revert(new Ping { N = 2 });
		bus.Revert(new Ping { N = 3 });
		Assert.Equal(1, bus.GetCount());
		bus.Clear<Ping>();
		Assert.Equal(0, bus.GetCount());
		bus.ForEachBatch(handler);
		bus.Publish(new Ping { N = 4 });
		Assert.Equal(new[] { 1, 2 }, got);
	}

	private sealed class CountJob : JobBase
	{
		public readonly List<string> Steps = new List<string>();
		public int Done;

		public CountJob(CompletionCallback completion) : base(completion, null)
		{
		}

		public override void OnRunStart() => Steps.Add("start");

		protected override void Run()
		{
			while (KeepRunning && !CancelRequested && Done < 1000)
			{
				Done++;
				Thread.Sleep(1);
			}
			Steps.Add("run");
			Dispatcher(!CancelRequested, Done, null);
		}

		public override void OnRunEnd() => Steps.Add("end");
	}

	// A job runs its stages in order; a cancelled background job stops early and reports it.
	[Fact]
	public void BackgroundJobRunsAndCancels()
	{
		bool? finished = null;
		var job = new CountJob((ok, result, message) => finished = ok);
		job.Start(true);
		Assert.Equal(new[] { "start", "run", "end" }, job.Steps);
		Assert.True(finished);

		var done = new ManualResetEvent(false);
		var slow = new CountJob((ok, result, message) => { finished = ok; done.Set(); });
		slow.Start(false);
		slow.Cancel();
		Assert.True(done.WaitOne(5000));
		Assert.False(finished);
		Assert.True(slow.IsCancelled());
		Assert.True(slow.Done < 1000);
	}

	private sealed class BrokenJob : JobBase
	{
		public BrokenJob(CompletionCallback completion) : base(completion, null)
		{
		}

		protected override void Run() => throw new System.IO.IOException("disk gone");
	}

	// A job that throws ends through its callback with the failure flag and the error's message.
	// A callback that throws is not called again as if the job had failed: its error goes on.
	[Fact]
	public void AFailingJobReportsItsError()
	{
		bool failed = false;
		string error = null;
		new BrokenJob((flag, result, message) => { failed = flag; error = message; }).Start(true);
		Assert.True(failed);
		Assert.Equal("disk gone", error);

		var calls = new List<bool>();
		var reduce = new MeshSimplifier(null, (cancelled, result, message) => { calls.Add(cancelled); throw new InvalidOperationException("no undo step"); }, new List<StlModel>(), 50, false);
		Assert.Equal("no undo step", Assert.Throws<InvalidOperationException>(() => reduce.Start(true)).Message);
		Assert.Equal(new[] { false }, calls);
	}

	private sealed class Toggle : CommandBase
	{
		public int Runs;

		public Toggle() : base("Toggle")
		{
		}

		protected override void OnExecute(EventArgs args) => Runs++;
	}

	// A disabled command does not run; a checkable one flips its check mark and tells its toolbar
	// entries.
	[Fact]
	public void CommandRunsOnlyWhenEnabled()
	{
		var command = new Toggle();
		var shown = new List<bool>();
		command.GetToolbarEntries().Add(new PropertyCallbacks { OnSelectedChanged = shown.Add });
		command.SetCheckable(true);
		command.Activate();
		Assert.Equal(1, command.Runs);
		Assert.True(command.IsChecked());
		command.SetEnabled(false);
		command.Activate();
		Assert.Equal(1, command.Runs);
		Assert.Equal(new[] { true }, shown);
	}
}

/*
 * Checks DraneTro.Async without the engine: how Future chains pass values and wait on returned
 * futures, how a failure finds its Catch, how WhenComplete runs on a failure and passes it on, and
 * how Atom.Func follows the atoms it reads.
 */
using System;
using DraneTro.Async;
using Xunit;

namespace Assetsgame.Tests
{
	public class AsyncTests
	{
		[Fact]
		public void FutureChainPassesValuesAndWaitsForReturnedFuture()
		{
			var completer = new Completer<string>();
			string result = null;
			var steps = 0;

			// 2 becomes 6. The step that returns nothing passes 6 on, and the last link waits on
			// the completer, so the chain ends in "x" plus 6.
			Future.Value(2)
				.Then(v => Future.Value(v * 3))
				.Then(v => { steps++; })
				.Then(v => completer.future.Then(s => Future.Value(s + v)))
				.Then(s => { result = s; });

			// Everything before the pending completer ran at once, with no frame or scheduler.
			Assert.Equal(1, steps);
			Assert.Null(result);
			completer.Complete("x");
			Assert.Equal("x6", result);
		}

		[Fact]
		public void FailureGoesToFirstMatchingCatch()
		{
			var log = "";

			// The failure skips Then, passes the ArgumentException handler and the filtered one
			// whose predicate fails, and stops at the first matching Catch. The catch-all after it
			// never runs because the failure is already handled.
			Future.Run(() => { throw new InvalidOperationException("no ad"); })
				.Then(() => { log += "then;"; })
				.Catch<ArgumentException>(ex => { log += "argument;"; })
				.Catch<InvalidOperationException>(ex => { log += "filtered;"; }, ex => ex.Message == "other")
				.Catch<InvalidOperationException>(ex => { log += "caught " + ex.Message + ";"; })
				.Catch(ex => { log += "again;"; })
				.WhenComplete(() => { log += "done"; });

			Assert.Equal("caught no ad;done", log);
		}

		[Fact]
		public void UncaughtFailureReachesCompleterAndWhenComplete()
		{
			var completer = new Completer();
			Exception caught = null;
			var completed = false;

			// Catch<InvalidOperationException> does not match OperationCanceledException, so the
			// failure passes through WhenComplete and on to the last Catch.
			completer.future
				.Then(() => { throw new OperationCanceledException(); })
				.Catch<InvalidOperationException>(ex => Future.Value())
				.WhenComplete(() => { completed = true; })
				.Catch(ex => { caught = ex; });

			Assert.False(completed);
			completer.Complete();
			Assert.True(completed);
			Assert.IsType<OperationCanceledException>(caught);
		}

		[Fact]
		public void AtomFuncRecomputesWhenAReadAtomChanges()
		{
			var count = Atom.Value(1);
			var label = Atom.Value("a");
			var useLabel = Atom.Value(true);
			var text = Atom.Func(() => useLabel.value ? label.value + count.value : "-");
			var rendered = "";
			var renders = 0;
			var view = Atom.Func(() => { renders++; rendered = text.value; return 0; });

			view.Get();
			// Setting an atom that the view reads re-renders it at once.
			count.value = 2;
			Assert.Equal("a2", rendered);

			// Once label is no longer read, changing it recomputes nothing.
			useLabel.value = false;
			Assert.Equal("-", rendered);
			var before = renders;
			label.value = "b";
			Assert.Equal(before, renders);

			// Deactivate stops the view from following changes, while text still computes when
			// read: label "b" and count 2 give "b2".
			view.Deactivate();
			useLabel.value = true;
			Assert.Equal("-", rendered);
			Assert.Equal("b2", text.value);
		}
	}
}

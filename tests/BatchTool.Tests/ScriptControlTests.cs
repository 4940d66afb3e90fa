/*
 * Runs scripts through BatchToolRunner to check the script language and its control verbs:
 * variables, substitution, argument splitting, If and While, ForEach, Call, SwitchTo, macros,
 * parallel threads, locks, error reports and retries. Each test writes the script and any called
 * scripts into the runner's folder, runs it, and compares standard output with standard error.
 * Errors under IgnoreError appear as Warning lines on standard error and leave their message in
 * {Error}. An error without IgnoreError ends the script, prints an Error line, and reports each
 * calling frame as a called from line.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// Job 1: script control, and the rules of the script language it rests on.
	/// </summary>
	public class ScriptControlTests
	{
		[Fact]
		public void AScriptSetsTestsLoopsAndCallsOtherScripts()
		{
			using (var runner = new BatchToolRunner ())
			{
				runner.Write ("sub.bat", "Echo sub got {%2} and {name}\nSet name = changed\n");

				// The second argument of Run is seen as {%2}, so name becomes "ada and bob".
				var result = runner.Run (
					"Set name = ada + \" and \" + {%2}\n" +
					"SetVariable copy, {name}\n" +
					"GetVariable copy, other\n" +
					"If {other} == \"ada and bob\" : Echo equal\n" +
					"If {other} != \"ada and bob\" : Echo different\n" +
					"Set list = one{\\n}two\n" +
					"ForEach item in list : Echo item {item}\n" +
					"Set n = \"\"\n" +
					"While {n} != xxx : Set n = {n}x\n" +
					"Echo n={n}\n" +
					"Call sub.bat\n" +
					"Echo name={name}\n" +
					"IgnoreError Echo {undefined}\n" +
					"Echo error={Error}\n" +
					"IgnoreError Echo fine\n" +
					"Echo error=[{Error}]\n",
					"bob");

				Assert.Equal (
					"equal\nitem one\nitem two\nn=xxx\nsub got bob and ada and bob\nname=changed\n" +
					"error=Cannot find variable 'undefined' -- undefined here.\nfine\nerror=[]\n",
					result.Output);
				Assert.Equal ("Warning: Cannot find variable 'undefined' -- undefined here.\n", result.Error);
			}
		}

		[Fact]
		public void ArgumentsSplitAtCommasOutsideQuotesAndBracesAreSubstituted()
		{
			using (var runner = new BatchToolRunner ())
			{
				// The leading v value contains a closing brace, which checks that substituted text
				// is not parsed again.
				var result = runner.Run (
					"Set v = a}b\n" +
					"Echo \"x, y\"\n" +
					"Echo \"{{v} is {v}\"\n" +
					"Set sum = \"1, \" + 2 + {v}\n" +
					"Echo {sum}\n" +
					"Echo   { v }  \n" +
					"IgnoreError Echo x, y\n" +
					"IgnoreError Echo {v\n" +
					"Echo end\n");

				Assert.Equal ("x, y\n{v} is a}b\n1, 2a}b\na}b\nend\n", result.Output);
				Assert.Equal ("Warning: Unknown verb 'Echo'.\nWarning: Cannot find closing '}'.\n", result.Error);
			}
		}

		[Fact]
		public void IgnoreErrorGoesOnInTheCallerAfterAFailedCallOrMacro()
		{
			using (var runner = new BatchToolRunner ())
			{
				// The failing third line stops inner.bat, so inner4 is never printed.
				runner.Write ("inner.bat", "Echo inner1\nEcho inner2\nEcho {missing}\nEcho inner4\n");

				var result = runner.Run (
					"IgnoreError Call inner.bat\n" +
					"Echo after call\n" +
					"IgnoreError ExecuteMacro Failing\n" +
					"Echo after macro: {Error}\n" +
					"Echo {late}\n" +
					"DefineMacro Failing\n" +
					"Echo in macro\n" +
					"Echo {missing}\n" +
					"Echo never\n");

				Assert.Equal ("inner1\ninner2\nafter call\nin macro\nafter macro: Cannot find variable 'missing' -- undefined here.\n", result.Output);
				Assert.EndsWith ("Error: Cannot find variable 'late' -- undefined here.\n in " + runner.Path ("script.bat") + ", line 5\n", result.Error);
			}
		}

		[Fact]
		public void IfAndWhileCompareWithTheRightMostOperator()
		{
			using (var runner = new BatchToolRunner ())
			{
				// The quoted operands contain == and !=, and the expected output shows each is
				// compared as a whole string.
				var result = runner.Run (
					"If \"a==b\" != \"c\" : Echo not-equal\n" +
					"If \"a!=b\" == \"a!=b\" : Echo equal\n" +
					"If \"a==b\" != \"a==b\" : Echo wrong\n" +
					"Set s = \"\"\n" +
					"While \"=={s}\" != \"==xx\" : Set s = {s}x\n" +
					"Echo s={s}\n" +
					"While {s} == xx : Set s = done\n" +
					"Echo s={s}\n");

				Assert.Equal ("not-equal\nequal\ns=xx\ns=done\n", result.Output);
			}
		}

		[Fact]
		public void MacrosEndTheMainScriptAndExitMacroLeavesOnlyTheMacro()
		{
			using (var runner = new BatchToolRunner ())
			{
				// Running a macro returns to the line after ExecuteMacro. Reaching the first
				// DefineMacro ends the main script, so Echo other never runs.
				var result = runner.Run (
					"Set v = 1\n" +
					"ExecuteMacro Show\n" +
					"Set v = 2\n" +
					"ExecuteMacro Show\n" +
					"IgnoreError ExecuteMacro Nothing\n" +
					"Echo {Error}\n" +
					"DefineMacro Show\n" +
					"Echo show\n" +
					"If {v} == 2 : ExitMacro\n" +
					"Echo rest\n" +
					"DefineMacro Other\n" +
					"Echo other\n");

				Assert.Equal ("show\nrest\nshow\nNothing is not a macro\n", result.Output);
			}
		}

		[Fact]
		public void SwitchToReplacesTheCurrentScript()
		{
			using (var runner = new BatchToolRunner ())
			{
				runner.Write ("a.bat", "Echo in a\nSwitchTo b.bat\nEcho not reached\n");
				runner.Write ("b.bat", "Echo in b {%2}\nEcho {bad}\n");

				// SwitchTo ends a.bat, so Echo not reached never prints, and b.bat runs in its
				// place with the same arguments. Echo back is lost too because b.bat fails.
				var result = runner.Run ("Call a.bat\nEcho back\n", "arg");

				Assert.Equal ("in a\nin b arg\n", result.Output);
				Assert.Equal (
					"Error: Cannot find variable 'bad' -- undefined here.\n" +
					" in b.bat, line 2\n" +
					" called from " + runner.Path ("script.bat") + ", line 1\n",
					result.Error);
			}
		}

		[Fact]
		public void ForEachRestoresOrRemovesItsControlVariable()
		{
			using (var runner = new BatchToolRunner ())
			{
				// The list ends with a line break, so ForEach also gets a final empty item and
				// prints [].
				var result = runner.Run (
					"Set item = kept\n" +
					"Set list = a{\\n}b{\\n}\n" +
					"ForEach item in list : Echo [{item}]\n" +
					"Echo {item}\n" +
					"Set empty = \"\"\n" +
					"ForEach item in empty : Echo never\n" +
					"IgnoreError ForEach item in list : Echo {item}{missing}\n" +
					"Echo {item}\n" +
					"ForEach fresh in list : Echo ({fresh})\n" +
					"IgnoreError Echo {fresh}\n" +
					"Echo {Error}\n" +
					"IgnoreError ForEach x in nolist : Echo never\n" +
					"Echo {Error}\n");

				Assert.Equal (
					"[a]\n[b]\n[]\nkept\nkept\n(a)\n(b)\n()\n" +
					"Cannot find variable 'fresh' -- undefined here.\n" +
					"Cannot find variable 'nolist' -- undefined here.\n",
					result.Output);
			}
		}

		[Fact]
		public void SharedVariablesAndLocksCrossParallelScriptsAndLocalsDoNot()
		{
			using (var runner = new BatchToolRunner ())
			{
				// Each worker appends an x to shared:count under the counter lock. Its Set local
				// shows whether locals leak back to the main script.
				runner.Write ("worker.bat",
					"LockEnter counter\n" +
					"Set shared:count = {shared:count}x\n" +
					"LockExit counter\n" +
					"Set shared:seen = {local} in {ThreadName}\n" +
					"Set local = worker\n");

				// The main script's local stays main after the workers run. Workers start with the
				// caller's local value, and ThreadName exists only inside a parallel thread.
				var result = runner.Run (
					"Set local = main\n" +
					"Set shared:count = \"\"\n" +
					"ParallelCall T1, worker.bat\n" +
					"ParallelCall T2, worker.bat\n" +
					"ParallelExecuteMacro T3, Work\n" +
					"ParallelJoin\n" +
					"Echo {shared:count} {local}\n" +
					"Echo {shared:seen}\n" +
					"IgnoreError Echo {ThreadName}\n" +
					"IgnoreError LockExit never\n" +
					"Echo {Error}\n" +
					"DefineMacro Work\n" +
					"LockEnter counter\n" +
					"Set shared:count = {shared:count}x\n" +
					"LockExit counter\n");

				var lines = result.Output.Split ('\n');

				// One x from each of T1, T2 and T3 gives xxx.
				Assert.Equal ("xxx main", lines[0]);
				// Whichever worker wrote shared:seen last decides between T1 and T2.
				Assert.Matches ("^main in T[12]$", lines[1]);
				Assert.Equal ("Cannot exit lock, never entered before", lines[2]);
				Assert.Contains ("Warning: Cannot find variable 'ThreadName'", result.Error);
			}
		}

		[Fact]
		public void TheErrorReportNamesEachFrameAndThreadAndAParallelErrorEndsTheProcess()
		{
			using (var runner = new BatchToolRunner ())
			{
				runner.Write ("e2.bat", "Echo e2\n\nExecuteMacro M\nDefineMacro M\nEcho m\nEcho {nope}\n");
				runner.Write ("worker.bat", "Echo worker\nEcho {bad}\n");

				var result = runner.Run ("Echo start\nCall e2.bat\n");

				Assert.Equal ("start\ne2\nm\n", result.Output);
				Assert.Equal (
					"Error: Cannot find variable 'nope' -- undefined here.\n" +
					" in e2.bat, line 6 in macro M\n" +
					" called from e2.bat, line 3\n" +
					" called from " + runner.Path ("script.bat") + ", line 2\n",
					result.Error);

				result = runner.Run ("ParallelCall Worker1, worker.bat\nParallelJoin\nEcho never\n");

				// An error in a parallel thread ends the whole process with exit code 1, before
				// Echo never runs.
				Assert.Equal (1, result.ExitCode);
				Assert.Equal ("worker\n", result.Output);
				Assert.Equal (
					"Error: Cannot find variable 'bad' -- undefined here.\n" +
					" in worker.bat, line 2, thread Worker1\n" +
					" called from " + runner.Path ("script.bat") + ", line 1\n",
					result.Error);
			}
		}

		[Fact]
		public void OnErrorRetryRepeatsAFailingVerbAfterTheDelay()
		{
			using (var runner = new BatchToolRunner ())
			{
				// With OnErrorRetry = 2 and OnErrorDelay = 300, a failing verb runs three times
				// with two waits between them, so at least 600 ms pass.
				var result = runner.Run (
					"Set OnErrorRetry = 2\n" +
					"Set OnErrorDelay = 300\n" +
					"CurrentDateTime\n" +
					"Set t0 = {DateTimeTicks}\n" +
					"IgnoreError MoveFile missing.txt, other.txt\n" +
					"CurrentDateTime\n" +
					"Echo {t0} {DateTimeTicks}\n" +
					"Set OnErrorRetry = 0\n" +
					"MoveFile missing.txt, other.txt\n" +
					"Echo never\n");

				var ticks = result.Output.Trim ().Split (' ').Select (long.Parse).ToArray ();
				var lines = result.Error.Trim ().Split ('\n');

				Assert.InRange (TimeSpan.FromTicks (ticks[1] - ticks[0]).TotalMilliseconds, 600, 10000);
				// The five lines are two retry notices counting down 2 and 1, the Warning from
				// IgnoreError, and then the final Error with its location. Retries are off by
				// then, so that Error has no retry notice.
				Assert.Equal (5, lines.Length);
				Assert.EndsWith (" // retrying, 2", lines[0]);
				Assert.EndsWith (" // retrying, 1", lines[1]);
				Assert.StartsWith ("Warning: ", lines[2]);
				Assert.StartsWith ("Error: ", lines[3]);
				Assert.DoesNotContain ("retrying", lines[3]);
				Assert.Equal (" in " + runner.Path ("script.bat") + ", line 9", lines[4]);
			}
		}

		[Fact]
		public void OnErrorRetryOfAFailedCallGoesBackToTheCaller()
		{
			using (var runner = new BatchToolRunner ())
			{
				runner.Write ("sub.bat", "Set tries = {tries}x\nIf {tries} == x : Echo {missing}\nEcho sub done\n");
				var result = runner.Run ("Set tries = \"\"\nSet OnErrorRetry = 1\nCall sub.bat\nEcho back\n");

				Assert.Equal ("sub done\nback\n", result.Output);
			}
		}

		[Fact]
		public void VersionTestComparesTheProgramVersionPartByPart()
		{
			using (var runner = new BatchToolRunner ())
			{
				var version = AssemblyName.GetAssemblyName (BatchToolRunner.ExePath).Version;
				// Given parts are compared with the program version as numbers, so major-1.99
				// prints > and major.minor+1 prints <. The expected line shows major.minor alone
				// compares equal to the full version.
				var result = runner.Run (string.Format (
					"VersionTest {0}.{1}, a\nVersionTest {2}, b\nVersionTest {{Version}}, c\nVersionTest {3}.99, d\n" +
					"VersionTest {0}.{4}, e\nEcho {{Version}} {{a}}{{b}}{{c}}{{d}}{{e}}\n",
					version.Major, version.Minor, version.Major + 1, version.Major - 1, version.Minor + 1));

				Assert.Equal (version + " =<=><\n", result.Output);
			}
		}
	}
}

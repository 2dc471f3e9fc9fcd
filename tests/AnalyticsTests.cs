/*
 * These tests feed events through analytics parsers and check the id and parameters that come out,
 * or that the event is cancelled. Parse chains parsers the way an event's list of them is applied,
 * each seeing what the previous one produced. Math, range, value and type parsers reshape numbers,
 * and var parsers read VarManager values into the id and parameters. A value-set parser cancels
 * the event depending on a var's value.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The analytics event parsers: each rewrites or cancels an event's id and parameters.
/// </summary>
public class AnalyticsTests
{
	/// <summary>Runs an event through parsers the way an AnalyticsEventStruct lists them.</summary>
	static Dictionary<string, string> Parse(BaseEvent evt, ref string id, Dictionary<string, string> parameters, params IAnalyticsEventParser[] parsers)
	{
		// Each parser can first cancel; a cancel returns null and skips every later parser.
		// Otherwise it rewrites the id and then the parameters, and the next parser sees both
		// results.
		foreach (IAnalyticsEventParser parser in parsers)
		{
			if (parser.CancelEvent(evt, id, parameters))
				return null;
			id = parser.ParseId(evt, id);
			parameters = parser.ParseParameters(evt, parameters);
		}
		return parameters;
	}

	[Fact]
	public void NumericParsersCombineBucketCopyAndTypeTheParameters()
	{
		Harness.Reset();
		string id = "GAME_END";
		var parameters = new Dictionary<string, string> { { "score", "37" }, { "bonus", "8" } };

		// score 37 + bonus 8 gives total 45, and the two inputs are gone from the result. With
		// step 10, 45 falls in "40 - 50"; with true, the range parser keeps "total". The value
		// parser copies 45 under its KEY. The unrecognised type name "unknown" ends as DESIGN.
		parameters = Parse(new GameEvent(GameEvent.END_GAME), ref id, parameters,
			new AnalyticsEventMathParser("total", "score", "bonus", Operator.ADD),
			new AnalyticsEventRangeParser("range", "total", 10, true),
			new AnalyticsEventValueParser("total"),
			new AnalyticsEventTypeParser("unknown"));

		Assert.Equal(new Dictionary<string, string> {
			{ "total", "45" }, { "range", "40 - 50" }, { AnalyticsEventValueParser.KEY, "45" }, { AnalyticsEventTypeParser.KEY, AnalyticsEventTypeParser.DESIGN }
		}, parameters);
	}

	[Fact]
	public void RangeStartsANewBucketAtAMultipleAndClampsNegativesToTheFirst()
	{
		Harness.Reset();
		var parser = new AnalyticsEventRangeParser("range", "value", 10);

		// 40 is a multiple of 10, so it opens the bucket "40 - 50" rather than closing "30 - 40".
		// Without the keep flag, the source "value" is dropped.
		var atMultiple = parser.ParseParameters(null, new Dictionary<string, string> { { "value", "40" } });
		// -5 would fall below zero and is clamped into "0 - 10".
		var negative = parser.ParseParameters(null, new Dictionary<string, string> { { "value", "-5" } });

		Assert.Equal(new Dictionary<string, string> { { "range", "40 - 50" } }, atMultiple);
		Assert.Equal(new Dictionary<string, string> { { "range", "0 - 10" } }, negative);
	}

	[Fact]
	public void DivisionByZeroGivesZero()
	{
		Harness.Reset();
		var parameters = new Dictionary<string, string> { { "errors", "3" }, { "scenarios", "0" } };

		// 3 / 0 yields "0" rather than an error, and both operands are removed.
		parameters = new AnalyticsEventMathParser("rate", "errors", "scenarios", Operator.DIVIDE).ParseParameters(null, parameters);

		Assert.Equal(new Dictionary<string, string> { { "rate", "0" } }, parameters);
	}

	[Fact]
	public void VarParsersWriteTheVarsIntoIdAndParameters()
	{
		Harness.Reset();
		VarManager vars = Singleton<VarManager>.Instance;
		vars.RegisterVar(new VarData<int>(VarName.LEVEL, 3));
		vars.RegisterVar(new VarData<int>(VarName.SCORE, 120));
		vars.RegisterVar(new VarData<int>(VarName.HIGHSCORE, 150));
		// The delta parser is created while SCORE is 120, so after SCORE is set to 150 it reports
		// 30.
		var delta = new AnalyticsEventVarDeltaParser("scoreDelta", VarName.SCORE);
		vars.SetVar(VarName.SCORE, 150);
		string id = "GAME_END";

		// With true, the level var's value 3 is appended to the id. The comparisons give 150 >=
		// 150 is True and 150 != 120 is True. The last parser puts the event data "HIGH" in "var",
		// the SCORE var's 150 in "value", and joins them as "HIGH_150".
		var parameters = Parse(new BaseEvent(GameEvent.END_GAME, "HIGH"), ref id, new Dictionary<string, string>(),
			new AnalyticsEventVarParser("level", VarName.LEVEL, true),
			delta,
			new AnalyticsEventVarComparisonParser("best", VarName.SCORE, 150, ComparisonType.GREATER_THAN_OR_EQUAL),
			new AnalyticsEventVarComparisonParser("improved", VarName.SCORE, 120, ComparisonType.NOT_EQUAL),
			new AnalyticsEventDataVarNameParser("var", "value", "SCORE", "combined"));

		Assert.Equal("GAME_END3", id);
		Assert.Equal(new Dictionary<string, string> {
			{ "level", "3" }, { "scoreDelta", "30" }, { "best", "True" }, { "improved", "True" }, { "var", "HIGH" }, { "value", "150" }, { "combined", "HIGH_150" }
		}, parameters);
		// The delta counts from the previous event.
		vars.SetVar(VarName.SCORE, 170);
		// 170 - 150: the baseline moved to 150 when the event above was parsed.
		Assert.Equal("20", delta.ParseParameters(null, new Dictionary<string, string>())["scoreDelta"]);
	}

	[Fact]
	public void ValueSetCancelsOutsideTheSetOrInsideItWhenExcluding()
	{
		Harness.Reset();
		Singleton<VarManager>.Instance.RegisterVar(new VarData<bool>(VarName.DEBUG_MODE, true));
		string id = "GAME_START";

		// DEBUG_MODE is true, and its text "True" is in the set, so the event passes.
		var kept = Parse(null, ref id, new Dictionary<string, string>(), new AnalyticsEventVarValueSetParser(VarName.DEBUG_MODE, new[] { "True" }));
		// The third argument inverts the test: a value inside the set now cancels.
		var dropped = Parse(null, ref id, new Dictionary<string, string>(), new AnalyticsEventVarValueSetParser(VarName.DEBUG_MODE, new[] { "True" }, true));
		// "True" is not in {"False"}, so the event is cancelled.
		var notListed = Parse(null, ref id, new Dictionary<string, string>(), new AnalyticsEventVarValueSetParser(VarName.DEBUG_MODE, new[] { "False" }));

		Assert.NotNull(kept);
		Assert.Null(dropped);
		Assert.Null(notListed);
	}
}

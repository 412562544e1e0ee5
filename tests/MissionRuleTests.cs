/*
 * Drives the mission rules by raising EventManager events, then checks the manager's queries and a
 * list of lines that listeners append in the order events arrive. Build compiles the mission
 * before UserMissionData and UserMissionManager are added to the same GameObject. From then on,
 * events name objectives by their compiled ids, such as STAGE1_A for raw id A. The objective,
 * failure and timer tests each start from Build, while the CompileData and StringToEnum tests
 * build their own data or none.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The mission rules that objectives, items and timers rest on: UserMissionManager over MissionData
/// and UserMissionData, MissionTimer, MissionData.CompileData and StringToEnum.
/// </summary>
public class MissionRuleTests
{
    readonly List<string> heard = new List<string>();
    UserMissionManager missions;

    /// <summary>STAGE1 with A (two steps), B (needs A) and a failure F that takes two.</summary>
    void Build()
    {
        EngineHost.Reset();
        GameObject go = new GameObject("Missions");
        MissionData data = go.AddComponent<MissionData>();
        ObjectiveModel b = new ObjectiveModel { Id = "B" };
        // Requirement ids are compiled too, so this one becomes mission STAGE1 and objective
        // STAGE1_A, the cause printed in the failure line of the second test.
        b.Requirements.Add(new RequirementModel { MissionId = "STAGE1", ObjectiveId = "A" });
        MissionModel mission = new MissionModel { Id = "STAGE1" };
        mission.Objectives.Add(new ObjectiveModel { Id = "A", ProgressTarget = 2 });
        mission.Objectives.Add(b);
        // The mission fails on the second FailureEvent for F, not on the first.
        mission.Failures.Add(new FailureModel { Id = "F", ProgressTarget = 2 });
        data.Mission = new List<MissionModel> { mission };
        data.CompileData();
        go.AddComponent<UserMissionData>();
        missions = go.AddComponent<UserMissionManager>();
        EventManager.Instance.AddListener<ObjectiveSuccessEvent>(e => heard.Add("success " + e.ObjectiveId));
        // Only the first failure cause is printed; for B it is the unmet requirement STAGE1_A.
        EventManager.Instance.AddListener<ObjectiveFailEvent>(e => heard.Add("fail " + e.ObjectiveId + " needs " + e.FailureCauses[0].TaskId));
        EventManager.Instance.AddListener<MissionEvent>(e => heard.Add("mission " + e.MissionStatus));
    }

    /// <summary>
    /// With onlyNotify true the objective is notified without counting; with false one step of
    /// progress is counted, as the first test traces.
    /// </summary>
    static void Send(string objective, bool onlyNotify)
    {
        EventManager.Instance.TriggerEvent(new ObjectiveEvent("STAGE1", objective, onlyNotify));
    }

    [Fact]
    public void AnObjectiveCountsOnlyOnceStartedAndSucceedsAtItsTarget()
    {
        Build();
        Send("STAGE1_A", false);
        // A counted send before any notify counts nothing, so even the naive check is still false.
        Assert.False(missions.CheckNaiveObjective("STAGE1", "STAGE1_A"));

        Send("STAGE1_A", true);
        Send("STAGE1_A", true);
        Assert.True(missions.CheckNaiveObjective("STAGE1", "STAGE1_A"));
        Send("STAGE1_A", false);
        // First counted send after notifying: progress 1 of the target 2, not yet obtained and no
        // event.
        Assert.False(missions.CheckObjective("STAGE1", "STAGE1_A"));
        Assert.Empty(heard);

        Send("STAGE1_A", false);
        // The second counted send reaches the target of 2; a further send still leaves exactly one
        // success line, so success is reported once.
        Assert.True(missions.CheckObjective("STAGE1", "STAGE1_A"));
        Send("STAGE1_A", false);
        Assert.Equal(new[] { "success STAGE1_A" }, heard);
    }

    [Fact]
    public void AMissingRequirementFailsTheStepAndTheMissionSucceedsWhenAllAreObtained()
    {
        Build();
        Send("STAGE1_B", true);
        Send("STAGE1_B", false);
        Assert.Equal(new[] { "fail STAGE1_B needs STAGE1_A" }, heard);
        Assert.False(missions.CheckObjective("STAGE1", "STAGE1_B"));

        // Raising the success event directly marks A obtained, so the manager acts on the same
        // event type it raises.
        EventManager.Instance.TriggerEvent(new ObjectiveSuccessEvent("STAGE1", "STAGE1_A"));
        Assert.True(missions.CheckObjective("STAGE1", "STAGE1_A"));
        heard.Clear();
        Send("STAGE1_B", false);
        // B now succeeds in one counted send, and with both objectives obtained the mission
        // success follows, in that order.
        Assert.Equal(new[] { "success STAGE1_B", "mission SUCCESS" }, heard);
    }

    [Fact]
    public void FailuresCountToTheirTargetThenTheMissionFails()
    {
        Build();
        Send("STAGE1_A", true);
        EventManager.Instance.TriggerEvent(new FailureEvent("STAGE1", "STAGE1_F"));
        Assert.Empty(heard);
        // The second failure reaches F's target of 2 and fails the mission without any objective
        // line.
        EventManager.Instance.TriggerEvent(new FailureEvent("STAGE1", "STAGE1_F"));
        Assert.Equal(new[] { "mission FAILED" }, heard);
    }

    [Fact]
    public void MissionTimerWaitsItsDelayPausesResumesAndStops()
    {
        Build();
        Send("STAGE1_A", true);
        Send("STAGE1_A", false);
        GameObject go = new GameObject("Timer");
        MissionTimer timer = go.AddComponent<MissionTimer>();
        timer.MissionId = "STAGE1";
        timer.ObjectiveId = "STAGE1_A";
        EngineHost.Step(0f);
        EventManager.Instance.TriggerEvent(new MissionTimerStartEvent(MissionTimer.TimerType.OBJECTIVE, "STAGE1", "STAGE1_A", 1f, 2f));
        // Play.Frames steps RoundToInt(seconds * 60) frames of 1/60 s, so 2.5 s is 150 frames.
        // Nothing fires in 2.5 s of running or 5 s of pause, and 0.6 s after resuming the success
        // arrives.
        Play.Frames(2.5f);
        EventManager.Instance.TriggerEvent(new MissionTimerPauseEvent());
        Play.Frames(5f);
        Assert.Empty(heard);
        EventManager.Instance.TriggerEvent(new MissionTimerResumeEvent("STAGE1", "STAGE1_A"));
        Play.Frames(0.6f);
        Assert.Equal(new[] { "success STAGE1_A" }, heard);

        EventManager.Instance.TriggerEvent(new MissionTimerStartEvent(MissionTimer.TimerType.FAILURE, "STAGE1", "STAGE1_A", 1f, 0f));
        Play.Frames(0.5f);
        // Stopped after 0.5 s, the failure timer raises nothing in the next 2 s and stops ticking,
        // so the only line stays the earlier success.
        EventManager.Instance.TriggerEvent(new MissionTimerStopEvent());
        Play.Frames(2f);
        Assert.False(timer.Ticking);
        Assert.Single(heard);
    }

    [Fact]
    public void CompileDataUpperCasesAndPrefixesIdsOnce()
    {
        EngineHost.Reset();
        MissionData data = new GameObject("Data").AddComponent<MissionData>();
        MissionModel mission = new MissionModel { Id = "m1" };
        ObjectiveModel objective = new ObjectiveModel { Id = "a" };
        objective.Requirements.Add(new RequirementModel { MissionId = "m2", ObjectiveId = "b" });
        mission.Objectives.Add(objective);
        // This id already carries the mission id in lower case; it becomes M1_C, not M1_M1_C.
        mission.Objectives.Add(new ObjectiveModel { Id = "m1_c" });
        mission.Failures.Add(new FailureModel { Id = "f" });
        MissionModel single = new MissionModel { Id = "s" };
        single.Objectives.Add(new ObjectiveModel { Id = "t" });
        data.Mission = new List<MissionModel> { mission, single };

        data.CompileData();

        Assert.Equal("M1", mission.Id);
        Assert.Equal("M1_A", mission.Objectives[0].Id);
        Assert.Equal("M1_C", mission.Objectives[1].Id);
        // Requirement objectives take their requirement's own mission id, M2, even though no
        // mission M2 is in the list.
        Assert.Equal("M2_B", objective.Requirements[0].ObjectiveId);
        Assert.Equal("M1_F", mission.Failures[0].Id);
        Assert.Equal("S_T", single.Objectives[0].Id);
        Assert.Same(objective, data.GetObjectiveModel("M1", "M1_A"));
    }

    [Fact]
    public void StringToEnumWritesEnumSourceAndRefusesDuplicates()
    {
        string source = StringToEnum.Convert("OBJECTIVES", new List<string> { "A", "B" }, "S_", "NONE");
        Assert.StartsWith("public enum OBJECTIVES{\n\tNONE = ", source);
        // Each item gets the prefix and its string hash code as value; the expected text computes
        // the hash in the same process, since string hash codes can differ between runs.
        Assert.Contains("\tS_A = " + "A".GetHashCode() + ",\n\tS_B = ", source);
        Assert.EndsWith("}\n", source);
        // A repeated item makes Convert return an empty string instead of enum source.
        Assert.Equal(string.Empty, StringToEnum.Convert("OBJECTIVES", new List<string> { "A", "B", "A" }));
    }
}

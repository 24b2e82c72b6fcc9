/*
 * Checks TimeManager's server clock against frames stepped at a fixed half-second delta.
 */
using System;
using Core.Manager;
using UnityEngine;
using Xunit;

public class TimeManagerTests : EngineFixture
{
    [Fact]
    public void ServerTimeAdvancesWithFrames()
    {
        FrameLoop.deltaTime = 0.5f;
        FrameLoop.Run(2);
        TimeManager tm = TimeManager.instance;
        tm.SetStartupTime(1000900);
        // Only the five frames after SetStartupTime count: 1000900 + 5 × 500 = 1003400 ms, which
        // is 1003 s, or 16 min 43.4 s after the epoch.
        FrameLoop.Run(5);

        Assert.Equal(1000900, tm.startupTime);
        Assert.Equal(1003400, tm.nowMillisecond);
        Assert.Equal(1003, tm.nowSecond);
        Assert.Equal(3, tm.GetNowSecondSince(tm.nowMillisecond - 3999));
        Assert.Equal(100, tm.GetMillisecondSinceStartup(1001000));
        Assert.Equal(new DateTime(1970, 1, 1, 0, 16, 43, 400, DateTimeKind.Utc), tm.GetServerDateTime().ToUniversalTime());
        Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 1, DateTimeKind.Utc), tm.GetDateTime(1000).ToUniversalTime());
    }
}

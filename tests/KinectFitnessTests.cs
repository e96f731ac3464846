/*
 * Exercises per-user body profiles, live fitness tracking by tracking id, and stored session
 * summaries. Tracking started for an id uses the body profile of the user index given with it, so
 * the levels depend on the weight set earlier. Timings are checked in ranges because the session
 * runs on the real clock.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

/// Body profiles, activity tracking and summaries; each test keeps to users of its own.
public class KinectFitnessTests
{
  [Fact]
  public void BodyProfileIsKeptPerUser()
  {
    float height, weight;
    UInt16 yearOfBirth;
    KinectGender gender;
    Assert.True( KinectFitness.SetBodyProfileRecord( 1, 1.8f, 80, 1990, KinectGender.Female ) );
    Assert.True( KinectFitness.GetBodyProfileRecord( 1, out height, out weight, out yearOfBirth, out gender ) );
    Assert.Equal( new object[]{ 1.8f, 80f, (UInt16)1990, KinectGender.Female }, new object[]{ height, weight, yearOfBirth, gender } );
    // User 3 has no profile in any test, so the call fails and zeroes its outputs.
    Assert.False( KinectFitness.GetBodyProfileRecord( 3, out height, out weight, out yearOfBirth, out gender ) );
    Assert.Equal( 0f, weight );
  }  // BodyProfileIsKeptPerUser()

  [Fact]
  public void LevelsFollowTheTrackedSessionAndTheProfileWeight()
  {
    float met;
    UInt32 durationMS, joules;
    KinectFitness.SetBodyProfileRecord( 2, 1.7f, 100, 1980, KinectGender.Male );
    // There are no levels before tracking starts, and a second Start for the same id is refused.
    Assert.False( KinectFitness.GetFitnessLevels( 10, out met, out durationMS, out joules ) );
    Assert.True( KinectFitness.Start( 10, 2 ) );
    Assert.False( KinectFitness.Start( 10, 2 ) );
    Thread.Sleep( 200 );
    Assert.True( KinectFitness.GetFitnessLevels( 10, out met, out durationMS, out joules ) );
    Assert.Equal( 1f, met );
    Assert.InRange( durationMS, 200u, 2000u );
    // One MET burns one kcal per kg per hour. For 100 kg over 200 ms that is 100*200/3.6e6 =
    // 0.0056 kcal, and times 4184 it is 23.2 J. The ±1 covers rounding to whole joules.
    double expected = 100 * durationMS / 3.6e6 * 4184;
    Assert.InRange( joules, expected - 1, expected + 1 );
    Assert.True( KinectFitness.Stop( 10 ) );
    Assert.False( KinectFitness.GetFitnessLevels( 10, out met, out durationMS, out joules ) );
    Assert.False( KinectFitness.Stop( 10 ) );
  }  // LevelsFollowTheTrackedSessionAndTheProfileWeight()

  [Fact]
  public void SummariesGiveTheLatestSessionInLocalTime()
  {
    DateTime time, titleTime;
    float met;
    UInt32 durationSec, joules;
    // With no session the time comes back as DateTime.MinValue.
    Assert.False( KinectFitness.GetOverallSummary( 3, out time, out met, out durationSec, out joules ) );
    Assert.Equal( DateTime.MinValue, time );
    DateTime before = DateTime.Now;
    KinectFitness.Start( 20, 0 );
    KinectFitness.Stop( 20 );
    DateTime after = DateTime.Now;
    Assert.True( KinectFitness.GetOverallSummary( 0, out time, out met, out durationSec, out joules ) );
    // The summary time falls between two DateTime.Now readings, so it is given in local time.
    Assert.InRange( time, before, after );
    Assert.True( KinectFitness.GetCurrentTitleSummary( 0, out titleTime, out met, out durationSec, out joules ) );
    Assert.Equal( time, titleTime );
  }  // SummariesGiveTheLatestSessionInLocalTime()
};  // class KinectFitnessTests

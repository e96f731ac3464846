using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// Microphone capture and speech recognition.
public class KinectAudioSpeechTests
{
  [Fact]
  public void MicrophoneHandsOnSoundWhileCapturing()
  {
    KinectCore.Start( KinectSyncMode.Async );
    List<float[]> heard = new List<float[]>();
    KinectAudio.MicDataDelegate onMic = heard.Add;
    KinectAudio.OnMicData += onMic;
    Assert.True( KinectAudio.Start( KinectAudioType.Raw ) );
    StandIn.standin_sound( new float[]{ 0.5f, -0.25f }, 2 );
    KinectAudio.Stop();
    // This sound is fed after Stop, so Assert.Single below fails if capture keeps delivering
    // buffers.
    StandIn.standin_sound( new float[]{ 1 }, 1 );
    KinectAudio.OnMicData -= onMic;
    Assert.Equal( new float[]{ 0.5f, -0.25f }, Assert.Single( heard ) );
  }  // MicrophoneHandsOnSoundWhileCapturing()

  [Fact]
  public void SpeechRecognizesPhrasesOfLoadedGrammars()
  {
    string grammar = Path.GetTempFileName();
    File.WriteAllText( grammar, "<grammar><item>jump</item><item>duck</item></grammar>" );
    List<string> heard = new List<string>();
    // The lambdas are kept in locals because -= needs the same delegate, and a freshly written
    // lambda would not remove them.
    KinectSpeech.RecognitionEvent onEvent = id => heard.Add( "event " + id );
    KinectSpeech.RecognitionPhrase onPhrase = ( phrase, confidence ) => heard.Add( phrase + " " + confidence );
    KinectSpeech.OnRecognitionEvent += onEvent;
    KinectSpeech.OnRecognitionPhrase += onPhrase;
    Assert.True( KinectSpeech.SetEnabled( true ) );
    Assert.True( KinectSpeech.SetStarted( true ) );
    Assert.True( KinectSpeech.SetLanguage( KinectSpeechLanguage.EnglishUS ) );
    KinectSpeech.SetMinimumConfidenceLevel( 0.5f );
    Assert.True( KinectSpeech.LoadGrammarFile( grammar, 3 ) );
    // A missing file returns false and adds no grammar event, so only id 3 appears in the expected
    // list.
    Assert.False( KinectSpeech.LoadGrammarFile( grammar + ".missing", 4 ) );
    KinectSpeech.Emulate( "jump", 0 );
    // "run" is not an item of the grammar, so nothing is expected from it.
    KinectSpeech.Emulate( "run", 0 );
    // 1.5 is above the confidence of 1 that "jump" reports, so this "duck" is dropped.
    KinectSpeech.SetMinimumConfidenceLevel( 1.5f );
    KinectSpeech.Emulate( "duck", 0 );
    KinectSpeech.SetMinimumConfidenceLevel( 0.5f );
    KinectSpeech.SetStarted( false );
    // A stopped recognizer hears nothing, and once speech is disabled, starting it again fails.
    KinectSpeech.Emulate( "duck", 0 );
    KinectSpeech.SetEnabled( false );
    Assert.False( KinectSpeech.SetStarted( true ) );
    KinectSpeech.OnRecognitionEvent -= onEvent;
    KinectSpeech.OnRecognitionPhrase -= onPhrase;
    Assert.Equal( new[]{ "event 3", "jump 1" }, heard );
  }  // SpeechRecognizesPhrasesOfLoadedGrammars()
};  // class KinectAudioSpeechTests

/*
 * Drives the speech recognizer through runtime-implemented calls: enabling and starting it,
 * picking its language, loading grammar files under numeric IDs, setting a confidence threshold
 * and emulating input from text. Results are delivered by the private RecognitionEventResult and
 * RecognitionPhraseResult methods, which forward to two public static delegate fields and do
 * nothing when no delegate is set.
 */
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
/// Language of the speech recognizer.
public enum KinectSpeechLanguage
{
  /// <summary>
  /// The only language value, and the zero value of the enum.
  /// </summary>
  EnglishUS,
};  // enum KinectSpeechLanguage

/// class KinectSpeech
public sealed class KinectSpeech
{
  /// Constructor.
  internal KinectSpeech()
  {
  }  // KinectSpeech()

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool SetEnabled( bool enabled );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool SetStarted( bool start );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool SetLanguage( KinectSpeechLanguage lang );

  /// <summary>
  /// The grammar ID is chosen by the caller; this wrapper does not check it against IDs already
  /// loaded.
  /// </summary>
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool LoadGrammarFile( string grammarFile, UInt32 grammarID );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static void Emulate( string text, UInt32 options );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static void SetMinimumConfidenceLevel( float level );

  /// Delegate used for recognition events.
  public delegate void RecognitionEvent( UInt32 eventID );

  /// Event triggered when the speech engine recognizes speech.
  public static RecognitionEvent OnRecognitionEvent;

  private static void RecognitionEventResult( UInt32 eventID )
  {
    if ( KinectSpeech.OnRecognitionEvent != null )
    {
      KinectSpeech.OnRecognitionEvent( eventID );
    }
  }  // KinectSpeech.RecognitionEventResult

  // Phrase spotted event
  public delegate void RecognitionPhrase( string phrase, float confidence );

  /// <summary>
  /// A public field rather than an event, so any code can replace every subscriber by assigning
  /// with = or invoke it directly.
  /// </summary>
  public static RecognitionPhrase OnRecognitionPhrase;

  /// <summary>
  /// Forwards the phrase and its confidence unchanged; no comparison against the level from
  /// SetMinimumConfidenceLevel happens here.
  /// </summary>
  private static void RecognitionPhraseResult( string phrase, float confidence )
  {
    if ( KinectSpeech.OnRecognitionPhrase != null )
    {
      KinectSpeech.OnRecognitionPhrase( phrase, confidence );
    }
  }  // KinectSpeech.RecognitionPhraseResult
};  // class KinectSpeech
}  // namespace UnityEngine

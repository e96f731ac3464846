/* A plain stand-in for the native engine and its devices; it is not the engine.
 * It embeds Mono, registers every internal call of src/ with a small stand-in of the depth
 * sensor and of the avatar system, and runs an assembly's Main. It raises events as the engine
 * does, by calling the private static callbacks of UnityEngine by name. The standin_ functions
 * that are not static are the input of the person and room in front of the sensor: a script
 * reaches them with [DllImport( "__Internal" )].
 * Usage: bin/engine ASSEMBLY [ARGS...] */
#include <math.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <mono/jit/jit.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/mono-config.h>
#include <mono/metadata/object.h>

/* ---- Helpers ---- */

static MonoClass *standin_class( const char *name )
{
  return mono_class_from_name( mono_image_loaded( "UnityEngine" ), "UnityEngine", name );
}

/* Calls the private static callback NAME of class CLS with N arguments. */
static void standin_raise( const char *cls, const char *name, int n, void **args )
{
  MonoObject *exc = NULL;
  mono_runtime_invoke( mono_class_get_method_from_name( standin_class( cls ), name, n ), NULL, args, &exc );
  if ( exc )
    mono_print_unhandled_exception( exc );
}

static MonoObject *standin_new( const char *cls )
{
  MonoObject *o = mono_object_new( mono_domain_get(), standin_class( cls ) );
  mono_runtime_object_init( o );
  return o;
}

/* Reads the handle field FIELD of an object; TAKE zeroes it, so that a second Dispose does nothing. */
static void *standin_handle( MonoObject *self, const char *field, int take )
{
  MonoClassField *f = mono_class_get_field_from_name( mono_object_get_class( self ), field );
  void *h = NULL, *zero = NULL;
  mono_field_get_value( self, f, &h );
  if ( take )
    mono_field_set_value( self, f, &zero );
  return h;
}

/* The whole file at PATH, NUL-terminated, or NULL when it can't be read. */
static char *standin_read( MonoString *path, long *size )
{
  char *name = mono_string_to_utf8( path ), *text = NULL;
  FILE *f = fopen( name, "rb" );
  mono_free( name );
  if ( !f )
    return NULL;
  fseek( f, 0, SEEK_END );
  *size = ftell( f );
  rewind( f );
  text = calloc( 1, *size + 1 );
  fread( text, 1, *size, f );
  fclose( f );
  return text;
}

static double standin_ms( void )
{
  struct timespec t;
  clock_gettime( CLOCK_MONOTONIC, &t );
  return t.tv_sec * 1e3 + t.tv_nsec / 1e6;
}

/* Now as a FILETIME: 100-nanosecond intervals since 1601, UTC. */
static uint64_t standin_filetime( void )
{
  struct timespec t;
  clock_gettime( CLOCK_REALTIME, &t );
  return ( t.tv_sec + 11644473600ull ) * 10000000 + t.tv_nsec / 100;
}

/* ---- KinectCore ---- */

static int started;
static double last_frame, pause_delay_end;

static uint32_t standin_KinectCore_GetSensorStatus( void )
{
  return 0;
}

static void standin_KinectCore_Start( int syncMode )
{
  started = 1;
  last_frame = standin_ms();
}

static MonoBoolean standin_KinectCore_IsInitialized( void )
{
  return started;
}

static MonoBoolean standin_KinectCore_ShowTroubleshooterUI( void )
{
  printf( "stand-in: the sensor troubleshooter screen is shown\n" );
  return 1;
}

static uint32_t standin_KinectCore_GetMillisecondsPassedSinceLastSkeletonUpdate( void )
{
  return standin_ms() - last_frame;
}

static void standin_KinectCore_DelayPauseGesture( uint32_t milliseconds )
{
  pause_delay_end = standin_ms() + milliseconds;
}

void standin_pause( uint32_t trackingId )
{
  void *args[] = { &trackingId };
  if ( standin_ms() >= pause_delay_end )
    standin_raise( "KinectCore", "TriggerOnPauseGesture", 1, args );
}

void standin_bind( uint32_t userIndex )
{
  void *args[] = { &userIndex };
  standin_raise( "KinectCore", "TriggerOnNuiBindingChanged", 1, args );
}

/* ---- KinectImageStream ---- */

static int stream_open[ 2 ];

static void *standin_KinectImageStream_Create_INTERNAL( int type )
{
  int *stream;
  if ( !started || stream_open[ type ] )
    return NULL;
  stream_open[ type ] = 1;
  stream = malloc( sizeof *stream );
  *stream = type;
  return stream;
}

static int standin_KinectImageStream_get_Resolution( MonoObject *self )
{
  /* Colour (0) is 640x480 (1), depth (1) is 320x240 (0). */
  return *(int *)standin_handle( self, "m_stream", 0 ) == 0;
}

static MonoObject *standin_KinectImageStream_GetTexture_INTERNAL( MonoObject *self )
{
  return standin_new( "Texture" );
}

static void standin_KinectImageStream_Dispose( MonoObject *self )
{
  int *stream = standin_handle( self, "m_stream", 1 );
  if ( stream )
    stream_open[ *stream ] = 0;
  free( stream );
}

/* ---- KinectAudio ---- */

static int capturing;

static MonoBoolean standin_KinectAudio_Start( int audioType )
{
  capturing = started;
  return capturing;
}

static void standin_KinectAudio_Stop( void )
{
  capturing = 0;
}

void standin_sound( const float *samples, int count )
{
  MonoArray *data;
  void *args[ 1 ];
  if ( !capturing )
    return;
  data = mono_array_new( mono_domain_get(), mono_get_single_class(), count );
  memcpy( mono_array_addr( data, float, 0 ), samples, count * sizeof( float ) );
  args[ 0 ] = data;
  standin_raise( "KinectAudio", "TriggerOnMicData", 1, args );
}

/* ---- KinectSpeech ---- */

static int speech_enabled, speech_started, speech_language;
static float speech_minimum;
static struct { uint32_t id; char *text; } grammars[ 8 ];

static MonoBoolean standin_KinectSpeech_SetEnabled( MonoBoolean enabled )
{
  speech_enabled = enabled;
  return 1;
}

static MonoBoolean standin_KinectSpeech_SetStarted( MonoBoolean start )
{
  if ( start && !speech_enabled )
    return 0;
  speech_started = start;
  return 1;
}

static MonoBoolean standin_KinectSpeech_SetLanguage( int lang )
{
  speech_language = lang;
  return 1;
}

static void standin_KinectSpeech_SetMinimumConfidenceLevel( float level )
{
  speech_minimum = level;
}

static MonoBoolean standin_KinectSpeech_LoadGrammarFile( MonoString *grammarFile, uint32_t grammarID )
{
  long size;
  char *text = standin_read( grammarFile, &size );
  int i = 0;
  while ( i < 7 && grammars[ i ].text && grammars[ i ].id != grammarID )
    i++;
  if ( !text )
    return 0;
  free( grammars[ i ].text );
  grammars[ i ].id = grammarID;
  grammars[ i ].text = text;
  return 1;
}

/* The player says TEXT, which the recognizer hears with a confidence of 1. */
static void standin_KinectSpeech_Emulate( MonoString *text, uint32_t options )
{
  float confidence = 1.0f;
  void *event[] = { NULL }, *spotted[] = { text, &confidence };
  char *phrase;
  int i;
  if ( !speech_enabled || !speech_started || confidence < speech_minimum )
    return;
  phrase = mono_string_to_utf8( text );
  for ( i = 0; i < 8; i++ )
  {
    if ( grammars[ i ].text && strstr( grammars[ i ].text, phrase ) )
    {
      event[ 0 ] = &grammars[ i ].id;
      standin_raise( "KinectSpeech", "RecognitionEventResult", 1, event );
      standin_raise( "KinectSpeech", "RecognitionPhraseResult", 2, spotted );
      break;
    }
  }
  mono_free( phrase );
}

/* ---- KinectFitness ---- */

/* Four users; the player is tracked while standing still, at 1 MET. */
static struct { float height, weight; uint16_t yearOfBirth; int gender, set; } profiles[ 4 ];
static struct { uint32_t trackingID, userIndex, live; double start; uint64_t filetime; } sessions[ 8 ];
static struct { uint64_t time; double ms, joules; } summaries[ 4 ];

static MonoBoolean standin_KinectFitness_SetBodyProfileRecord( uint32_t userIndex, float height, float weight, uint16_t yearOfBirth, int gender )
{
  userIndex &= 3;
  profiles[ userIndex ].height = height;
  profiles[ userIndex ].weight = weight;
  profiles[ userIndex ].yearOfBirth = yearOfBirth;
  profiles[ userIndex ].gender = gender;
  profiles[ userIndex ].set = 1;
  return 1;
}

static MonoBoolean standin_KinectFitness_GetBodyProfileRecord( uint32_t userIndex, float *height, float *weight, uint16_t *yearOfBirth, int *gender )
{
  userIndex &= 3;
  *height = profiles[ userIndex ].height;
  *weight = profiles[ userIndex ].weight;
  *yearOfBirth = profiles[ userIndex ].yearOfBirth;
  *gender = profiles[ userIndex ].gender;
  return profiles[ userIndex ].set;
}

static int standin_session( uint32_t trackingID )
{
  int i;
  for ( i = 0; i < 8; i++ )
    if ( sessions[ i ].live && sessions[ i ].trackingID == trackingID )
      return i;
  return -1;
}

/* Joules burnt at 1 MET over MS milliseconds: MET x kg x hours x 4184. */
static double standin_joules( int session, double ms )
{
  int user = sessions[ session ].userIndex & 3;
  return 1.0 * ( profiles[ user ].set ? profiles[ user ].weight : 70 ) * ms / 3.6e6 * 4184;
}

static MonoBoolean standin_KinectFitness_Start( uint32_t trackingID, uint32_t userIndex )
{
  int i = 0;
  if ( standin_session( trackingID ) >= 0 )
    return 0;
  while ( i < 7 && sessions[ i ].live )
    i++;
  sessions[ i ].trackingID = trackingID;
  sessions[ i ].userIndex = userIndex;
  sessions[ i ].live = 1;
  sessions[ i ].start = standin_ms();
  sessions[ i ].filetime = standin_filetime();
  return 1;
}

static MonoBoolean standin_KinectFitness_GetFitnessLevels( uint32_t trackingID, float *averageMET, uint32_t *durationMS, uint32_t *joules )
{
  int i = standin_session( trackingID );
  double ms = i < 0 ? 0 : standin_ms() - sessions[ i ].start;
  *averageMET = i < 0 ? 0 : 1;
  *durationMS = ms;
  *joules = i < 0 ? 0 : standin_joules( i, ms );
  return i >= 0;
}

static MonoBoolean standin_KinectFitness_Stop( uint32_t trackingID )
{
  int i = standin_session( trackingID ), user;
  double ms;
  if ( i < 0 )
    return 0;
  user = sessions[ i ].userIndex & 3;
  ms = standin_ms() - sessions[ i ].start;
  summaries[ user ].time = sessions[ i ].filetime;
  summaries[ user ].ms += ms;
  summaries[ user ].joules += standin_joules( i, ms );
  sessions[ i ].live = 0;
  return 1;
}

/* Serves both the overall and the current title's summary: the stand-in runs one title. */
static MonoBoolean standin_KinectFitness_GetOverallSummary_INTERNAL( uint32_t userIndex, uint64_t *time, float *averageMET, uint32_t *durationSec, uint32_t *joules )
{
  userIndex &= 3;
  *time = summaries[ userIndex ].time;
  *averageMET = *time ? 1 : 0;
  *durationSec = summaries[ userIndex ].ms / 1e3;
  *joules = summaries[ userIndex ].joules;
  return *time != 0;
}

static void standin_KinectFitness_ShowBodyProfileUI( uint32_t userIndex )
{
  printf( "stand-in: the body profile screen is shown for user %u\n", userIndex );
}

static void standin_KinectFitness_ShowPrivacySettingsUI( uint32_t userIndex )
{
  printf( "stand-in: the privacy settings screen is shown for user %u\n", userIndex );
}

/* ---- KinectGesture ---- */

static int gesture_running;
static uint32_t gesture_signature, gesture_enabled, gesture_skeletons[ 2 ], gesture_preprocess;
static void *gesture_frame;
static uint32_t gesture_size;

static MonoBoolean standin_KinectGesture_Load_INTERNAL( MonoString *visualDbPath, MonoArray *digest )
{
  long size = 0;
  char *data = standin_read( visualDbPath, &size );
  free( data );
  return size > 0 && digest && mono_array_length( digest ) > 0;
}

static void standin_KinectGesture_Start_INTERNAL( uint32_t signature, uint32_t dataSize )
{
  free( gesture_frame );
  gesture_frame = malloc( dataSize );
  gesture_size = dataSize;
  gesture_signature = signature;
  gesture_running = 1;
}

static void standin_KinectGesture_Stop_INTERNAL( void )
{
  gesture_running = 0;
}

static MonoBoolean standin_KinectGesture_Enable( uint32_t gestureId, MonoBoolean enabled )
{
  if ( gesture_running )
    gesture_enabled = enabled ? gesture_enabled | 1u << ( gestureId & 31 ) : gesture_enabled & ~( 1u << ( gestureId & 31 ) );
  return gesture_running;
}

static void standin_KinectGesture_SetActiveSkeletons( uint32_t trackingId1, uint32_t trackingId2 )
{
  gesture_skeletons[ 0 ] = trackingId1;
  gesture_skeletons[ 1 ] = trackingId2;
}

static void standin_KinectGesture_SetPreprocessFlags( uint32_t flag )
{
  gesture_preprocess = flag;
}

/* ---- KinectWave ---- */

/* Native layout of KinectWavePlayerState. */
typedef struct { float leftProgress; int leftToLeft; float rightProgress; int rightToLeft; uint32_t trackingId; } StandinWave;
static StandinWave waves[ 2 ];
static int wave_enabled;

void standin_wave( int slot, uint32_t trackingId, float leftProgress, int leftToLeft, float rightProgress, int rightToLeft )
{
  StandinWave wave = { leftProgress, leftToLeft != 0, rightProgress, rightToLeft != 0, trackingId };
  waves[ ( slot - 1 ) & 1 ] = wave;
}

static MonoBoolean standin_KinectWave_SetEnabled( MonoBoolean enabled )
{
  wave_enabled = enabled;
  return 1;
}

static MonoBoolean standin_KinectWave_GetState( StandinWave *tracked1, StandinWave *tracked2 )
{
  if ( !wave_enabled )
    return 0;
  *tracked1 = waves[ 0 ];
  *tracked2 = waves[ 1 ];
  return 1;
}

static MonoBoolean standin_KinectWave_GetGestureOwnerProgress( uint32_t *trackingId, float *progress )
{
  int i;
  *trackingId = 0;
  *progress = 0;
  for ( i = 0; wave_enabled && i < 2; i++ )
  {
    float best = fmaxf( waves[ i ].leftProgress, waves[ i ].rightProgress );
    if ( best > *progress )
    {
      *progress = best;
      *trackingId = waves[ i ].trackingId;
    }
  }
  return *progress > 0;
}

/* ---- KinectHandles ---- */

typedef struct { float smoothing, sensitivity; } StandinTuning;
#define TUNING_DEFAULT { 0.5f, 1.0f }
static const StandinTuning tuning_default = TUNING_DEFAULT;
static StandinTuning tuning = TUNING_DEFAULT;
static int handles_started;
static uint32_t handles_skeleton;
static float arms[ 2 ][ 8 ];

static MonoBoolean standin_KinectHandles_Start( void )
{
  handles_started = started;
  return handles_started;
}

static void standin_KinectHandles_SetSkeletonIndex( uint32_t index )
{
  handles_skeleton = index;
}

static void *standin_KinectHandles_GetArmsPtr( void )
{
  return handles_started ? arms : NULL;
}

static MonoBoolean standin_KinectHandles_GlobalGetDefaultTuningParam( StandinTuning *globalParams )
{
  *globalParams = tuning_default;
  return 1;
}

static MonoBoolean standin_KinectHandles_GlobalGetTuningParams( StandinTuning *globalParams )
{
  *globalParams = tuning;
  return 1;
}

static MonoBoolean standin_KinectHandles_GlobalSetTuningParams( StandinTuning globalParams )
{
  tuning = globalParams;
  return 1;
}

/* ---- X360Avatars ---- */

/* The stand-in avatar: a chain of 4 bones, 2 batches and 2 textures of one layer. */
typedef struct { float x, y, z; } StandinVector3;
typedef struct { float x, y, z, w; } StandinVector4;
typedef struct { int bodyType, colorCount; unsigned char colors[ 16 ][ 4 ]; } StandinModel;
typedef struct { float time, speed; int playMode; } StandinCursor;
/* Each bone stands 0.25 up the y axis from its parent; this is also the model's skeleton. */
static const float bone_heights[ 4 ] = { 0, 0.25f, 0.25f, 0.25f };
static int nui_mapper;
static StandinModel *pending_model;
static char *pending_assets;

static MonoBoolean standin_X360Avatars_IsIdle( void )
{
  return !pending_model;
}

/* Makes a request pending: a model of BODYTYPE, with the assets and colours given. */
static MonoBoolean standin_request( int bodyType, MonoString *customAssetPath, MonoArray *customColors )
{
  long size;
  char *assets = NULL;
  if ( customAssetPath && !( assets = standin_read( customAssetPath, &size ) ) )
    return 0;
  pending_model = calloc( 1, sizeof *pending_model );
  pending_model->bodyType = bodyType;
  if ( customColors )
  {
    pending_model->colorCount = mono_array_length( customColors ) < 16 ? mono_array_length( customColors ) : 16;
    memcpy( pending_model->colors, mono_array_addr( customColors, char, 0 ), 4 * pending_model->colorCount );
  }
  pending_assets = assets;
  return 1;
}

static MonoBoolean standin_X360Avatars_RequestLocalUserAvatar_INTERNAL( uint32_t userIndex, MonoString *customAssetPath, MonoArray *customColors )
{
  return standin_request( 0, customAssetPath, customColors );
}

static MonoBoolean standin_X360Avatars_RequestRandomAvatar_INTERNAL( int bodyType, MonoString *customAssetPath, MonoArray *customColors )
{
  return standin_request( bodyType, customAssetPath, customColors );
}

static MonoBoolean standin_X360Avatars_RequestCustomAvatar_INTERNAL( void *metaData )
{
  return metaData && standin_request( 0, NULL, NULL );
}

/* Completes the pending request, if any, and hands the model to the callback. */
static void standin_X360Avatars_DebugWaitForRequestToComplete( void )
{
  void *model = pending_model, *assets = pending_assets, *args[] = { &model, &assets };
  if ( !model )
    return;
  pending_model = NULL;
  standin_raise( "X360Avatars", "TriggerOnAvatarLoaded", 2, args );
}

void standin_avatar_changed( uint32_t playerIndex )
{
  void *args[] = { &playerIndex };
  standin_raise( "X360Avatars", "TriggerOnAvatarChanged", 1, args );
}

/* ---- X360AvatarAnimation, X360AvatarPose, X360AvatarAnimCursor ---- */

/* An animation is its duration in seconds. */
static float *standin_X360AvatarAnimation_LoadStock_INTERNAL( int animId )
{
  float *duration = malloc( sizeof *duration );
  *duration = 1 + animId;
  return duration;
}

/* Serves X360Avatars.LoadAnimationFromBuffer too. */
static float *standin_X360AvatarAnimation_LoadBuffer_INTERNAL( void *buffer, uint32_t size )
{
  return buffer && size ? standin_X360AvatarAnimation_LoadStock_INTERNAL( 0 ) : NULL;
}

static int standin_X360AvatarAnimation_GetStatus( MonoObject *self )
{
  return 1;  /* X360AvatarLoadStatus.Loaded */
}

static float standin_X360AvatarAnimation_Duration( MonoObject *self )
{
  return *(float *)standin_handle( self, "m_anim", 0 );
}

static void standin_X360AvatarAnimation_Dispose( MonoObject *self )
{
  free( standin_handle( self, "m_anim", 1 ) );
}

/* A pose is one value a bone. */
static float *standin_X360AvatarPose_CreatePose_INTERNAL( void )
{
  return calloc( 4, sizeof( float ) );
}

static void standin_X360AvatarPose_Dispose_INTERNAL( float *pose )
{
  free( pose );
}

static StandinCursor *standin_X360AvatarAnimCursor_CreateCursor_INTERNAL( float *animPtr, float speed, int playMode )
{
  StandinCursor *cursor = malloc( sizeof *cursor );
  cursor->time = 0;
  cursor->speed = speed;
  cursor->playMode = playMode;
  return cursor;
}

/* Wraps at the end when looping (0), stops there when played once. */
static void standin_X360AvatarAnimCursor_Update_INTERNAL( float *animPtr, StandinCursor *cursor, float dT )
{
  cursor->time += dT * cursor->speed;
  if ( cursor->time >= *animPtr )
    cursor->time = cursor->playMode == 0 ? fmodf( cursor->time, *animPtr ) : *animPtr;
}

static float standin_X360AvatarAnimCursor_Time_INTERNAL( StandinCursor *cursor )
{
  return cursor->time;
}

static float standin_X360AvatarAnimCursor_Speed_INTERNAL( StandinCursor *cursor )
{
  return cursor->speed;
}

static void standin_X360AvatarAnimCursor_Blend_INTERNAL( float *animPtr, StandinCursor *cursor, float *pose, float weight )
{
  int i;
  for ( i = 0; pose && i < 4; i++ )
    pose[ i ] += ( cursor->time - pose[ i ] ) * weight;
}

static void standin_X360AvatarAnimCursor_Dispose_INTERNAL( MonoObject *self, float *animPtr, StandinCursor *cursor )
{
  free( cursor );
}

/* ---- X360AvatarModel ---- */

static void standin_X360AvatarModel_Dispose( MonoObject *self )
{
  free( standin_handle( self, "m_model", 1 ) );
}

static int standin_X360AvatarModel_get_batchCount( MonoObject *self )
{
  return 2;
}

static int standin_X360AvatarModel_getBatchShaderType( MonoObject *self, int batchIndex )
{
  return batchIndex & 1;
}

static MonoObject *standin_X360AvatarModel_get_mesh( MonoObject *self )
{
  return standin_new( "Mesh" );
}

static int standin_X360AvatarModel_get_boneCount( MonoObject *self )
{
  return 4;
}

/* The request's colour PARAMINDEX in 0..1, or white. */
static StandinVector4 standin_X360AvatarModel_getShaderParam( MonoObject *self, int batchIndex, uint32_t paramIndex )
{
  StandinModel *model = standin_handle( self, "m_model", 0 );
  StandinVector4 white = { 1, 1, 1, 1 };
  unsigned char *c = model->colors[ paramIndex & 15 ];
  StandinVector4 color = { c[ 0 ] / 255.0f, c[ 1 ] / 255.0f, c[ 2 ] / 255.0f, c[ 3 ] / 255.0f };
  return paramIndex < model->colorCount ? color : white;
}

static uint32_t standin_X360AvatarModel_get_textureCount( MonoObject *self )
{
  return 2;
}

static MonoObject *standin_X360AvatarModel_getTexture( MonoObject *self, uint32_t textureIndex, uint32_t layer )
{
  return standin_new( "Texture" );
}

static uint32_t standin_X360AvatarModel_getTextureLayerCount( MonoObject *self, uint32_t textureIndex )
{
  return 1;
}

static int standin_X360AvatarModel_get_bodyType( MonoObject *self )
{
  return ( (StandinModel *)standin_handle( self, "m_model", 0 ) )->bodyType;
}

static const void *standin_X360AvatarModel_get_internalSkeleton( MonoObject *self )
{
  return bone_heights;
}

static void *standin_X360AvatarModel_createNuiMapper( MonoObject *self )
{
  return &nui_mapper;
}

static uint32_t standin_X360AvatarModel_GetJointParentIndex( MonoObject *self, uint32_t index )
{
  return index == 0 || index >= 4 ? 0xff : index - 1;
}

static StandinVector3 standin_X360AvatarModel_GetJointBindPoseLocalPosition( MonoObject *self, uint32_t index )
{
  StandinVector3 position = { 0, index < 4 ? bone_heights[ index ] : 0, 0 };
  return position;
}

static StandinVector4 standin_X360AvatarModel_GetJointBindPoseLocalRotation( MonoObject *self, uint32_t index )
{
  StandinVector4 identity = { 0, 0, 0, 1 };
  return identity;
}

static void standin_X360AvatarModel_ApplyToRenderer_INTERNAL( MonoObject *self, MonoObject *renderer, float *pose )
{
  if ( pose )
    mono_field_set_value( renderer, mono_class_get_field_from_name( mono_object_get_class( renderer ), "sharedMesh" ), standin_new( "Mesh" ) );
}

/* ---- Sensor frames ---- */

void standin_frame( void )
{
  if ( !started )
    return;
  last_frame = standin_ms();
  standin_raise( "KinectCore", "TriggerOnNewFrameEvent", 0, NULL );
  if ( gesture_running )
  {
    void *args[] = { &gesture_frame };
    memset( gesture_frame, 0, gesture_size );
    standin_raise( "KinectGesture", "TriggerOnGestureResult", 1, args );
  }
  standin_X360Avatars_DebugWaitForRequestToComplete();
}

/* ---- Registration and start ---- */

#define ICALL( cls, name ) { "UnityEngine." #cls "::" #name, standin_##cls##_##name }

static const struct { const char *name; const void *fn; } icalls[] = {
  ICALL( KinectCore, GetSensorStatus ),
  ICALL( KinectCore, Start ),
  ICALL( KinectCore, IsInitialized ),
  ICALL( KinectCore, ShowTroubleshooterUI ),
  ICALL( KinectCore, GetMillisecondsPassedSinceLastSkeletonUpdate ),
  ICALL( KinectCore, DelayPauseGesture ),
  ICALL( KinectImageStream, Create_INTERNAL ),
  ICALL( KinectImageStream, get_Resolution ),
  ICALL( KinectImageStream, GetTexture_INTERNAL ),
  ICALL( KinectImageStream, Dispose ),
  ICALL( KinectAudio, Start ),
  ICALL( KinectAudio, Stop ),
  ICALL( KinectSpeech, SetEnabled ),
  ICALL( KinectSpeech, SetStarted ),
  ICALL( KinectSpeech, SetLanguage ),
  ICALL( KinectSpeech, SetMinimumConfidenceLevel ),
  ICALL( KinectSpeech, LoadGrammarFile ),
  ICALL( KinectSpeech, Emulate ),
  ICALL( KinectFitness, SetBodyProfileRecord ),
  ICALL( KinectFitness, GetBodyProfileRecord ),
  ICALL( KinectFitness, Start ),
  ICALL( KinectFitness, GetFitnessLevels ),
  ICALL( KinectFitness, Stop ),
  ICALL( KinectFitness, GetOverallSummary_INTERNAL ),
  { "UnityEngine.KinectFitness::GetCurrentTitleSummary_INTERNAL", standin_KinectFitness_GetOverallSummary_INTERNAL },
  ICALL( KinectFitness, ShowBodyProfileUI ),
  ICALL( KinectFitness, ShowPrivacySettingsUI ),
  ICALL( KinectGesture, Load_INTERNAL ),
  ICALL( KinectGesture, Start_INTERNAL ),
  ICALL( KinectGesture, Stop_INTERNAL ),
  ICALL( KinectGesture, Enable ),
  ICALL( KinectGesture, SetActiveSkeletons ),
  ICALL( KinectGesture, SetPreprocessFlags ),
  ICALL( KinectWave, SetEnabled ),
  ICALL( KinectWave, GetState ),
  ICALL( KinectWave, GetGestureOwnerProgress ),
  ICALL( KinectHandles, Start ),
  ICALL( KinectHandles, SetSkeletonIndex ),
  ICALL( KinectHandles, GetArmsPtr ),
  ICALL( KinectHandles, GlobalGetDefaultTuningParam ),
  ICALL( KinectHandles, GlobalGetTuningParams ),
  ICALL( KinectHandles, GlobalSetTuningParams ),
  ICALL( X360Avatars, IsIdle ),
  ICALL( X360Avatars, RequestLocalUserAvatar_INTERNAL ),
  ICALL( X360Avatars, RequestRandomAvatar_INTERNAL ),
  ICALL( X360Avatars, RequestCustomAvatar_INTERNAL ),
  ICALL( X360Avatars, DebugWaitForRequestToComplete ),
  { "UnityEngine.X360Avatars::LoadAnimationFromBuffer", standin_X360AvatarAnimation_LoadBuffer_INTERNAL },
  ICALL( X360AvatarAnimation, LoadStock_INTERNAL ),
  ICALL( X360AvatarAnimation, LoadBuffer_INTERNAL ),
  ICALL( X360AvatarAnimation, GetStatus ),
  ICALL( X360AvatarAnimation, Duration ),
  ICALL( X360AvatarAnimation, Dispose ),
  ICALL( X360AvatarPose, CreatePose_INTERNAL ),
  ICALL( X360AvatarPose, Dispose_INTERNAL ),
  ICALL( X360AvatarAnimCursor, CreateCursor_INTERNAL ),
  ICALL( X360AvatarAnimCursor, Update_INTERNAL ),
  ICALL( X360AvatarAnimCursor, Time_INTERNAL ),
  ICALL( X360AvatarAnimCursor, Speed_INTERNAL ),
  ICALL( X360AvatarAnimCursor, Blend_INTERNAL ),
  ICALL( X360AvatarAnimCursor, Dispose_INTERNAL ),
  ICALL( X360AvatarModel, Dispose ),
  ICALL( X360AvatarModel, get_batchCount ),
  ICALL( X360AvatarModel, getBatchShaderType ),
  ICALL( X360AvatarModel, get_mesh ),
  ICALL( X360AvatarModel, get_boneCount ),
  ICALL( X360AvatarModel, getShaderParam ),
  ICALL( X360AvatarModel, get_textureCount ),
  ICALL( X360AvatarModel, getTexture ),
  ICALL( X360AvatarModel, getTextureLayerCount ),
  ICALL( X360AvatarModel, get_bodyType ),
  ICALL( X360AvatarModel, get_internalSkeleton ),
  ICALL( X360AvatarModel, createNuiMapper ),
  ICALL( X360AvatarModel, GetJointParentIndex ),
  ICALL( X360AvatarModel, GetJointBindPoseLocalPosition ),
  ICALL( X360AvatarModel, GetJointBindPoseLocalRotation ),
  ICALL( X360AvatarModel, ApplyToRenderer_INTERNAL ),
};

int main( int argc, char **argv )
{
  MonoDomain *domain;
  size_t i;
  if ( argc < 2 )
  {
    fprintf( stderr, "usage: %s ASSEMBLY [ARGS...]\n", argv[ 0 ] );
    return 2;
  }
  setvbuf( stdout, NULL, _IOLBF, 0 );  /* the stand-in's lines keep their place among the script's */
  mono_config_parse( NULL );
  domain = mono_jit_init( argv[ 1 ] );
  for ( i = 0; i < sizeof icalls / sizeof icalls[ 0 ]; i++ )
    mono_add_internal_call( icalls[ i ].name, icalls[ i ].fn );
  return mono_jit_exec( domain, mono_domain_assembly_open( domain, argv[ 1 ] ), argc - 1, argv + 1 );
}

// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members the game's scripts and the example call, and Engine, the host calls that run the frames.
// No physics and no rendering: a changed UI text is printed instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host: scenes and prefabs by name, presses and frames.
	/// </summary>
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static string pendingScene;
		static bool pressed;

		public static void Press() => pressed = true;

		/// <summary>
		/// One frame of dt seconds: every Start not yet run, then every Update, then the due Invokes,
		/// then a pending scene load.
		/// </summary>
		public static void Frame( float dt )
		{
			Input.down = pressed;
			pressed = false;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			List<MonoBehaviour> live = Live<MonoBehaviour>().ToList();
			foreach( MonoBehaviour b in live )
				if( !b.started && Runs( b ) )
				{
					b.started = true;
					// Only Start and Update are ever called, found by name through reflection.
					// Unity also calls Awake, OnEnable, LateUpdate and other messages, and none of
					// these run here.
					Call( b, "Start" );
				}
			foreach( MonoBehaviour b in live )
				if( b.started && Runs( b ) )
					Call( b, "Update" );

			invokes.RemoveAll( i => i.target.destroyed );
			foreach( var i in invokes.Where( i => i.at <= Time.time ).ToList() )
				if( invokes.Remove( i ) && !i.target.destroyed )
					Call( i.target, i.method );

			if( pendingScene != null )
				Load( pendingScene );
		}

		/// <summary>
		/// Destroys every root object not kept by DontDestroyOnLoad, then builds the scene.
		/// </summary>
		public static void Load( string name )
		{
			pendingScene = null;
			foreach( GameObject o in objects.Where( o => o.transform.parent == null && !o.keep ).ToList() )
				Object.Destroy( o );
			Console.WriteLine( "Scene: " + name );
			scenes[name]();
		}

		/// <summary>
		/// Destroys everything and restores time and screen, as a fresh start of the player.
		/// </summary>
		public static void Reset()
		{
			foreach( GameObject o in objects.ToList() )
				Object.Destroy( o );
			invokes.Clear();
			pendingScene = null;
			pressed = false;
			Time.time = 0;
			Time.timeScale = 1f;
			Screen.SetResolution( 1920, 1080, true );
		}

		internal static IEnumerable<T> Live<T>() => objects.Where( o => o.activeInHierarchy ).SelectMany( o => o.components ).OfType<T>();

		static bool Runs( MonoBehaviour b ) => !b.destroyed && b.gameObject.activeInHierarchy;

		static void Call( MonoBehaviour b, string method )
		{
			MethodInfo m = b.GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null );
			if( m != null )
				( (Action)Delegate.CreateDelegate( typeof( Action ), b, m ) )();
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy( Object obj )
		{
			// Destroy takes effect at once: the object reads as null and leaves the lists straight
			// away, whereas Unity waits until the end of the frame.
			obj.destroyed = true;
			if( obj is Component c )
				c.gameObject.components.Remove( c );
			if( obj is GameObject go )
			{
				foreach( Transform child in go.transform.children.ToList() )
					Destroy( child.gameObject );
				go.transform.parent = null;
				go.components.ForEach( k => k.destroyed = true );
				Engine.objects.Remove( go );
			}
		}

		/// <summary>
		/// Only objects returned by Resources.Load can be instantiated, since anything else fails
		/// the cast; Unity clones any object.
		/// </summary>
		public static Object Instantiate( Object original ) => ( (Prefab)original ).build();

		public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

		public static void DontDestroyOnLoad( Object target ) => ( (GameObject)target ).keep = true;

		// As in the engine, a destroyed object equals null.
		public static bool operator ==( Object a, Object b ) => ( a is null || a.destroyed ) ? ( b is null || b.destroyed ) : ReferenceEquals( a, b );
		public static bool operator !=( Object a, Object b ) => !( a == b );
		public override bool Equals( object o ) => base.Equals( o );
		public override int GetHashCode() => base.GetHashCode();
	}

	class Prefab : Object
	{
		public Func<GameObject> build;
	}

	public static class Resources
	{
		public static Object Load( string path ) => Engine.prefabs.TryGetValue( path, out var build ) ? new Prefab { build = build } : null;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		internal bool activeInHierarchy => activeSelf && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy );

		public GameObject( string name )
		{
			this.name = name;
			Engine.objects.Add( this );
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// Only the flag changes; Unity would also call OnEnable or OnDisable.
		/// </summary>
		public void SetActive( bool value ) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance( typeof( T ), true );
			c.gameObject = this;
			components.Add( c );
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>
		/// Calls the named method after time seconds of scaled game time.
		/// </summary>
		public void Invoke( string methodName, float time ) => Engine.invokes.Add( ( this, methodName, Time.time + time ) );
	}

	/// <summary>
	/// Position, scale and angles; the world position adds the parent's, scaled by its scale. No rotation.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale( parentTransform.lossyScale, localScale );

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale( parentTransform.lossyScale, localPosition );
			set
			{
				if( parentTransform == null )
					localPosition = value;
				else
				{
					Vector3 d = value - parentTransform.position, s = parentTransform.lossyScale;
					localPosition = new Vector3( d.x / s.x, d.y / s.y, d.z / s.z );
				}
			}
		}

		public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }

		/// <summary>
		/// Setting it keeps the world position.
		/// </summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				parentTransform?.children.Remove( this );
				parentTransform = value;
				value?.children.Add( this );
				position = p;
			}
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2( float x, float y ) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3( 0f, 0f, 0f );
		public static Vector3 one => new Vector3( 1f, 1f, 1f );

		public static Vector3 operator +( Vector3 a, Vector3 b ) => new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		public static Vector3 operator -( Vector3 a, Vector3 b ) => new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );
		public static Vector3 operator *( Vector3 a, float d ) => new Vector3( a.x * d, a.y * d, a.z * d );
		public static Vector3 operator *( float d, Vector3 a ) => a * d;

		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) => a + ( b - a ) * Mathf.Clamp( t, 0f, 1f );
		public static float Distance( Vector3 a, Vector3 b )
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt( d.x * d.x + d.y * d.y + d.z * d.z );
		}
		internal static Vector3 Scale( Vector3 a, Vector3 b ) => new Vector3( a.x * b.x, a.y * b.y, a.z * b.z );

	}

	public struct Color
	{
		public float r, g, b, a;

		public Color( float r, float g, float b, float a = 1f ) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;

		public static float Abs( float f ) => Math.Abs( f );
		public static float Sin( float f ) => (float)Math.Sin( f );
		public static float Cos( float f ) => (float)Math.Cos( f );
		public static float Clamp( float value, float min, float max ) => value < min ? min : value > max ? max : value;
		public static int Clamp( int value, int min, int max ) => value < min ? min : value > max ? max : value;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range( int min, int max ) => random.Next( min, max );
		public static float Range( float min, float max ) => min + (float)random.NextDouble() * ( max - min );
	}

	/// <summary>
	/// deltaTime is the frame's seconds times timeScale; time adds them up.
	/// </summary>
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
		internal static double time;
	}

	/// <summary>
	/// A press reported by the host reads as down for the next frame.
	/// </summary>
	public static class Input
	{
		internal static bool down;

		public static bool anyKeyDown => down;
		/// <summary>
		/// Any press reports as button 0 only, whereas Unity tracks each mouse button separately.
		/// </summary>
		public static bool GetMouseButtonDown( int button ) => down && button == 0;
	}

	/// <summary>
	/// Kept in a text file, a key and a value a line: the file named by LINE_PREFS, or .line-prefs in
	/// the home folder.
	/// </summary>
	public static class PlayerPrefs
	{
		static string FilePath => Environment.GetEnvironmentVariable( "LINE_PREFS" ) ?? Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.UserProfile ), ".line-prefs" );

		static Dictionary<string, string> Read() => File.Exists( FilePath )
			? File.ReadAllLines( FilePath ).Select( l => l.Split( '\t', 2 ) ).ToDictionary( p => p[0], p => p[1] )
			: new Dictionary<string, string>();

		static void Write( string key, string value )
		{
			Dictionary<string, string> prefs = Read();
			if( value == null )
				prefs.Remove( key );
			else
				prefs[key] = value;
			File.WriteAllLines( FilePath, prefs.Select( p => p.Key + "\t" + p.Value ) );
		}

		public static bool HasKey( string key ) => Read().ContainsKey( key );
		public static int GetInt( string key ) => Read().TryGetValue( key, out var v ) && int.TryParse( v, out var i ) ? i : 0;
		public static string GetString( string key ) => Read().TryGetValue( key, out var v ) ? v : string.Empty;
		public static void SetInt( string key, int value ) => Write( key, value.ToString() );
		public static void SetString( string key, string value ) => Write( key, value );
		public static void DeleteKey( string key ) => Write( key, null );
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };

		/// <summary>
		/// The fullscreen argument is ignored.
		/// </summary>
		public static void SetResolution( int width, int height, bool fullscreen ) => currentResolution = new Resolution { width = width, height = height };
	}

	public static class Application
	{
		/// <summary>
		/// This is a fixed value, where Unity returns the version set in the project.
		/// </summary>
		public static string version => "1.0";

		/// <summary>
		/// The address is printed instead of being handed to the system as Unity does.
		/// </summary>
		public static void OpenURL( string url ) => Console.WriteLine( "Open: " + url );
		public static void LoadLevel( string name ) => SceneManagement.SceneManager.LoadScene( name );
	}

	public class Camera : Component
	{
		public float orthographicSize;
		/// <summary>
		/// The aspect comes from Screen.currentResolution alone, whereas Unity uses the camera's
		/// pixel rectangle.
		/// </summary>
		public float aspect => (float)Screen.currentResolution.width / Screen.currentResolution.height;
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
		public float angularVelocity;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public Color startColor;
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public class SpriteRenderer : Component
	{
		public Color color;
	}

	public class AudioClip : Object
	{
		public AudioClip( string name ) => this.name = name;
	}

	public class AudioSource : Component
	{
		public void PlayOneShot( AudioClip clip ) => Console.WriteLine( "Sound: " + clip.name );
	}

	public class RectTransform
	{
		public Vector2 sizeDelta;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Loads the scene at the end of the frame; an unknown name loads nothing.
		/// </summary>
		public static void LoadScene( string sceneName )
		{
			if( Engine.scenes.ContainsKey( sceneName ) )
				Engine.pendingScene = sceneName;
			else
				Console.WriteLine( "Error: scene '" + sceneName + "' is not in the build" );
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		string shown;

		/// <summary>
		/// A changed text is printed: the console is the screen.
		/// </summary>
		public string text
		{
			get => shown;
			set
			{
				if( value != shown )
					Console.WriteLine( value );
				shown = value;
			}
		}
	}

	public class Image : Component
	{
		public RectTransform rectTransform { get; } = new RectTransform();
	}
}

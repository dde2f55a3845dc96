/*
 * Gives each test a clean run of the game in the same process: the constructor redirects the
 * console into a buffer and creates a temporary prefs file, and Launch resets every mutable static
 * field of the game, engine and host assemblies, reruns their static constructors and the engine's
 * module initializers, seeds Unity's random generator, and hands the scene and prefs path to Host.
 * Do, Show and Find forward to the host and engine, and Dispose restores the console and deletes
 * the file. Tests are run one at a time because all of this state is global.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the program for each test: every static of the game, the stand-ins and the host
/// back to its first value, a new prefs file, a seed, then the host's own Launch and commands.
/// </summary>
public class Play : IDisposable
{
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;
	public readonly string Prefs = Path.GetTempFileName ();

	public Play ()
	{
		// An empty JSON object; Launch recognises it by its length.
		File.WriteAllText (Prefs, "{}");
		Console.SetOut (output);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		File.Delete (Prefs);
	}

	/// <summary>Starts the program on a scene, as `dotnet run --project host -- --scene N --seed S` would.</summary>
	public Play Launch (int scene = 1, int seed = 1, bool played = true)
	{
		ResetStatics ();
		UnityEngine.Random.seed = seed;
		// A file of two bytes or fewer still holds the initial {}, and only then is the first-time
		// flag written, so prefs that a test wrote beforehand are kept.
		if (played && new FileInfo (Prefs).Length <= 2) {
			File.WriteAllText (Prefs, "{\"fristtime\":\"1\"}");
		}
		Host.Launch (scene, Prefs);
		return this;
	}

	public Play Do (params string[] commands)
	{
		foreach (string c in commands) {
			Host.Do (c);
		}
		return this;
	}

	public string Out { get { return output.ToString (); } }

	public string Show ()
	{
		return Host.Show ();
	}

	public GameObject Find (string name)
	{
		return Engine.Find (name);
	}

	public T Page<T> () where T : Component
	{
		return OpenPage_.op.page == null ? null : OpenPage_.op.page.GetComponent<T> ();
	}

	public void NoExceptions ()
	{
		Assert.True (Engine.Exceptions.Count == 0, string.Join ("\n", Engine.Exceptions));
	}

	static void ResetStatics ()
	{
		Assembly[] assemblies = { typeof(manager).Assembly, typeof(Engine).Assembly, typeof(Host).Assembly };
		HashSet<Type> types = new HashSet<Type> ();
		// Compiler-made types (names with <) and open generics are skipped; each type's base chain
		// is added as long as it stays inside the three assemblies.
		foreach (Type t in assemblies.SelectMany (a => a.GetTypes ()).Where (t => !t.Name.Contains ("<") && !t.ContainsGenericParameters)) {
			for (Type b = t; b != null && assemblies.Contains (b.Assembly); b = b.BaseType) {
				types.Add (b);
			}
		}
		foreach (Type t in types) {
			// Constants and readonly statics are not cleared here; readonly ones are assigned
			// again when the type initializer reruns below.
			FieldInfo[] state = t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.Where (f => !f.IsLiteral && !f.IsInitOnly).ToArray ();
			if (state.Length == 0) {
				continue;
			}
			foreach (FieldInfo f in state) {
				// Clears each field to its default, so the static constructor starts from the same
				// state as in a fresh process.
				f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
			}
			if (t.TypeInitializer != null) {
				// A dynamic method with visibility checks skipped calls the static constructor
				// directly, running its field initializers again.
				DynamicMethod rerun = new DynamicMethod ("rerun", null, Type.EmptyTypes, t.Module, true);
				ILGenerator il = rerun.GetILGenerator ();
				il.Emit (OpCodes.Call, t.TypeInitializer);
				il.Emit (OpCodes.Ret);
				rerun.Invoke (null, null);
			}
		}
		// The engine assembly's module initializers run again only after every static is back to
		// its default.
		foreach (MethodInfo m in typeof(Engine).Assembly.GetTypes ().SelectMany (t => t.GetMethods (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))) {
			if (m.IsDefined (typeof(ModuleInitializerAttribute))) {
				m.Invoke (null, null);
			}
		}
	}
}

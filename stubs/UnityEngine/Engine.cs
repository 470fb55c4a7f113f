// Stand-in for the Unity engine's host side: the frame loop that runs a scene's scripts, invokes,
// clips and physics. The example and the tests call it; the game's scripts never do.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, double due, float repeat)> invokes = new List<(MonoBehaviour, string, double, float)>();
		static double now;

		/// <summary>Empties the scene, invokes, input and time; the save too unless keepSave.</summary>
		public static void Reset(bool keepSave = false)
		{
			objects.Clear();
			invokes.Clear();
			Physics2D.contacts.Clear();
			Physics2D.triggers.Clear();
			Input.held.Clear();
			Input.touches = new Touch[0];
			Input.mousePosition = new Vector3(0f, 0f);
			now = Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Random.source = new System.Random(1);
			Social.Active = null;
			SceneManagement.SceneManager.requested = null;
			if (!keepSave)
				PlayerPrefs.ints.Clear();
		}

		/// <summary>Runs frames of 1/60 s for the given real time.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < (int)System.Math.Round(seconds / frameTime); i++)
				Frame();
		}

		public static void Frame()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			List<MonoBehaviour> scripts = Components<MonoBehaviour>().Where(s => s.enabled).ToList();
			foreach (MonoBehaviour s in scripts.Where(s => !s.started))
			{
				s.started = true;
				Call(s, "Start");
			}
			Physics2D.Step(Time.deltaTime);
			invokes.RemoveAll(i => i.target.destroyed);
			while (invokes.Any(i => i.due <= now + 1e-6))
			{
				var next = invokes.OrderBy(i => i.due).First();
				invokes.Remove(next);
				if (next.repeat > 0f)
					invokes.Add((next.target, next.method, next.due + next.repeat, next.repeat));
				if (!next.target.destroyed)
					Call(next.target, next.method);
			}
			foreach (Animator a in Components<Animator>().Where(a => a.enabled))
				a.Advance(Time.deltaTime);
			foreach (MonoBehaviour s in scripts.Where(s => !s.destroyed && s.gameObject.activeInHierarchy))
				Call(s, "Update");
		}

		internal static List<T> Components<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		internal static void Schedule(MonoBehaviour target, string method, float time, float repeat) => invokes.Add((target, method, now + time, repeat));

		static MethodInfo Find(object target, string method, int count = -1) =>
			target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == method && (count < 0 || m.GetParameters().Length == count));

		static void Call(object target, string method, params object[] args) =>
			Find(target, method, args.Length)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

		/// <summary>Calls method on each script of the object that has it.</summary>
		internal static void Send(GameObject go, string method, object arg)
		{
			foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().Where(s => !s.destroyed).ToList())
				Call(s, method, arg);
		}

		/// <summary>An animation event calls its method with the parameter that the method takes.</summary>
		internal static void Fire(GameObject go, AnimationEvent e)
		{
			foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = Find(s, e.functionName);
				if (m == null)
					continue;
				ParameterInfo[] p = m.GetParameters();
				m.Invoke(s, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { p[0].ParameterType == typeof(string) ? e.stringParameter : (object)e.intParameter }, null);
			}
		}
	}
}

// Stand-in for the Unity engine's UI, pointer events, scene loading and social platform: only the
// members the game's scripts, the example and the tests call. A plain replacement, not the engine.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Color color;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Scenes are engine data: the name asked for is logged and kept.</summary>
	public static class SceneManager
	{
		public static string requested;

		public static void LoadScene(string sceneName)
		{
			requested = sceneName;
			Debug.Log("loading scene " + sceneName);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
	}
}

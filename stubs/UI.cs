// A plain stand-in for Unity's UI components and its ads service; nothing is drawn or played.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Image : Behaviour { }
}

namespace UnityEngine.Advertisements
{
	/// <summary>Every ad is ready and counts as shown; the console says which.</summary>
	public static class Advertisement
	{
		public static bool IsReady(string placementId = null) => true;
		public static void Show(string placementId = null) => Debug.Log("Advertisement shown: " + (placementId ?? "video"));
	}
}

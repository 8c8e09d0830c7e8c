// Stand-in for Unity's UI components: Unity can't run here, and nothing is drawn.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		float fill = 1;

		/// <summary>
		/// Clamped to 0..1, as in Unity.
		/// </summary>
		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp01 (value); }
		}
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class CanvasScaler : Behaviour { }
}

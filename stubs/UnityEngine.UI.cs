// Stand-in for Unity's UI and scene management: text, images with a fill kept within 0..1, button
// sprite states, and asynchronous scene loads that the Engine switches.
using System;

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public Sprite sprite;
		public Color color = Color.white;
		float fill = 1f;

		public float fillAmount {
			get => fill;
			set => fill = Math.Clamp (value, 0f, 1f);
		}
	}

	public class Button : Component {
		public SpriteState spriteState;
	}

	public struct SpriteState {
		public Sprite pressedSprite;
	}
}

namespace UnityEngine {

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static AsyncOperation LoadSceneAsync (string sceneName) =>
			Engine.loading = new AsyncOperation { sceneName = sceneName, progress = 0.9f };
	}
}

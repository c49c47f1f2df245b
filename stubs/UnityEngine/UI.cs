// Stand-in for Unity's UI components (UnityEngine.UI): Text, Image, Button, Slider hold their state;
// nothing is drawn. A Button's onClick runs its listeners when the host (a player's tap) invokes it.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
		public Material material;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Text : Graphic {
		public string text = string.Empty;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Button : MonoBehaviour {
		public UnityEvent onClick { get; } = new UnityEvent();
		public bool interactable = true;
	}

	public class Slider : MonoBehaviour {
		public float value;
		public float maxValue = 1f;
	}
}

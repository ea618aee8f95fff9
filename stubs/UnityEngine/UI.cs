// Stand-in for Unity's engine: the UI components the scripts touch (data only, nothing drawn).
namespace UnityEngine.UI;

public class Text : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
}

public class Image : MonoBehaviour {
	public Sprite sprite;
	public Color color = Color.white;
	public float fillAmount = 1f;
}

public class Button : MonoBehaviour {
	public bool interactable = true;
}

public class Slider : MonoBehaviour {
	public float value;
}

// Stand-in for the NGUI widgets the scripts use: each keeps the value the screen would draw.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
	public Color color;
}

public class UIButton : MonoBehaviour {
	public Color defaultColor;
}

public class UITexture : MonoBehaviour {
	public float alpha = 1f;
}

public class UISlider : MonoBehaviour {
	public float value;
}

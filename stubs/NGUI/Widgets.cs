// Stand-in for NGUI's drawable widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel, UIPanel):
// they hold the values the code sets (text, sprite name, colour, alpha, depth, ...) and draw nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
}

public abstract class UIBasicSprite : UIWidget
{
    [SerializeField] protected float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] Color mGradientTop = Color.white;
    [SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
    public Color gradientTop { get { return mGradientTop; } set { mGradientTop = value; } }
    public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; } }
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    [SerializeField] Vector2 mClipOffset;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}

// Stand-in for the NGUI widgets that the scripts use: labels, textures, sprites, panels, the click
// listener (an NGUI click is an OnClick message to the clicked object) and NGUITools.DestroyChildren.
using UnityEngine;

public class UIWidget : MonoBehaviour { }
public class UILabel : UIWidget
{
    public string text = "";
}
public class UITexture : UIWidget
{
    public Texture mainTexture;
}
public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}
public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
    public Vector2 clipOffset;
}
public class UIScrollView : MonoBehaviour { }
public class UITable : MonoBehaviour
{
    public bool repositionNow;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public static class NGUITools
{
    public static void DestroyChildren(Transform t)
    {
        while (t.childCount > 0)
        {
            GameObject child = t.GetChild(0).gameObject;
            child.transform.parent = null;
            Object.Destroy(child);
        }
    }
}

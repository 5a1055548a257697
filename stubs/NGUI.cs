// Stand-in for NGUI's widgets, tweens and NGUITools, in the global namespace as NGUI declares
// them: only the members that the scripts, the example and the tests call.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public float alpha = 1f;
}

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

/// <summary>Lays its children out in a row, one cell apart.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 100f;

    public void Reposition()
    {
        int index = 0;
        foreach (Transform child in transform.children)
            child.localPosition = new Vector3(cellWidth * index++, 0f, 0f);
    }
}

/// <summary>Moves its factor from 0 to 1 (forward) or back over duration seconds of real time.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float tweenFactor;
    int direction = 1;

    public void PlayForward() { direction = 1; enabled = true; }
    public void PlayReverse() { direction = -1; enabled = true; }

    public void ResetToBeginning()
    {
        tweenFactor = direction > 0 ? 0f : 1f;
        Sample();
    }

    void Update()
    {
        tweenFactor = Mathf.Clamp(tweenFactor + direction * Time.unscaledDeltaTime / duration, 0f, 1f);
        Sample();
        if (tweenFactor == (direction > 0 ? 1f : 0f)) enabled = false;
    }

    protected abstract void Sample();
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample() => transform.localPosition = from + (to - from) * tweenFactor;
}

public class TweenColor : UITweener
{
    public Color from, to, value;
    protected override void Sample() => value = Color.Lerp(from, to, tweenFactor);
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject child = Object.Instantiate(prefab);
        child.transform.parent = parent.transform;
        return child;
    }
}

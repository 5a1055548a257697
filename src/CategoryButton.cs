/*
 * Runs a category button: a press opens its submenu by enabling the subitems object and playing
 * the tween forward. Pressing again closes it by playing the tween in reverse, then disabling the
 * subitems once the tween's duration has passed. Every enabled button listens to the static
 * OnSubmenuOpen event, so opening one submenu asks the others to close. OnSubmenuClose lets other
 * scripts react as a close begins.
 */
using System.Collections;
using UnityEngine;

public class CategoryButton : MonoBehaviour
{
    public bool active;

    public UI2DSprite icon;

    public GameObject subitems;

    public TweenPosition tween;

    public delegate void SubmenuOpen();
    public static event SubmenuOpen OnSubmenuOpen;

    public delegate void SubmenuClose();
    public static event SubmenuClose OnSubmenuClose;

    private void OnEnable()
    {
        OnSubmenuOpen += CloseSubmenu;
    }

    private void OnDisable()
    {
        OnSubmenuOpen -= CloseSubmenu;
    }

    private void Awake()
    {
        if (icon == null)
        {
            icon = GetComponent<UI2DSprite>();
        }
    }

    private void Start()
    {
        ResetSubmenu();
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
            ChangeSubmenuState();
    }

    public void ChangeSubmenuState()
    {
        if (!active)
            ShowSubmenu();
        else
            CloseSubmenu();
    }

    public void CloseSubmenu()
    {
        if (active)
        {
            StartCoroutine(CloseTween());
        }
    }

    IEnumerator CloseTween()
    {
        if (OnSubmenuClose != null)
            OnSubmenuClose();
        tween.PlayReverse();
        // The realtime wait lets the close finish even while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(tween.duration);
        active = false;
        subitems.SetActive(false);
    }

    public void ShowSubmenu()
    {
        // The button leaves the event before raising it, so its own CloseSubmenu is not called
        // while it opens, and joins again at the end.
        OnSubmenuOpen -= CloseSubmenu;
        if (OnSubmenuOpen != null)
            OnSubmenuOpen();
        active = true;
        subitems.SetActive(true);
        tween.PlayForward();
        OnSubmenuOpen += CloseSubmenu;
    }

    public void ResetSubmenu()
    {
        active = false;
        tween.ResetToBeginning();
        subitems.SetActive(false);
    }

    public void SetIcon(Sprite newIcon)
    {
        if (newIcon != null)
            icon.sprite2D = newIcon;
    }
}

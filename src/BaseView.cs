/*
 * Base UI view that shows and hides its GameObject and, when registerForInput is set, registers
 * itself with InputManager while shown or focused; the input callbacks do nothing unless a
 * subclass overrides them.
 */
#define DEBUG_LEVEL_ERROR 

using UnityEngine;

/// <summary>
/// Class that represents a UI view. Child classes can add methods for user input.
/// </summary>
public class BaseView : MonoBehaviour, IInputHandler
{
    public bool stacksWithOthers = false;
    public bool registerForInput = false;

    public virtual void Show()
    {
        gameObject.SetActive(true);
        if (registerForInput)
        {
            MonoSingleton<InputManager>.Instance.Register(this);
        }
    }

    /// <summary>
    /// The animated flag is not used by this base version.
    /// </summary>
    public virtual void Hide(bool animated = true)
    {
        gameObject.SetActive(false);
        if (registerForInput)
        {
            MonoSingleton<InputManager>.Instance.Unregister(this);
        }
    }

    public virtual void OnFocus()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        if (registerForInput)
        {
            MonoSingleton<InputManager>.Instance.Register(this);
        }
    }

    /// <summary>
    /// Unregisters input but leaves the GameObject active, unlike Hide, so the view stays visible
    /// while unfocused.
    /// </summary>
    public virtual void OnLostFocus()
    {
        if (registerForInput)
        {
            MonoSingleton<InputManager>.Instance.Unregister(this);
        }
    }

    public virtual void OnPress(Vector2 pos)
    {
        //NO-op
    }

    public virtual void OnTap(Vector2 pos)
    {
        //NO-op
    }

    public virtual void OnDrag(DragType type)
    {
        //NO-OP
    }

    public virtual void OnDragEnded()
    {
        //NO-OP
    }
}

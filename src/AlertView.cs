/*
 * Shows one shared alert panel, opened through UIManager, either as a message with an optional
 * action button and sound or as a spinner whose text animates in a coroutine. Each entry point
 * first stops any running animation, and a button press runs the stored static callback and then
 * closes the panel.
 */
#define DEBUG_LEVEL_ERROR 

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AlertView : BaseView
{
    public Text messageText;
    public Button button;
    public Text buttonText;
    public Button closeButton;
    public AudioClip alertSound;

    /// <summary>
    /// Static, so one callback is shared by every alert; ShowMessage sets it and OnButtoPress
    /// invokes it.
    /// </summary>
    public static System.Action onButtonPressAction;

    public static void ShowMessage(string message, string buttonMessage = null, System.Action onButtonPress = null, bool playSound = true)
    {
        AlertView view = UIManager.OpenView(typeof(AlertView)) as AlertView;
        if(view != null)
        {
            // Stops a spinner animation started by ShowSpinner so it cannot overwrite the new
            // message text.
            view.StopAllCoroutines();
            view.messageText.gameObject.SetActive(true);
            view.messageText.text = message;

            // The callback is assigned only when a button label is given; without a label the
            // action button is hidden.
            if(buttonMessage != null)
            {
                view.button.gameObject.SetActive(true);
                view.buttonText.text = buttonMessage;
                onButtonPressAction = onButtonPress;
            }
            else
            {
                view.button.gameObject.SetActive(false);
            }
            
            view.closeButton.gameObject.SetActive(true);

            if (playSound)
            {
                MonoSingleton<SoundManager>.Instance.Play(view.alertSound);
            }
        }
    }

    public static void ShowSpinner(string message)
    {
        AlertView view = UIManager.OpenView(typeof(AlertView)) as AlertView;
        if (view != null)
        {
            view.StopAllCoroutines();
            view.button.gameObject.SetActive(false);
            view.closeButton.gameObject.SetActive(false);
            view.messageText.gameObject.SetActive(true);
            view.StartCoroutine(view.AnimateString(message, 0.2f));
        }
    }

    public static void Dismiss()
    {
        UIManager.CloseView(typeof(AlertView), true);
    }

    /// <summary>
    /// Loops until stopped, one step per delay: it grows the visible prefix one character at a
    /// time, then drops leading characters until the text is empty, then repeats; for "abc" the
    /// text runs a, ab, abc, bc, c, empty, a, and so on.
    /// </summary>
    IEnumerator AnimateString(string message, float delay)
    {
        string original = message;
        string current = original.Substring(0, 1);
        int size = 1;
        messageText.text = current;

        while (true)
        {
            while (size < original.Length)
            {
                yield return new WaitForSeconds(delay);
                size++;
                current = original.Substring(0, size);
                messageText.text = current;
            }

            size = original.Length;
            while (size > 0)
            {
                yield return new WaitForSeconds(delay);
                size--;
                current = original.Substring(original.Length - size, size);
                messageText.text = current;
            }
        }
    }

    public void OnButtoPress()
    {
        if(onButtonPressAction != null)
        {
            onButtonPressAction();
        }

        AlertView.Dismiss();
    }
}

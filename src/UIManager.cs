using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Keeps a stack of views with the top one focused. A view with stacksWithOthers leaves the view
/// beneath visible but unfocused.
/// </summary>
public class UIManager : MonoSingleton<UIManager> {
	[SerializeField]
	private List<BaseView> _views;
	private Dictionary<Type, BaseView> _viewDictionary;

	private ListStack<BaseView> _viewStack = new ListStack<BaseView>();

	void Awake() {
		// Views are found only through this Type-keyed dictionary, so each type maps to at most
		// one view.
		_viewDictionary = _views.ToDictionary();
	}

	void Start() {
		// Runs after every Awake and hides each view without animation, so the stack starts empty.
		HideAll();
	}

	public static BaseView OpenView(Type type, float delay = 0f) {
		BaseView view = Instance.ViewOfType(type);
		if (view != null) {
			// if the view requested is already in the stack
			if (Instance._viewStack.Contains(view)) {
				// keep popping until we get back to the view in question
				BaseView top = Instance._viewStack.Peek();
				// Popping with showPreviousView false avoids showing each view passed on the way
				// down. A null top also ends the loop.
				while (top != view && top != null) {
					CloseCurrentView(false);
					top = Instance._viewStack.Peek();
				}

				// top of view stack has focus again
				Instance.GiveTopViewFocus();
			}
			else {
				// hide previous view
				if (Instance._viewStack.Count > 0) {
					BaseView prev = Instance._viewStack.Peek();
					// if the new view should not stack with others, hide everything
					if (!view.stacksWithOthers) {
						// A non-stacking view hides the one beneath it. A stacking view only takes
						// its focus.
						Instance.HideView(prev);
					}
					// if the new view stacks with others, only remove focus
					else {
						prev.OnLostFocus();
					}
				}
				
				// push to stack
				Instance._viewStack.Push(view);
				// The view is pushed now even when its Show is delayed, so the stack already holds
				// it during the delay.
				if (delay > 0) {
					Instance.Invoke("ShowTopView", delay);
				}
				else Instance.ShowTopView();
			}
			return view;
		}
		return null;
	}

	public static void CloseAllViews() {
		while (Instance._viewStack.Count > 0) {
			CloseCurrentView(false);
		}
	}

	public static void CloseCurrentView(bool showPreviousView = true) {
		if (Instance._viewStack.Count > 0) {
			BaseView current = Instance._viewStack.Pop();
			if (current != null) {
				current.Hide(true);
				if (showPreviousView) {
					// A closed stacking view left the one below visible, so that view only regains
					// focus. Otherwise it must be shown again.
					if (!current.stacksWithOthers) {
						Instance.ShowTopView();
					}
					else Instance.GiveTopViewFocus();
				}
			}
		}
	}

	// closes a specific view
	// removeFromViewStack determines whether or not the view should be 
	// removed entirely
	public static void CloseView(BaseView view, bool removeFromViewStack = false) {
		if (Instance._viewStack.Contains(view)) {
			view.Hide(true);
			// Without removal the hidden view stays in the stack, where CloseCurrentView and
			// OpenView can still reach it.
			if (removeFromViewStack) Instance._viewStack.Remove(view);
		}
	}

	// closes a view of a certain type
	public static void CloseView(Type type, bool removeFromViewStack = false) {
		BaseView view = Instance.ViewOfType(type);
		if (view != null) {
			CloseView(view, removeFromViewStack);
		}
	}

	public static BaseView CurrentView() {
		return Instance._viewStack.Peek();
	}

	public void CloseTopView() {
		CloseCurrentView(true);
	}

	void ShowTopView() {
		if (Instance._viewStack.Count > 0) {
			BaseView next = Instance._viewStack.Peek();
			if (next != null) {
				next.Show();
			}
		}
	}

	void GiveTopViewFocus() {
		if (Instance._viewStack.Count > 0) {
			BaseView next = Instance._viewStack.Peek();
			if (next != null) {
				next.OnFocus();
			}
		}
	}

	void HideView(BaseView view) {
		if (view != null) {
			view.Hide(true);
		}
	}

	void HideAll() {
		foreach (BaseView view in _viewDictionary.Values) {
			if (view != null) view.Hide(false);
		}
		_viewStack.Clear();
	}

	BaseView ViewOfType(Type type) {
		BaseView view = null;
		if (!(_viewDictionary.TryGetValue(type, out view))) {
			// Returns null after the warning. OpenView and CloseView then do nothing.
			Debug.LogWarning("No BaseView found with name: " + type.Name);
		}
		return view;
	}

	void DEBUG_PRINT_VIEW_DICTIONARY() {
		string output = string.Empty;
		foreach (KeyValuePair<Type, BaseView> pair in _viewDictionary) {
			output += string.Format("({0}, {1}) ", pair.Key.Name, pair.Value.name);
		}
		Debug.Log("Views: " + output);
	}

	void DEBUG_PRINT_VIEW_STACK() {
		BaseView[] items = _viewStack.ToArray();
		string text = "[]";
		int count = items.Length;

		for (int index = 0; index < count; ++index) {
			text += "->" + items[index].name;
		}

		Debug.Log("View Stack: " + text);
	}

}

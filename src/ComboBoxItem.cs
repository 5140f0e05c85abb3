/*
 * Holds one combo box entry: a caption, a sprite and a disabled flag, all serialized by Unity,
 * plus an optional OnSelect callback. Constructors set any mix of these and write the fields
 * directly, so OnUpdate never fires during construction. The property setters store the new value
 * first and then call OnUpdate if it is set, so code in the same assembly can redraw the entry.
 */
using UnityEngine;
using System;

/// <summary>
/// Кастомный combo box.
/// Тут описан класс ComboBoxItem
/// </summary>

[Serializable]
public class ComboBoxItem {
	[SerializeField]
	private string _caption;
	[SerializeField]
	private Sprite _image;
	[SerializeField]
	private bool _isDisabled = false; // Item не выделен для комбобокса
	
	/// <summary>
	/// Any field a constructor does not set keeps its default: null caption, image and OnSelect,
	/// and IsDisabled false.
	/// </summary>
	public ComboBoxItem(string caption) {
		this._caption = caption;
	}
	
	public ComboBoxItem(Sprite image) {
		this._image = image;
	}

	public ComboBoxItem(string caption, bool disabled) {
		this._caption = caption;
		this._isDisabled = disabled;
	}
	
	public ComboBoxItem(Sprite image, bool disabled) {
		this._image = image;
		this._isDisabled = disabled;
	}
	
	public ComboBoxItem(string caption, Sprite image, bool disabled) {
		this._caption = caption;
		this._image = image;
		this._isDisabled = disabled;
	}
	
	public ComboBoxItem(string caption, Sprite image, bool disabled, Action onSelect) {
		this._caption = caption;
		this._image = image;
		this._isDisabled = disabled;
		this.OnSelect = onSelect;
	}
	
	public ComboBoxItem(string caption, Sprite image, Action onSelect) {
		this._caption = caption;
		this._image = image;
		this.OnSelect = onSelect;
	}
	
	public ComboBoxItem(string caption, Action onSelect) {
		this._caption = caption;
		this.OnSelect = onSelect;
	}

	public ComboBoxItem(Sprite image, Action onSelect) {
		this._image = image;
		this.OnSelect = onSelect;
	}	

	public string Caption {
		get {
			return this._caption;
		}
		set {
			this._caption = value;
			// Fires even when the new value equals the old one, and the handler already sees the
			// new value.
			if (OnUpdate != null) OnUpdate();
		}
	}
	
	public Sprite Image {
		get {
			return this._image;
		}
		set {
			this._image = value;
			if (OnUpdate != null) OnUpdate();
		}
	}
	
	public bool IsDisabled {
		get {
			return this._isDisabled;
		}
		set {
			this._isDisabled = value;
			if (OnUpdate != null) OnUpdate();
		}
	}
	
	public Action OnSelect;
    /// <summary>
    /// Internal, so only code in this assembly can subscribe; null means no listener.
    /// </summary>
    internal Action OnUpdate;
}

using UnityEngine;

/// <summary>
/// Inspector attributes: a titled comment block shown above a field, a field's label with its
/// tooltip, and a field drawn in a colour. They change nothing at run time.
/// </summary>
public class CommentAttribute : PropertyAttribute {
	public readonly string title;
	public readonly string text;
	public readonly string color;
	public readonly int space;

	public CommentAttribute(string title, string text, string color, int space) {
		this.title = title;
		this.text = text;
		this.color = color;
		this.space = space;
	}
}

public class LabelAttribute : PropertyAttribute {
	public readonly string label;
	public readonly string tooltip;
	public readonly string color;
	public readonly bool bold;

	public LabelAttribute(string label, string tooltip, string color = "Color.black", bool bold = false) {
		this.label = label;
		this.tooltip = tooltip;
		this.color = color;
		this.bold = bold;
	}
}

public class ColorizeAttribute : PropertyAttribute {
	public readonly string color;
	public readonly bool bold;

	public ColorizeAttribute(string color, bool bold) {
		this.color = color;
		this.bold = bold;
	}
}

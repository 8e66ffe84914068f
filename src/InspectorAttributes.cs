using UnityEngine;

/// <summary>
/// Inspector attributes: a titled comment block shown above a field, a field's label with its
/// tooltip, and a field drawn in a colour. The editor draws them; they change nothing at run time.
/// </summary>
public class CommentAttribute : PropertyAttribute {
	public CommentAttribute(string title, string text, string color, int space) {
	}
}

public class LabelAttribute : PropertyAttribute {
	public LabelAttribute(string label, string tooltip, string color = "Color.black", bool bold = false) {
	}
}

public class ColorizeAttribute : PropertyAttribute {
	public ColorizeAttribute(string color, bool bold) {
	}
}

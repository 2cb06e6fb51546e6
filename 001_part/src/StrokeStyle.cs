/*
 * Holds the settings for stroked text: text, font, size and style, fill and stroke colours for the
 * normal and pressed states, stroke offset and alignment. The constructor copies each argument
 * into its field.
 */
using UnityEngine;

[System.Serializable]
public class StrokeStyle {
	public string		text;
	public Font			font;
	public int			fontSize;
	public FontStyle	fontStyle;
	public Color		norColor;
	public Color		norStrokeColor;
	public Color		downColor;
	public Color		downStrokeColor;
	public int			strokeOffset;
	public TextAnchor	textAlign;
	
	public StrokeStyle (									// Constructor
		string 		_text,
		Font		_font,
		int			_size,
		FontStyle	_style,
		Color		_nor,
		Color		_norStroke,
		Color		_down,
		Color		_downStroke,
		int			_offset,
		TextAnchor	_textAlign
	){
		text = _text;
		font = _font;
		fontSize = _size;
		fontStyle = _style;
		norColor = _nor;
		norStrokeColor = _norStroke;
		downColor = _down;
		downStrokeColor = _downStroke;
		strokeOffset = _offset;
		textAlign = _textAlign;
	}
	
}

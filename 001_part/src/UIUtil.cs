/*
 * Turns positions and sizes laid out on a fixed reference screen into current screen pixels, then
 * draws with Unity's immediate-mode GUI: textures, atlas digits, buttons, three-slice frames,
 * progress bars and outlined text. The static screen fields hold per-axis rates, each the current
 * size divided by the reference size. The As4G helpers and ApplyScaleAndAlign multiply by these
 * rates, so UpdateScreenSize should run after a resolution change and before drawing. Most texture
 * draws end in _DrawTex or _DrawTexture, which turn a pixel rectangle inside a texture into
 * normalized coordinates. Textures and sounds are loaded by name from Resources, and the GUI calls
 * must run inside an OnGUI pass.
 */
using System;
using UnityEngine;

/// <summary>
/// GUI를 그릴 때 화면의 곳곳을 이리 저리 계산할 일이 많은데, 이를 간편화 하기 위한 좌표 계산 및 GUI Drawing 메쏘드 모음
/// </summary>
[Serializable]
public class UIUtil
{
	/// <summary>
	/// Digit atlas for _PrintInteger and for the dot in PrintFloat. It is loaded lazily on the
	/// first integer print; PrintFloat prints the integer part before drawing the dot, so the atlas
	/// is loaded by the time the dot needs it.
	/// </summary>
	public static Texture2D imgNumbers;
	/// <summary>
	/// Atlas for DrawNumber, loaded lazily there. It is a grid of digitRect-sized cells, with one
	/// column per digit value and one row per style.
	/// </summary>
	public static Texture2D numberTexture;

	/// <summary>
	/// Reference layout size. Positions given to the As4G helpers and to ApplyScaleAndAlign are in
	/// these units.
	/// </summary>
	public static float SCR_NRM_CX = 480;
	public static float SCR_NRM_CY = 800;

	/// <summary>
	/// Captured once, when the class is first used; UpdateScreenSize refreshes them.
	/// </summary>
	public static float SCR_CUR_CX = Screen.width;
	public static float SCR_CUR_CY = Screen.height;

	/// <summary>
	/// Scale from reference units to pixels on each axis. Example: a 960 by 1600 screen gives 2 and
	/// 2, and a 720 by 1600 screen gives 1.5 and 2.
	/// </summary>
	public static float SCR_X_RATE = SCR_CUR_CX / SCR_NRM_CX;
	public static float SCR_Y_RATE = SCR_CUR_CY / SCR_NRM_CY;

	/// <summary>
	/// Current width in reference units when scaled by the vertical rate. It is set only at class
	/// initialization, and UpdateScreenSize leaves it and SCR_CX_RATE unchanged. Example: 720 by
	/// 1600 gives a vertical rate of 2, which makes this 360 and SCR_CX_RATE 0.75.
	/// </summary>
	public static float IPHONE_SCR_CX = SCR_CUR_CX / SCR_Y_RATE;
	public static float SCR_CX_RATE = IPHONE_SCR_CX / SCR_NRM_CX;

	/// <summary>
	/// Reference aspect ratio, width over height, which is 0.6. SCR_CUR_RATE starts at this value
	/// until UpdateScreenSize sets the real screen aspect.
	/// </summary>
	public static float SCR_NRM_RATE = SCR_NRM_CX / SCR_NRM_CY;
	public static float SCR_CUR_RATE = SCR_NRM_RATE;

	/// <summary>
	/// Default pixel distance of the outline copies in the short DrawStrokeText overloads.
	/// </summary>
	public static int strokeOffset = 2;

	/// <summary>
	/// Cell size in numberTexture. DrawNumber steps x by the width for each digit value and y by
	/// the height for each style.
	/// </summary>
	public static Rect digitRect = new Rect(0, 0, 50, 64);

	/// <summary>
	/// 숫자 이미지 판박이.
	/// </summary>
	public static Rect[] numRC_f1 = new Rect[]{
		new Rect(3, 5, 56, 85), new Rect(62, 5, 36, 85), new Rect(106, 5, 54, 85), new Rect(165, 5, 53, 85), new Rect(221, 5, 59, 85), 
		new Rect(3, 100, 53, 85), new Rect(58, 100, 57, 85), new Rect(118, 100, 53, 85), new Rect(172, 100, 55, 85), new Rect(229, 100, 55, 85), };
	/// <summary>
	/// Each font table holds ten source rectangles in imgNumbers pixels, indexed by digit value.
	/// _PrintInteger chooses the table from font types 1 to 5.
	/// </summary>
	public static Rect[] numRC_f2 = new Rect[]{
		new Rect(7, 206, 37, 60), new Rect(46, 206, 28, 60), new Rect(75, 206, 36, 60), new Rect(114, 206, 36, 60), new Rect(152, 206, 39, 60),
		new Rect(193, 206, 35, 60), new Rect(231, 206, 38, 60), new Rect(272, 206, 36, 60), new Rect(310, 206, 37, 60), new Rect(351, 206, 37, 60), };
	public static Rect[] numRC_f3 = new Rect[]{
		new Rect(7, 270, 36, 54), new Rect(46, 270, 28, 54), new Rect(80, 270, 37, 54), new Rect(119, 270, 37, 54), new Rect(156, 270, 39, 54),
		new Rect(197, 270, 37, 54), new Rect(236, 270, 37, 54), new Rect(275, 270, 37, 54), new Rect(313, 270, 37, 54), new Rect(351, 270, 37, 54), };
	public static Rect[] numRC_f4 = new Rect[]{
		new Rect(298, 5, 33, 54), new Rect(333, 5, 24, 54), new Rect(361, 5, 33, 54), new Rect(397, 5, 32, 54), new Rect(432, 5, 35, 54),
		new Rect(469, 5, 32, 54), new Rect(296, 62, 35, 54), new Rect(333, 62, 33, 54), new Rect(367, 62, 34, 54), new Rect(403, 62, 33, 54), };
	public static Rect[] numRC_f5 = new Rect[]{
		new Rect(292, 120, 24, 42), new Rect(318, 120, 18, 42), new Rect(339, 120, 26, 42), new Rect(367, 120, 24, 42), new Rect(393, 120, 26, 42),
		new Rect(420, 120, 24, 42), new Rect(446, 120, 26, 42), new Rect(473, 120, 26, 42), new Rect(292, 164, 26, 42), new Rect(319, 164, 26, 42), };
	/// <summary>
	/// Decimal point source rectangle for each font type. PrintFloat indexes it with the font type
	/// minus one.
	/// </summary>
	public static Rect[] numRC_Dot = new Rect[]{
		new Rect(346, 162, 14, 42), new Rect(346, 162, 14, 42), new Rect(346, 162, 14, 42), new Rect(476, 62, 28, 54), new Rect(346, 164, 14, 42) };

	/// <summary>
	/// Re-reads the screen size and recomputes the per-axis rates and the current aspect ratio.
	/// Call it when the resolution or orientation changes, before any layout math.
	/// </summary>
	public static void UpdateScreenSize()
	{
		SCR_CUR_CX = Screen.width;
		SCR_CUR_CY = Screen.height;

		SCR_X_RATE = SCR_CUR_CX / SCR_NRM_CX;
		SCR_Y_RATE = SCR_CUR_CY / SCR_NRM_CY;
		SCR_CUR_RATE = SCR_CUR_CX / SCR_CUR_CY;
	}


	/// <summary>
	/// 스케일 변환된 화면상에서 다시금 iphoneRatio 를 고려해 Calc 를 해줌
	/// </summary>
	/// <param name="_cx"></param>
	/// <returns></returns>
	public static float SafeXPos(float _startX, float _cx)
	{
		// Divides the offset by SCR_CX_RATE and adds the start position. Example: with SCR_CX_RATE
		// at 0.75, SafeXPos(10, 30) returns 50.
		return _startX + (_cx) / SCR_CX_RATE;
	}

	/// <summary>
	/// Scales each field by its own axis rate. Example: with rates 2 and 1.5, the rect
	/// (10,20,100,40) becomes (20,30,200,60).
	/// </summary>
	public static Rect ConvertAs4G(Rect _rect)
	{
		Rect rc = _rect;
		rc.x *= SCR_X_RATE;
		rc.y *= SCR_Y_RATE;
		rc.width *= SCR_X_RATE;
		rc.height *= SCR_Y_RATE;

		return rc;
	}



	/// <summary>
	/// 전체
	/// </summary>
	/// <param name="_x"></param>
	/// <param name="_y"></param>
	/// <param name="_tex"></param>
	public static void DrawTexAs4G(float _x, float _y, Texture2D _tex, Rect _rcSrc)
	{
		// Only the position uses the horizontal rate. The size uses the vertical rate on both
		// axes, so the image keeps the source aspect ratio. Example: rates 1.5 and 2, a 100 by 50
		// source and position (10,10) give (15,20,200,100).
		Rect rc = new Rect(_x * SCR_X_RATE, _y * SCR_Y_RATE, _rcSrc.width * SCR_Y_RATE, _rcSrc.height * SCR_Y_RATE);
		_DrawTex(rc, _tex, _rcSrc);
	}

	public static void DrawTexAs4G(float _x, float _y, Texture2D _tex)
	{
		// Uses the whole texture as the source, drawn at its own pixel size scaled by the vertical
		// rate.
		Rect rc = new Rect(0, 0, _tex.width, _tex.height);
		DrawTexAs4G(_x, _y, _tex, rc);
	}

	public static void DrawTexAs4G(float _x, float _y, float _cx, float _cy, Texture2D _tex, Rect _rcSrc)
	{
		// With an explicit size, each axis uses its own rate, so the image stretches when the
		// screen aspect differs from the reference.
		Rect rc = new Rect(_x * SCR_X_RATE, _y * SCR_Y_RATE, _cx * SCR_X_RATE, _cy * SCR_Y_RATE);
		_DrawTex(rc, _tex, _rcSrc);
	}

	public static void DrawTexAs4G(float _x, float _y, float _cx, float _cy, Texture2D _tex)
	{
		Rect rc = new Rect(0, 0, _tex.width, _tex.height);
		DrawTexAs4G(_x, _y, _cx, _cy, _tex, rc);
	}
	/// <summary>
	/// 자동 디텍션.
	/// </summary>
	/// <param name="_x"></param>
	/// <param name="_y"></param>
	/// <param name="_cx"></param>
	/// <param name="_cy"></param>
	/// <param name="_tex"></param>
	/// <param name="_rcSrc"></param>
	public static void DrawTexAs4G(float _x, float _y, string _tx)
	{
		// Calls Resources.Load under Textures/UI on every draw.
		Texture2D tex = (Texture2D)Resources.Load("Textures/UI/" + _tx, typeof(Texture2D));
		DrawTexAs4G(_x, _y, tex);
	}

	public static void DrawTexAs4G(float _x, float _y, float _cx, float _cy, string _tx)
	{
		Texture2D tex = (Texture2D)Resources.Load("Textures/UI/" + _tx, typeof(Texture2D));
		DrawTexAs4G(_x, _y, _cx, _cy, tex);
	}

	/// <summary>
	/// 배경 그리기.
	/// </summary>
	/// <param name="_tx"></param>
	public static void DrawBGTexAs4G(string _tx)
	{
		Texture2D tex = (Texture2D)Resources.Load("Textures/UI/" + _tx, typeof(Texture2D));
		DrawBGTexture(tex);
	}

	/// <summary>
	/// Stretches the whole texture over the full screen in raw pixels; the rates are not used.
	/// </summary>
	public static void DrawBGTexture(Texture2D _tx)
	{
		Rect rc = new Rect(0, 0
			, _tx.width
			, _tx.height);
		Rect scr = new Rect(0, 0, Screen.width, Screen.height);
		_DrawTex(scr, _tx, rc);
	}

	/// <summary>
	/// 중앙으로 맞추기.
	/// </summary>
	/// <param name="_x"></param>
	/// <param name="_width"></param>
	/// <param name="_y"></param>
	/// <param name="_tex"></param>
	/// <param name="_rcSrc"></param>
	public static void DrawTexAs4GAtCenterH(float _x, float _width, float _y, Texture2D _tex, Rect _rcSrc)
	{
		// x is used as given. The width is scaled horizontally, and the height follows the source
		// aspect from that scaled width. Example: a width of 200 at rate 1.5 is 300 pixels, and a
		// 100 by 40 source then gets a height of 120.
		Rect rc = new Rect(_x * SCR_X_RATE, _y * SCR_Y_RATE, _width * SCR_X_RATE, (_width * SCR_X_RATE / _rcSrc.width) * _rcSrc.height);
		_DrawTex(rc, _tex, _rcSrc);
	}

	/// <summary>
	/// Horizotal 버전.
	/// </summary>
	/// <param name="_x"></param>
	/// <param name="_y"></param>
	/// <param name="_cx"></param>
	/// <param name="_cy"></param>
	/// <param name="_tx"></param>
	/// <param name="_rect"></param>
	public static void DrawHorzScalableFrameAs4G(float _x, float _y, float _cx, float _cy, Texture2D _tx, Rect _rect)
	{
		// Three-slice horizontal frame. The source is split 40/20/40 percent by width. The end
		// caps keep their aspect at the target height, and the middle slice stretches to fill the
		// rest. yScale converts source pixels into reference units.
		float yScale = _cy / _rect.height;
		Rect rcLeft = new Rect(_rect.x, _rect.y, _rect.width * 0.4f, _rect.height);
		Rect rcMid = new Rect(rcLeft.x + rcLeft.width, _rect.y, _rect.width * 0.2f, _rect.height);
		Rect rcRight = new Rect(rcMid.x + rcMid.width, _rect.y, _rect.width * 0.4f, _rect.height);

		// Cap widths here use the horizontal rate. DrawHorzFrameAs4G uses the vertical rate for
		// the same widths.
		Rect rcDstLeft = new Rect(_x * SCR_X_RATE, _y * SCR_Y_RATE, yScale * rcLeft.width * SCR_X_RATE, _cy * SCR_Y_RATE);
		// The middle width is the target width minus both caps, clamped at zero. Example: a 100 by
		// 50 source at a 300 by 25 target gives yScale 0.5, caps of 20 units each and a middle of
		// 260 units, all before the rates.
		Rect rcDstMid = new Rect(rcDstLeft.x + rcDstLeft.width, rcDstLeft.y, Mathf.Max(0, _cx - (2 * yScale * rcLeft.width)) * SCR_X_RATE, rcDstLeft.height);
		Rect rcDstRight = new Rect(rcDstMid.x + rcDstMid.width, rcDstMid.y, yScale * rcRight.width * SCR_X_RATE, rcDstMid.height);

		// Each destination x was chained from the end of the previous piece, so the three pieces
		// meet with no gap.
		_DrawTex(rcDstLeft, _tx, rcLeft);
		_DrawTex(rcDstMid, _tx, rcMid);
		_DrawTex(rcDstRight, _tx, rcRight);
	}

	// For Bitmap Frame.
	public static void DrawHorzFrameAs4G(float _x, float _y, float _cx, float _cy, Texture2D _tx, Rect _rect)
	{
		// Same slicing as DrawHorzScalableFrameAs4G, except that every horizontal size uses the
		// vertical rate. The caps and middle therefore stay in proportion to the height on any
		// aspect ratio; only x uses the horizontal rate.
		float yScale = _cy / _rect.height;
		Rect rcLeft = new Rect(_rect.x, _rect.y, _rect.width * 0.4f, _rect.height);
		Rect rcMid = new Rect(rcLeft.x + rcLeft.width, _rect.y, _rect.width * 0.2f, _rect.height);
		Rect rcRight = new Rect(rcMid.x + rcMid.width, _rect.y, _rect.width * 0.4f, _rect.height);

		Rect rcDstLeft = new Rect(_x * SCR_X_RATE, _y * SCR_Y_RATE, yScale * rcLeft.width * SCR_Y_RATE, _cy * SCR_Y_RATE);
		Rect rcDstMid = new Rect(rcDstLeft.x + rcDstLeft.width, rcDstLeft.y, Mathf.Max(0, _cx - (2 * yScale * rcLeft.width)) * SCR_Y_RATE, rcDstLeft.height);
		Rect rcDstRight = new Rect(rcDstMid.x + rcDstMid.width, rcDstMid.y, yScale * rcRight.width * SCR_Y_RATE, rcDstMid.height);

		_DrawTex(rcDstLeft, _tx, rcLeft);
		_DrawTex(rcDstMid, _tx, rcMid);
		_DrawTex(rcDstRight, _tx, rcRight);
	}

	/// <summary>
	/// Ver 버전 
	/// </summary>
	/// <param name="_x"></param>
	/// <param name="_y"></param>
	/// <param name="_cx"></param>
	/// <param name="_cy"></param>
	/// <param name="_tx"></param>
	/// <param name="_rect"></param>
	public static void DrawVertFrameAs4G(float _x, float _y, float _cx, float _cy, Texture2D _tx, Rect _rect)
	{
		// Vertical three-slice frame. The source is split 40/20/40 percent by height, and the top
		// and bottom caps are scaled by the width ratio. Example: a 40 by 100 source drawn at 80
		// by 300 gives xScale 2, caps of 80 each and a middle of 140.
		float xScale = _cx / _rect.width;

		Rect rcTop = new Rect(_rect.x, _rect.y, _rect.width, _rect.height * 0.4f);
		Rect rcMid = new Rect(_rect.x, rcTop.y + rcTop.height, _rect.width, _rect.height * 0.2f);
		Rect rcBot = new Rect(_rect.x, rcMid.y + rcMid.height, _rect.width, _rect.height * 0.4f);

		Rect rcDstTop = new Rect(_x, _y, _cx, xScale * rcTop.height);
		Rect rcDstMid = new Rect(_x, rcDstTop.y + rcDstTop.height, _cx, Mathf.Max(0, _cy - (2 * rcDstTop.height)));
		Rect rcDstBot = new Rect(_x, rcDstMid.y + rcDstMid.height, _cx, xScale * rcBot.height);

		// The destinations are still in reference units, and DrawTexAs4G applies the per-axis
		// rates to them.
		DrawTexAs4G(rcDstTop.x, rcDstTop.y, rcDstTop.width, rcDstTop.height, _tx, rcTop);
		DrawTexAs4G(rcDstMid.x, rcDstMid.y, rcDstMid.width, rcDstMid.height, _tx, rcMid);
		DrawTexAs4G(rcDstBot.x, rcDstBot.y, rcDstBot.width, rcDstBot.height, _tx, rcBot);
	}


	/// <summary>
	/// Texture.
	/// </summary>
	/// <param name="_x"></param>
	/// <param name="_y"></param>
	/// <param name="_tex_nor"></param>
	/// <param name="_tex_down"></param>
	/// <param name="_enabled"></param>
	/// <returns></returns>
	public static bool ButtonAs4G(float _x, float _y, string _tex_nor, string _tex_down, bool _enabled)
	{
		// A disabled button draws its normal texture tinted dark and never reports a click.
		// GUI.color is then set to opaque white, which replaces any tint the caller had set.
		if (_enabled)
			return ButtonAs4G(_x, _y, _tex_nor, _tex_down);
		else
		{
			GUI.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
			DrawTexAs4G(_x, _y, _tex_nor);
			GUI.color = new Color(1, 1, 1, 1);
		}
		return false;
	}

	public static bool ButtonAs4G(float _x, float _y, string _tex_nor, string _tex_down)
	{
		// Both textures are loaded by name on every call.
		Texture2D tex = (Texture2D)Resources.Load("Textures/UI/" + _tex_nor, typeof(Texture2D));
		Texture2D texd = (Texture2D)Resources.Load("Textures/UI/" + _tex_down, typeof(Texture2D));

		return ButtonAs4G(_x, _y, tex, texd);
	}

	public static bool ButtonAs4G(float _x, float _y, Texture2D _tex_nor, Texture2D _tex_down)
	{
		Rect rc = new Rect();
		rc.x = _x * SCR_X_RATE;
		rc.y = _y * SCR_Y_RATE;
		// Width and height both use the horizontal rate.
		rc.width = _tex_nor.width * SCR_X_RATE;
		rc.height = _tex_nor.height * SCR_X_RATE;

		GUIStyle style = new GUIStyle();
		style.normal.background = _tex_nor;
		style.active.background = _tex_down;

		// The active background shows while the button is held; the call returns true on the frame
		// the click registers.
		return GUI.Button(rc, "", style);
	}

	/// <summary>
	/// Invisible hit area with no backgrounds and no text. The position scales per axis, and the
	/// size uses the vertical rate on both axes.
	/// </summary>
	public static bool EmptyButtonAs4G(float _x, float _y, float _cx, float _cy)
	{
		Rect rc = new Rect();
		rc.x = _x * SCR_X_RATE;
		rc.y = _y * SCR_Y_RATE;
		rc.width = _cx * SCR_Y_RATE;
		rc.height = _cy * SCR_Y_RATE;

		GUIStyle style = new GUIStyle();
		style.normal.background = null;
		style.active.background = null;

		return GUI.Button(rc, "", style);
	}

	/// <summary>
	/// 숫자.
	/// </summary>
	/// <param name="_x"></param>
	/// <param name="_y"></param>
	/// <param name="_num"></param>
	/// <param name="_fontTypes"></param>
	/// <param name="_need_digit"></param>
	/// <returns></returns>
	public static int PrintInteger(int _x, int _y, int _num, int _fontTypes, int _need_digit)
	{
		// Draws at the x converted to pixels. It returns x plus the printed width in atlas source
		// pixels, so chained calls advance by widths that are not scaled.
		return (int)(_x + _PrintInteger((int)(_x * SCR_X_RATE), _y, _num, _fontTypes, _need_digit));
	}

	/// <summary>
	/// _need_float_digit chooses the decimal places: 0 means two places and a positive value is the
	/// count. A negative value only measures the width and draws nothing, because rounding, the dot
	/// and both digit draws are all skipped.
	/// </summary>
	public static int PrintFloat(int _x, int _y, float _num, int _fontTypes, int _need_float_digit)
	{
		// The atlas has no minus sign, so a negative number prints its digits. Rounding at the shown
		// places first lets a fraction carry: 2.999 with two places prints 3.00.
		_num = Mathf.Abs(_num);
		// Example: a place count of 0 or 2 gives 100, so 3.14159 is rounded to 3.14 before it is
		// split.
		float places = Mathf.Pow(10, _need_float_digit != 0 ? _need_float_digit : 2);
		if (_need_float_digit >= 0) _num = (float)(Math.Round((double)_num * places) / places);
		float fTemp = Mathf.FloorToInt(_num);

		// The integer part is printed without zero padding. A negative place count is passed
		// through, so _PrintInteger only measures.
		int width = (int)_PrintInteger((int)(_x * SCR_X_RATE), _y, (int)fTemp, _fontTypes, _need_float_digit >= 0 ? 0 : _need_float_digit);
		Rect rcDotSrc = numRC_Dot[_fontTypes - 1];
		// The dot's x is the integer part's start in pixels plus the integer width. That width
		// comes back in source pixels, so it is scaled by the vertical rate, the same rate used
		// for the digit draws.
		Rect rcDotDst = new Rect((_x * SCR_X_RATE) + (width * SCR_Y_RATE)
			, _y * SCR_Y_RATE
			, rcDotSrc.width * SCR_Y_RATE
			, rcDotSrc.height * SCR_Y_RATE);
		if (_need_float_digit >= 0)
			_DrawTex(rcDotDst, imgNumbers, rcDotSrc);

		// The width stays in source pixels: integer digits, then the dot, then the fraction
		// digits.
		width += (int)rcDotSrc.width;

		_need_float_digit = _need_float_digit != 0 ? _need_float_digit : 2;

		// Example: 3.14 with two places gives RoundToInt(0.14 * 100), which is 14. The fraction is
		// zero-padded to the place count, so 3.05 prints 05.
		int rem = Mathf.RoundToInt((_num - fTemp) * Mathf.Pow(10, _need_float_digit));
		// The fraction starts in pixels right after the drawn dot.
		width += (int)_PrintInteger((int)(rcDotDst.x + rcDotDst.width), _y, rem, _fontTypes, _need_float_digit);
		return _x + width;
	}
	/// <summary>
	/// 텍스쳐에서 숫자만 아틀라스로 긁어 온다.
	/// </summary>
	/// <param name="_x"></param>
	/// <param name="_y"></param>
	/// <param name="_num"></param>
	/// <param name="_fontTypes"></param>
	/// <param name="_need_digit"></param>
	/// <returns></returns>
	static float _PrintInteger(int _x, int _y, int _num, int _fontTypes, int _need_digit)
	{
		// Loads the shared digit atlas on first use and keeps it for later calls.
		if (imgNumbers == null)
			imgNumbers = (Texture2D)Resources.Load("Textures/UI/isNumbers", typeof(Texture2D));

		// The atlas has no minus sign, so a negative number prints its digits.
		_num = Mathf.Abs(_num);
		int cntDigit = 1;
		// Digit count from Log10: 1234 gives 3.09 + 1, so 4. Zero counts as one digit.
		if (_num > 0)
			cntDigit = (int)(Mathf.Log10(_num) + 1);

		// Pads with leading zeros up to _need_digit. Example: 7 with _need_digit 3 draws 0, 0 and
		// 7.
		int cnt = Mathf.Max(cntDigit, _need_digit);

		Rect rcDest = new Rect(_x, 0, 0, 0);
		float width = 0;
		rcDest.y = _y * SCR_Y_RATE;

		Rect rcSrc;
		int digit;

		for (int i = 0; i < cnt; i++)
		{
			// Gets the digit at position i from the left. Example: for 1234 with cnt 4, i = 1
			// gives 1234 / 100 = 12, and mod 10 leaves 2.
			digit = (int)(_num / Mathf.Pow(10, cnt - i - 1));
			digit %= 10;
			rcSrc = new Rect();

			// Any other font type leaves rcSrc as an empty rect, so it adds no width.
			if (_fontTypes == 1)
				rcSrc = numRC_f1[digit];
			else if (_fontTypes == 2)
				rcSrc = numRC_f2[digit];
			else if (_fontTypes == 3)
				rcSrc = numRC_f3[digit];
			else if (_fontTypes == 4)
				rcSrc = numRC_f4[digit];
			else if (_fontTypes == 5)
				rcSrc = numRC_f5[digit];

			// The destination size uses the vertical rate on both axes.
			rcDest.width = rcSrc.width * SCR_Y_RATE;
			rcDest.height = rcSrc.height * SCR_Y_RATE;

			// The width adds up in source pixels, while the draw position advances in screen
			// pixels.
			width += rcSrc.width;

			// A negative _need_digit skips drawing, which turns the call into a width measurement.
			if (_need_digit >= 0)
				_DrawTex(rcDest, imgNumbers, rcSrc);

			rcDest.x = rcDest.x + rcDest.width;

		}
		return width;
	}
	/// <summary>
	/// 직접 그릴때 쓰는 함수
	///  원본 Texture의 긁어와야하는 위치의 텍스쳐아틀라스 %위치 와 긁어올 가로 세로 %크기를 구한다.
	/// </summary>
	public static void _DrawTex(Rect _rcDst, Texture2D _tex, Rect _rcSrc)
	{
		Rect rc = new Rect();

		if (_tex == null)
			Debug.Log(_rcSrc.ToString());

		// Turns a source rect given in texture pixels from the top-left into the normalized,
		// bottom-up coordinates that DrawTextureWithTexCoords takes. Example: a 512 by 256 texture
		// with source (64,32,32,64) gives width 0.0625, height 0.25, x 0.125 and y 1 - 0.25 -
		// 0.125 = 0.625.
		rc.width = _rcSrc.width / _tex.width;
		rc.height = _rcSrc.height / _tex.height;

		rc.x = _rcSrc.x / _tex.width;
		rc.y = 1 - rc.height - (_rcSrc.y / _tex.height);
		GUI.DrawTextureWithTexCoords(_rcDst, _tex, rc);

	}

	/// <summary>
	/// Rect.
	/// </summary>
	/// <param name="_rc"></param>
	/// <param name="_align_v"></param>
	/// <param name="_align_h"></param>
	/// <param name="_tex"></param>
	public static void DrawTexture(Rect _rc, GUIAlign _align_v, GUIAlign _align_h, Texture _tex)
	{
		// The rect is in reference units and passes through ApplyScaleAndAlign; the whole texture
		// is stretched over it.
		var rc = ApplyScaleAndAlign(_rc, _align_v, _align_h);
		GUI.DrawTexture(rc, _tex);
	}

	public static void DrawTexture(Rect _rc, GUIAlign _align_v, GUIAlign _align_h, Texture _tex, Rect _rcTex)
	{
		var rc = ApplyScaleAndAlign(_rc, _align_v, _align_h);
		// With an atlas rect, the draw goes through _DrawTexture, which takes any Texture and not
		// only a Texture2D.
		_DrawTexture(rc, _tex, _rcTex);
	}
	/// <summary>
	/// GUI.Button.
	/// </summary>
	/// <param name="_rc"></param>
	/// <param name="_align_v"></param>
	/// <param name="_align_h"></param>
	/// <param name="_tex_nor"></param>
	/// <param name="_tex_down"></param>
	/// <returns></returns>
	public static bool Button(Rect _rc, GUIAlign _align_v, GUIAlign _align_h, Texture _tex_nor, Texture _tex_down)
	{
		// Only textures that are present become backgrounds; the casts expect Texture2D.
		Rect rc = ApplyScaleAndAlign(_rc, _align_v, _align_h);
		GUIStyle style = new GUIStyle();

		if (_tex_nor)
			style.normal.background = (Texture2D)_tex_nor;
		if (_tex_down)
			style.active.background = (Texture2D)_tex_down;

		bool isClick = GUI.Button(rc, "", style);
		//상단에서 풀어졌을 때
		if (isClick)
			PlaySound("BtnDown", false);
		return isClick;
	}

	public static bool StrokeButton(Rect _rc, GUIAlign _align_v, GUIAlign _align_h, Texture _tex_nor, Texture _tex_down, StrokeStyle _style)
	{
		// The button is drawn first, and the label goes on top in the same reference rect. The
		// click result picks the color pair, so the down colors appear only on the frame the click
		// registers, not while the button is held.
		bool bClicked = Button(_rc, _align_v, _align_h, _tex_nor, _tex_down);
		if (!bClicked)
		{
			Debug.Log("Draw normal stroke");
			DrawStrokeText(_rc, _style.text, _style.font, _style.fontSize,
				_style.norColor, _style.norStrokeColor, _style.fontStyle, _style.textAlign,
				_align_v, _align_h, _style.strokeOffset,false, StrokeDir.All);
		}
		else
		{
			Debug.Log("Draw down stroke");
			DrawStrokeText(_rc, _style.text, _style.font, _style.fontSize,
				 _style.downColor, _style.downStrokeColor, _style.fontStyle, _style.textAlign,
				 _align_v, _align_h, _style.strokeOffset, false, StrokeDir.All);
		}

		return bClicked;
	}

	public static bool RepeatButton(Rect _rc, GUIAlign _align_v, GUIAlign _align_h, Texture _tex_nor, Texture _tex_down)
	{
		Rect rc = ApplyScaleAndAlign(_rc, _align_v, _align_h);
		GUIStyle style = new GUIStyle();

		if (_tex_nor)
			style.normal.background = (Texture2D)_tex_nor;
		if (_tex_down)
			style.active.background = (Texture2D)_tex_down;

		// GUI.RepeatButton returns true on every frame the button is held, and no sound is played
		// here.
		return GUI.RepeatButton(rc, "", style);
	}

	public static bool Button(Rect _rc, GUIAlign _align_v, GUIAlign _align_h, string _text, GUIStyle _style)
	{
		Rect rc = ApplyScaleAndAlign(_rc, _align_v, _align_h);
		bool isClick = GUI.Button(rc, _text, _style);
		//상단에서 풀어졌을 때
		if (isClick)
			PlaySound("BtnDown", false);
		return isClick;
	}

	public static bool RepeatButton(Rect _rc, GUIAlign _align_v, GUIAlign _align_h, string _text, GUIStyle _style)
	{
		Rect rc = ApplyScaleAndAlign(_rc, _align_v, _align_h);
		return GUI.RepeatButton(rc, _text, _style);
	}

	public static void DrawNumber(int _num, Rect _rcOneDigit, GUIAlign _align_v, GUIAlign _align_h, int _style)
	{
		// The gap defaults to 0, and a maximum length of 0 means the digit count comes from the
		// number.
		DrawNumber(_num, _rcOneDigit, _align_v, _align_h, _style, 0, 0);
	}

	public static void DrawNumber(int _num, Rect _rcOneDigit, GUIAlign _align_v, GUIAlign _align_h, int _style, int _gap)
	{
		DrawNumber(_num, _rcOneDigit, _align_v, _align_h, _style, _gap, 0);
	}

	public static void DrawNumber(int _num, Rect _rcOneDigit, GUIAlign _align_v, GUIAlign _align_h, int _style, int _gap, int _maxLen)
	{
		if (!numberTexture)
			numberTexture = (Texture2D)Resources.Load("Textures/UI/Number", typeof(Texture2D));

		// A positive _maxLen fixes the digit count, padding with leading zeros or keeping only the
		// lowest digits. Example: 1234 with _maxLen 2 draws 34. Otherwise Log10 gives the count,
		// and zero counts as one digit.
		int iLen = _maxLen;
		if (iLen <= 0)
			iLen = (_num != 0) ? (int)(Mathf.Log10(_num) + 1) : 1;

		int digit;
		Rect rc, rcDst;

		for (int n = 0; n < iLen; n++)
		{
			digit = (int)(_num / Mathf.Pow(10, iLen - n - 1));
			digit %= 10;

			// Example: digit 3 with style 1 and 50 by 64 cells gives the source (150,64,50,64).
			rc = digitRect;
			rc.x += digitRect.width * digit;
			rc.y += digitRect.height * _style;

			rcDst = _rcOneDigit;
			// Each digit is placed in reference units and scaled afterwards, so the gap is in
			// reference units as well.
			rcDst.x += (_rcOneDigit.width + _gap) * n;

			rcDst = ApplyScaleAndAlign(rcDst, _align_v, _align_h);
			_DrawTex(rcDst, numberTexture, rc);
		}
	}

	/// <summary>
	/// Same normalized, bottom-up conversion as _DrawTex, but for any Texture.
	/// </summary>
	public static void _DrawTexture(Rect _rcDst, Texture _tex, Rect _rcTex)
	{
		Rect rc = new Rect();

		if (_tex == null)
			Debug.Log(_rcTex.ToString());

		rc.width = _rcTex.width / _tex.width;
		rc.height = _rcTex.height / _tex.height;

		rc.x = _rcTex.x / _tex.width;
		rc.y = 1 - rc.height - (_rcTex.y / _tex.height);

		GUI.DrawTextureWithTexCoords(_rcDst, _tex, rc);

	}

	public static Rect ApplyScaleAndAlign(Rect _rcSrc)
	{
		return ApplyScaleAndAlign(_rcSrc, GUIAlign.None, GUIAlign.None);
	}

	/// <summary>
	/// The vertical anchor comes from _align_h, while x always scales from the left edge. Because
	/// SCR_Y_RATE equals SCR_CUR_CY divided by SCR_NRM_CY, the Center and Bottom formulas reduce to
	/// yMin times the rate, the same as Top. Example: for an 800-unit reference height on a
	/// 1600-pixel screen, yMin 760 with Bottom gives 1600 - 40 * 2 = 1520.
	/// </summary>
	public static Rect ApplyScaleAndAlign(Rect _rcSrc, GUIAlign _align_v, GUIAlign _align_h)
	{
		Rect rc = new Rect();

		rc.x = _rcSrc.xMin * SCR_X_RATE;

		if (_align_h == GUIAlign.Top)
			rc.y = _rcSrc.yMin * SCR_Y_RATE;
		else if (_align_h == GUIAlign.Center)
			rc.y = SCR_CUR_CY / 2 - ((SCR_NRM_CY / 2 - _rcSrc.yMin) * SCR_Y_RATE);
		else if (_align_h == GUIAlign.Bottom)
			rc.y = SCR_CUR_CY - ((SCR_NRM_CY - _rcSrc.yMin) * SCR_Y_RATE);
		else
			rc.y = _rcSrc.yMin * SCR_Y_RATE;

		rc.width = _rcSrc.width * SCR_X_RATE;
		rc.height = _rcSrc.height * SCR_Y_RATE;

		return rc;
	}

	/// <summary>
	/// Label.
	/// </summary>
	/// <param name="_rc"></param>
	/// <param name="_align_v"></param>
	/// <param name="_align_h"></param>
	/// <param name="_tex"></param>
	public static void DrawLabel(Rect _rc, GUIAlign _align_v, GUIAlign _align_h, Texture _tex)
	{
		Rect rc = ApplyScaleAndAlign(_rc, _align_v, _align_h);
		GUI.Label(rc, _tex);
	}

	public static void DrawLabel(Rect _rc, GUIAlign _align_v, GUIAlign _align_h, string _text, GUIStyle _style)
	{
		Rect rc = ApplyScaleAndAlign(_rc, _align_v, _align_h);
		GUI.Label(rc, _text, _style);
	}

	public static string DrawTextField(Rect _rc, GUIAlign _align_v, GUIAlign _align_h, string _text, int _maxLength, GUIStyle _style)
	{
		Rect rc = ApplyScaleAndAlign(_rc, _align_v, _align_h);
		// Returns the edited text, which the caller must store and pass back next frame for the
		// edit to persist.
		return GUI.TextField(rc, _text, _maxLength, _style);
	}
	/// <summary>
	/// 콤마 포맷. 
	/// </summary>
	/// <param name="_value"></param>
	/// <returns></returns>
	public static string convertCommaStr(int _value)
	{
		// Walks the characters from the right and puts a comma before every third digit. The minus
		// check stops a comma from landing between the sign and a full group. Example: 1234567
		// gives 1,234,567, and -123456 gives -123,456.
		string orgStr = _value.ToString();

		// Starts as null; concatenating null in C# acts as an empty string.
		string convertedStr = null;

		int cnt = orgStr.Length;
		for (int i = 0; i < cnt; i++)
		{
			if (i != 0 && (i % 3) == 0 && orgStr[cnt - 1 - i] != '-')
				convertedStr = "," + convertedStr;

			convertedStr = orgStr[cnt - 1 - i] + convertedStr;
		}

		return convertedStr;
	}

	public static string convertCommaStr(float _value)
	{
		// One place with zero fill, so 12 gives "12.0".
		return convertCommaStr(_value, 1, true);
	}

	public static string convertCommaStr(float _value, int _decPlace, bool _fillZero)
	{
		string strRes;

		// Zero or fewer places floor the value and format it as an integer.
		if (_decPlace <= 0)
			strRes = convertCommaStr(Mathf.FloorToInt(_value));
		else
		{
			int integer = Mathf.FloorToInt(_value);

			// The fraction is truncated, not rounded. Example: 1234.56 with two places gives 56,
			// which formats as 1,234.56.
			int decimalVal = (int)(((decimal)_value - integer) * (decimal)Mathf.Pow(10.0f, _decPlace));

			strRes = convertCommaStr(integer);

			// A zero fraction returns the bare integer when _fillZero is false; otherwise zeros
			// are printed, as in 5.00.
			if (decimalVal == 0)
			{
				if (_fillZero == false)
					return strRes;
			}

			string strDecimal = decimalVal.ToString();

			// Restores the zeros lost by the int conversion. Example: 5.05 with two places gives
			// 5, which is padded to "05".
			while (strDecimal.Length < _decPlace)
				strDecimal = "0" + strDecimal;

			strRes = strRes + "." + strDecimal;
		}

		return strRes;
	}

	public static void DrawStrokeText(Rect _rc, string _text, Font _font, int _fontsize, Color _fontcolor, Color _strokecolor, FontStyle _fontstyle, TextAnchor _alignment, GUIAlign _align_v, GUIAlign _align_h)
	{
		// Uses the shared strokeOffset and only the down-right copy, which gives a drop-shadow
		// look.
		DrawStrokeText(_rc, _text, _font, _fontsize, _fontcolor, _strokecolor, _fontstyle, _alignment, _align_v, _align_h, UIUtil.strokeOffset, false, StrokeDir.DRight);
	}

	public static void DrawStrokeText(Rect _rc, string _text, Font _font, int _fontsize, Color _fontcolor, Color _strokecolor, FontStyle _fontstyle, TextAnchor _alignment, GUIAlign _align_v, GUIAlign _align_h, bool _warp)
	{
		DrawStrokeText(_rc, _text, _font, _fontsize, _fontcolor, _strokecolor, _fontstyle, _alignment, _align_v, _align_h, UIUtil.strokeOffset, _warp, StrokeDir.DRight);
	}

	/// <summary>
	/// Text 주변으로 Stroke 를 그려준다
	/// </summary>
	public static void DrawStrokeText(Rect _rc, string _text, Font _font, int _fontsize, Color _fontcolor, Color _strokecolor, FontStyle _fontstyle, TextAnchor _alignment, GUIAlign _align_v, GUIAlign _align_h, int _offset, bool _warp, StrokeDir _dir)
	{
		//스타일
		GUIStyle style = new GUIStyle();
		// One style is shared: it draws every outline copy in the stroke color, then the fill in
		// the font color.
		style.font = _font;
		style.fontSize = _fontsize;
		style.fontStyle = _fontstyle;
		style.alignment = _alignment;
		style.wordWrap = _warp;
		style.normal.textColor = style.active.textColor = _strokecolor;
		style.normal.background = style.active.background = null;

		// The offsets are applied after scaling, so the stroke distance is in screen pixels.
		Rect rc = ApplyScaleAndAlign(_rc, _align_v, _align_h);
		Rect rcStroke = rc;

		//--Stroke--//

		//Up
		if (_dir == StrokeDir.Up || _dir == StrokeDir.All)
		{
			rcStroke.y -= _offset;
			GUI.Label(rcStroke, _text, style);
		}
		//UpRight
		rcStroke = rc;
		// rcStroke is reset before each direction so the offsets never add up.
		if (_dir == StrokeDir.URight || _dir == StrokeDir.All)
		{
			rcStroke.x += _offset;
			rcStroke.y -= _offset;
			GUI.Label(rcStroke, _text, style);
		}
		//Right
		rcStroke = rc;
		if (_dir == StrokeDir.Right || _dir == StrokeDir.All)
		{
			rcStroke.x += _offset;
			GUI.Label(rcStroke, _text, style);
		}

		//DownRight
		rcStroke = rc;
		if (_dir == StrokeDir.DRight || _dir == StrokeDir.All)
		{
			rcStroke.x += _offset;
			rcStroke.y += _offset;
			GUI.Label(rcStroke, _text, style);
		}
		//Down
		rcStroke = rc;
		if (_dir == StrokeDir.Down || _dir == StrokeDir.All)
		{
			rcStroke.y += _offset;
			GUI.Label(rcStroke, _text, style);
		}
		//DownLeft
		rcStroke = rc;
		if (_dir == StrokeDir.DLeft || _dir == StrokeDir.All)
		{
			rcStroke.x -= _offset;
			rcStroke.y += _offset;
			GUI.Label(rcStroke, _text, style);
		}
		//Left
		rcStroke = rc;
		if (_dir == StrokeDir.Left || _dir == StrokeDir.All)
		{
			rcStroke.x -= _offset;
			GUI.Label(rcStroke, _text, style);
		}
		//UpLeft
		rcStroke = rc;
		if (_dir == StrokeDir.ULeft || _dir == StrokeDir.All)
		{
			rcStroke.x -= _offset;
			rcStroke.y -= _offset;
			GUI.Label(rcStroke, _text, style);
		}

		// Originial Text.
		style.normal.textColor = _fontcolor;
		// Drawn last so the fill sits on top of the outline copies.
		GUI.Label(rc, _text, style);
	}

	public static bool DrawCheckBox(Rect _rc, GUIAlign _align_v, GUIAlign _align_h, string _text, GUIStyle _style, bool _check)
	{
		Rect rc = ApplyScaleAndAlign(_rc, _align_v, _align_h);
		// Returns the new toggle state, which the caller must keep.
		return GUI.Toggle(rc, _check, _text, _style);
	}

	public static void DrawProgressBar(Texture2D _frame, Rect _frameRt, Texture2D _bar, float _percent)
	{
		Rect rc = _frameRt;
		// The frame fills the given reference rect.
		DrawTexAs4G(rc.x, rc.y, rc.width, rc.height, _frame, new Rect(0, 0, _frame.width, _frame.height));

		// NaN and negative values both become 0 because the test is written as not greater than or
		// equal; values above 1 are not clamped.
		if (!(_percent >= 0)) _percent = 0;

		// The bar is inset 1 unit from the left and 2 from the top, and is 4 units shorter. Its
		// source is cropped to the same fraction. Example: 0.5 on a 200-wide frame draws 100
		// units, using the left half of the bar texture.
		DrawTexAs4G(rc.x + 1, rc.y + 2
				, rc.width * _percent
				, rc.height - 4			
				, _bar, new Rect(0, 0, _bar.width * _percent, _bar.height));

	}
	/// <summary>
	/// 실제 SFX 얻어와 플레이
	/// </summary>
	/// <param name="_snd"></param>
	/// <param name="_repeat"></param>
	/// <returns></returns>
	public static GameObject PlaySound(string _snd, bool _repeat)
	{
		// Plays once at full volume.
		return (PlaySound(_snd, _repeat, 1));
	}

	public static GameObject PlaySound(string _snd, bool _repeat, float _vol)
	{
		// Loads the clip from sound/ui; a missing clip returns null and plays nothing.
		AudioClip _aud = (AudioClip)Resources.Load("sound/ui/" + _snd, typeof(AudioClip));
		if (!_aud) return null;

		// Each call creates a new GameObject holding its own AudioSource.
		GameObject playSound = new GameObject("_auto_play_sound");
		if (!playSound) return null;
		AudioSource soundSrc = (AudioSource)playSound.AddComponent(typeof(AudioSource));
		soundSrc.clip = _aud;
		soundSrc.volume = _vol;
		soundSrc.loop = _repeat;
		soundSrc.Play();

		// A one-shot sound destroys its object after the clip length and returns null. A looping
		// sound returns its object, which the caller must destroy to stop it.
		if (!_repeat)
		{
			UnityEngine.Object.Destroy(playSound, _aud.length);
			return null;
		}
		else
			return playSound;
	}
}

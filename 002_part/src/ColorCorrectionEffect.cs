/*
 * Recolors each rendered camera frame: the ramp texture is bound to the inherited material as
 * _RampTex, then the source image is blitted through that material into the destination.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu ("Image Effects/Color Adjustments/Color Correction (Ramp)")]
public class ColorCorrectionEffect : ImageEffectBase {

	//颜色纠正的相关变换值，决定最终渲染到屏幕上的效果
	public Texture  textureRamp;


	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		material.SetTexture ("_RampTex", textureRamp);
		Graphics.Blit (source, destination, material);
	}
}

// Stand-in for the 2DxFX sprite-effect asset (global namespace, as the asset declares its components): plain
// components holding the effect settings the game sets; with blank art they draw nothing.
using UnityEngine;

/// <summary>Colour-tint effect; the game only enables and disables it.</summary>
public class _2dxFX_Color : MonoBehaviour
{
}

/// <summary>Turns a sprite to stone: IntoStone is the amount (0..1), Deep the depth of the grey.</summary>
public class _2dxFX_StoneFX : MonoBehaviour
{
	public float IntoStone;
	public float Deep;
	public bool ActiveChange;
}

/// <summary>A moving shine across the sprite; LightSize is the width of the band.</summary>
public class _2dxFX_Shiny_Reflect : MonoBehaviour
{
	public float LightSize;
}

/// <summary>Fire effect over a sprite.</summary>
public class _2dxFX_Fire : MonoBehaviour
{
}

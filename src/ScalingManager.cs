/*
 * Broadcasts preview-scaling requests through a static event whose args carry Handled and a
 * ScaleFactor that defaults to 1.0.
 */
namespace Rendazo.ApplicationModel;

using System;

public static class ScalingManager
{
	public static event EventHandler<ScalingEventArgs> PreviewScaling;

	public static void InvokePreviewScalingEvent(object sender, ScalingEventArgs args)
	{
		PreviewScaling?.Invoke(sender, args);
	}
}

public class ScalingEventArgs : EventArgs
{
	public bool Handled { get; set; }

	public double ScaleFactor { get; set; } = 1.0;
}

using System;
using UnityEngine;

[Serializable]
public class FPS : MonoBehaviour
{
	public FPS()
	{
		this.updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		Application.targetFrameRate = 60;
	}

	public virtual void Update()
	{
		this.frames++;
		float timeNow = Time.realtimeSinceStartup;
		// Recomputes once more than updateInterval seconds of real time have passed; lastInterval
		// starts at zero, so the first sample spans from startup.
		if (timeNow > this.lastInterval + this.updateInterval)
		{
			// Averages frames over the elapsed window, e.g. 30 frames in 0.5 seconds gives 60.
			this.fps = (float)(this.frames / (timeNow - this.lastInterval));
			this.frames = 0;
			this.lastInterval = timeNow;
		}
	}

	public virtual void OnGUI()
	{
		GUI.color = Color.blue;
		// Shows the latest sample with three decimals.
		GUI.Label(new Rect(200f, 460f, 200f, 100f), this.fps.ToString("f3"));
	}

	public virtual void Main()
	{
	}

	public float updateInterval;

	private int frames;

	private double lastInterval;

	public float fps;

	public Touch touch;
}

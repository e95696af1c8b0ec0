using System;
using UnityEngine;

[Serializable]
public class FPS : MonoBehaviour
{
	public FPS()
	{
		// Seconds between readings.
		this.updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		Application.targetFrameRate = 60;
	}

	public virtual void Update()
	{
		this.frames++;
		float num = Time.realtimeSinceStartup;
		// lastInterval starts at 0, so the first reading averages over all time since startup and
		// can read low.
		if (num > this.lastInterval + (double)this.updateInterval)
		{
			// Frames divided by the seconds elapsed; 31 frames over 0.52 s gives about 59.6.
			this.fps0 = (float)((double)this.frames / ((double)num - this.lastInterval));
			this.frames = 0;
			this.lastInterval = (double)num;
		}
	}

	public virtual void OnGUI()
	{
		GUI.color = Color.blue;
		GUI.Label(new Rect(200f, 460f, 200f, 100f), this.fps0.ToString("f3"));
	}

	public virtual void Main()
	{
	}

	public float updateInterval;

	private int frames;

	private double lastInterval;

	public float fps0;

	public Touch touch;
}

/*
 * Counts down by frame time while started and not paused, and raises TimerFinished once per
 * countdown when the time drops below zero; the class is not a component, so its owner must call
 * Update each frame.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
	public class BattleTimer
	{
		public float CurrentTime { get; set; } = 0f;
		public float CountdownTime { get; private set; } = 0f;

		public bool Finished { get; private set; }

		private bool paused = false;

		public EventHandler TimerFinished;

		private void Awake()
		{
			Finished = true;
		}

		public void Update()
		{
			if (!paused)
			{
				if (!Finished)
				{
					CurrentTime -= Time.deltaTime;
				}
			}

			// When the timer runs out
			if (!Finished && CurrentTime < 0f)
			{
				Finished = true;
				if (TimerFinished != null)
				{
					TimerFinished(this, null);
				}
			}
		}

		public void StartCountdown(float time)
		{
			this.CurrentTime = time;
			this.CountdownTime = time;
			Finished = false;
		}

		public void TogglePause(bool pause)
		{
			paused = pause;
		}
	}
}

/*
 * Splits one progress bar into SliceCount equal bands so that several tasks can report in
 * sequence. The wrapped progression's maximum is fixed at int.MaxValue. Each RefreshProgression
 * call moves to the next band, and CurrentValue, measured against the band's own MaxValue, is
 * scaled into that band.
 */
using System;

namespace Tools
{
	/// <summary>
	/// Utilitaire permettant de réduire l'amplitude de la barre de progression pour intégrer plusieurs tâches
	/// </summary>
	public class SlicedProgression : IProgression, IDisposable
	{
		private int _CurrentSlice;
		private int _CurrentValue;
		private int _SliceMaxValue;

		private IProgression Progress { get; set; }
		public int SliceCount { get; set; }

		public SlicedProgression(IProgression p, int sliceCount)
		{
			this.Progress = p;
			this.Progress.MaxValue = int.MaxValue;
			this.SliceCount = sliceCount;
			// Starts at -1 so that the first RefreshProgression call moves to slice 0.
			this.CurrentSlice = -1;
		}

		public int CurrentSlice
		{
			get { return _CurrentSlice; }
			set
			{
				_CurrentSlice = value;
				if (this.CurrentSlice > 0)
					this.Progress.CurrentValue = (int.MaxValue / this.SliceCount) * _CurrentSlice;
				else
					this.Progress.CurrentValue = 0;
			}
		}
		public int CurrentValue
		{
			get { return _CurrentValue; }
			set
			{
				_CurrentValue = value;

				// Example with SliceCount 4, slice 1, MaxValue 100 and value 50: 536870911 +
				// 268435455 gives 805306366.
				if (_CurrentSlice < 0)
					this.Progress.CurrentValue = 0;
				else if ((_SliceMaxValue <= 0) || (_CurrentValue <= 0))
					this.Progress.CurrentValue = (int.MaxValue / this.SliceCount) * _CurrentSlice;
				else if (_CurrentValue >= _SliceMaxValue)
				{
					// The last slice jumps to exactly int.MaxValue, because dividing int.MaxValue
					// by SliceCount leaves a remainder.
					if (_CurrentSlice >= this.SliceCount - 1)
						this.Progress.CurrentValue = int.MaxValue;
					else
						this.Progress.CurrentValue = (int.MaxValue / this.SliceCount) * (_CurrentSlice + 1);
				}
				else
					this.Progress.CurrentValue = (int.MaxValue / this.SliceCount) * _CurrentSlice +
						(int)((double)int.MaxValue * this.CurrentValue / ((double)_SliceMaxValue * this.SliceCount));
			}
		}
		public string StatusMessage { get { return this.Progress.StatusMessage; } set { this.Progress.StatusMessage = value; } }
		public int MaxValue { get { return _SliceMaxValue; } set { _SliceMaxValue = value; } }

		public void Reset()
		{
			this.CurrentValue = 0;
		}

		public void RefreshProgression(string message, int value)
		{
			this.Progress.RefreshProgression(message, -1);
			this.CurrentSlice++;
			if (value != -1)
				this.CurrentValue = value;
		}

		public void Dispose()
		{
			if (this.Progress is IDisposable)
				((IDisposable)this.Progress).Dispose();
			// This is set before Progress is cleared, because the setter writes through to the
			// wrapped progression.
			this.StatusMessage = null;
			this.Progress = null;
		}
	}
}

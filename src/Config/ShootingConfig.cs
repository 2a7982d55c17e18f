/*
 * Holds the settings for a shooting game: fixed-size integer collections for key, arrow and pad
 * bindings, plus display, timing and volume options. The collections are exposed through get-only
 * properties that return the same instance each time, so callers change bindings by setting
 * elements in place. SkipFrame is the only setter that checks its input.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace KeyConfig.Config
{
	public class ShootingConfig
	{
		/// <summary>
		/// Each binding list starts with a fixed number of zero entries: ten keys, four arrows and
		/// ten pads.
		/// </summary>
		private Collection<int> _keys = new Collection<int>(new List<int>(new int[10]));
		private Collection<int> _arrows = new Collection<int>(new List<int>(new int[4]));
		private Collection<int> _pads = new Collection<int>(new List<int>(new int[10]));
		private bool _fullScreen = true;
		private bool _syncTimer = false;
		private bool _screenFilter = false;

		private int _skipFrame = 0;

		private int _bgmVolume = 80;
		private int _seVolume = 80;

		public Collection<int> Keys
		{
			get { return _keys; }
		}

		public Collection<int> Arrows
		{
			get { return _arrows; }
		}

		public Collection<int> Pads
		{
			get { return _pads; }
		}

		public bool FullScreen
		{
			get { return _fullScreen; }
			set { _fullScreen = value; }
		}

		public bool SyncTimer
		{
			get { return _syncTimer; }
			set { _syncTimer = value; }
		}

		public bool ScreenFilter
		{
			get { return _screenFilter; }
			set { _screenFilter = value; }
		}

		public int SkipFrame
		{
			get { return _skipFrame; }
			set
			{
				// Rejects 4 and above, so the largest value accepted is 3; negative values pass
				// this check.
				if (value >= 4)
				{
					throw new ArgumentOutOfRangeException();
				}

				_skipFrame = value;
			}
		}

		public int BgmVolume
		{
			get { return _bgmVolume; }
			set { _bgmVolume = value; }
		}

		public int SEVolume
		{
			get { return _seVolume; }
			set { _seVolume = value; }
		}
	}
}

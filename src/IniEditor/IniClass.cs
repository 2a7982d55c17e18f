/*
 * Holds the configuration values: the key, arrow and pad code arrays plus display, timing and
 * volume options. The constructor loads the defaults from ConstList. It clones the arrays so that
 * edits to an instance leave the shared defaults unchanged. The scalar defaults are assigned
 * through the setters, so they pass the same range checks as later values.
 */
namespace KeyConfig.IniEditor {
	public class IniClass {

		// フィールド
		private int windowSize;
		private int skipFrame;
		private int bgmVolume;
		private int seVolume;

		#region プロパティ

		// 公開
		public int[] Keys { get; set; }
		public int[] Arrows { get; set; }
		public int[] Pads { get; set; }
		public bool FullScreen { get; set; }
		public bool SyncTimer { get; set; }
		public bool ScreenFilter { get; set; }
		public int WindowSize {
			get { return this.windowSize; }
			set {
				// An out-of-range value resets to 0 rather than clamping, e.g. 7 gives 0, not 4.
				if(value < 0 || value > 4) {
					this.windowSize = 0;
				} else {
					this.windowSize = value;
				}
			}
		}
		public int SkipFrame {
			get { return this.skipFrame; }
			set {
				// As with WindowSize, values outside 0 to 3 fall back to 0.
				if(value < 0 || value > 3) {
					this.skipFrame = 0;
				} else {
					this.skipFrame = value;
				}
			}
		}
		public int BgmVolume {
			get { return this.bgmVolume; }
			set {
				// 値域外制限
				if(value < 0) {
					this.bgmVolume = 0;
					return;
				}
				if(value > 100) {
					this.bgmVolume = 100;
					return;
				}
				this.bgmVolume = value;
			}
		}
		public int SeVolume {
			get { return this.seVolume; }
			set {
				// 値域外制限
				if(value < 0) {
					this.seVolume = 0;
					return;
				}
				if(value > 100) {
					this.seVolume = 100;
					return;
				}
				this.seVolume = value;
			}
		}

		#endregion
		// コンストラクタ
		public IniClass() {

			// 配列の初期化
			Keys = (int[])ConstList.IniClassKeysDefault.Clone();
			Arrows = (int[])ConstList.IniClassArrowsDefault.Clone();
			Pads = (int[])ConstList.IniClassPadsDefault.Clone();

			// 変数の初期化
			FullScreen = ConstList.IniClassFullScreenDefault;
			WindowSize = ConstList.IniClassWindowSizeDefault;
			SyncTimer = ConstList.IniClassSyncTimerDefault;
			SkipFrame = ConstList.IniClassSkipFrameDefault;
			ScreenFilter = ConstList.IniClassScreenFilterDefault;
			BgmVolume = ConstList.IniClassBgmVolumeDefault;
			SeVolume = ConstList.IniClassSeVolumeDefault;
		}
	}
}
